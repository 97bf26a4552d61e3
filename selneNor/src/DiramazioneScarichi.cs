/*
 * Two calculation objects check water-fixture branch pipes, and each keeps its inputs and results
 * in the variable store it inherits, using getVar and setVar keyed by name. selviRenScarSan adds
 * up the discharge units of each fixture type times its count. It turns the total into a design
 * flow, compares that with the maximum flow allowed for diameter D, and stores a verdict string.
 * selviRenAddSan adds up load units three times: for cold, hot, and cold plus hot water. Each
 * total becomes a flow and then a commercial diameter. In both classes the read-only properties
 * only return what recalc last stored.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using csiNet;
using selneNor.core;

namespace selneNor
{
  #region selviRenScarSan
  /// <summary>
  /// Controllo diramazione scarichi acque di scarico
  /// </summary>
  public class selviRenScarSan : selviRenObject
  {
#pragma warning disable CS0414
    /// <summary>
    /// Category labels for this class; the Category attributes on the properties below repeat the
    /// same text as literals.
    /// </summary>
    private const string catApp = "B) Apparecchi sanitari";
    private const string catDir = "C) Diramazione";
#pragma warning restore CS0414

    /// <summary>
    /// costruttore superclasse
    /// </summary>
    /// <param name="component">link al oggetto da costruire</param>
    public selviRenScarSan(csiComponent component) : base(component, 0)
    {
      // The single-argument constructor passes index 0 to the base, then runs the same init as the
      // indexed constructor.
      init();
    }
    /// <summary>
    /// costruttore superclasse
    /// </summary>
    /// <param name="component">link al oggetto da costruire</param>
    /// <param name="index">indice</param>
    public selviRenScarSan(csiComponent component, Int32 index) : base(component, index)
    {
      init();
    }

    /// <summary>
    /// inizializzazione (override)
    /// </summary>
    public override void init()
    {
      // No state of its own is set up here, so initialisation is whatever the base class does.
      base.init();
    }

    /// <summary>
    /// imposta valori default (override)
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
    }

    /// <summary>
    /// tipo modello di calcolo (override)
    /// </summary>
    /// <returns>stringa associata al tipo</returns>
    public override string objectName()
    {
      // The model-type name the base class uses to identify this calculation; selviRenAddSan
      // returns a different one.
      return "CalcScarSan";
    }

    /// <summary>
    /// ritorna tipo csi
    /// </summary>
    /// <returns>tipologia csi</returns>
    public override Int32 csiType()
    {
      // The csi type code for this object, kept distinct from the code returned by selviRenAddSan.
      return 0xCCD;
    }

    /// <summary>
    /// (v. Object)
    /// </summary>
    /// <returns>int con icona associata a csiType</returns>
    public override int getIcon(int mode)
    {
      // Icon number for this object type; the sibling class returns a different one.
      return 1046;
    }

    /// <summary>
    /// motore calcolo
    /// </summary>
    public override bool recalc(String name)
    {
      // The initial 1 does not survive a failed parse, because Int32.TryParse writes 0 to sistema
      // when it fails.
      Int32 sistema = 1;
      // The verdict is cleared first, so a calculation that stops partway does not leave an old
      // verdict showing.
      setVarS("Verifica", "-");
      // Examples: Sistema "3" gives 3; Sistema "" or "abc" makes TryParse return false and sets
      // sistema to 0.
      Int32.TryParse(Sistema, out sistema);
      // Both a failed parse and an explicit "0" end up as system 1, so getDU and
      // calcQmaxDiramazioneSV never receive 0.
      if (sistema == 0) sistema = 1;

      //portate
      double Qpz = 0;
      double Qt = 0;
      double Qww = 0;
      double Qmax = 0;

      #region controllo scarichi acque
      // Each fixture type adds its per-unit discharge value for the chosen system times its count,
      // and types with a count of 0 are skipped. For example, 3 washbasins add three times the
      // "Lavabo" value.
      if (lavabi > 0) Qpz += selviRen.libf_QNere.getDU("Lavabo", sistema) * lavabi;
      if (bidet > 0) Qpz += selviRen.libf_QNere.getDU("Bidet", sistema) * bidet;
      if (vasi > 0) Qpz += selviRen.libf_QNere.getDU("WC 4lt", sistema) * vasi;
      if (vasche > 0) Qpz += selviRen.libf_QNere.getDU("Vasca", sistema) * vasche;
      if (docce > 0) Qpz += selviRen.libf_QNere.getDU("Doccia", sistema) * docce;
      if (lavelli > 0) Qpz += selviRen.libf_QNere.getDU("Lavello", sistema) * lavelli;
      // The reported total is just the sum of discharge units, before any conversion.
      Qt = Qpz;
      // The design flow comes from the library using the fixed factor 0.5 and the summed units.
      Qww = selviRen.libf_QNere.getQww(0.5, Qpz);
      // The maximum flow depends only on diameter D and the system, not on the fixtures, so
      // changing the counts never changes Qmax.
      Qmax = selviRen.libf_QNere.calcQmaxDiramazioneSV(D, sistema, false);

      // The results must be stored before the comparison below, because the Qmax and Qww
      // properties read back from the store.
      setVar("Qt", Qt);
      setVar("Qww", Qww);
      setVar("Qmax", Qmax);
      // The test is strict: when Qmax equals Qww, for example both 1.2, the check is still
      // reported as passed.
      if (this.Qmax < this.Qww)
        setVarS("Verifica", "diametro insufficiente");
      else
        setVarS("Verifica", "verifica soddisfatta");
      #endregion

      // The method returns true on every path; the outcome is reported only through the Verifica
      // string.
      return true;
    }

    #region Proprietà
    /// <summary>
    /// Sistema
    /// </summary>
    [
    Category("A) Generale"),
    Description("Sistema"),
    ]
    public string Sistema
    {
      // Stored as text; recalc parses it and falls back to system 1.
      get
      {
        return getVarS("Sistema");
      }
      set
      {
        setVar("Sistema", value);
      }
    }


    /// <summary>
    /// Lavabi da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero lavabi"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di lavabi")
    ]
    public int lavabi
    {
      get
      {
        return getVarI("lavabi");
      }
      // checkRange tests the value against this property's Range attribute. A value outside 0..100
      // is not stored, showRange is called instead, and the previous count stays.
      set
      {
        //controllo validità
        if (checkRange("lavabi", value))
          setVar("lavabi", value);
        else
          showRange("lavabi");
      }
    }

    /// <summary>
    /// Bidet da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero bidet"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di bidet")
    ]
    public int bidet
    {
      get
      {
        return getVarI("bidet");
      }
      set
      {
        //controllo validità
        if (checkRange("bidet", value))
          setVar("bidet", value);
        else
          showRange("bidet");
      }
    }

    /// <summary>
    /// Vasi da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero vasi"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di vasi")
    ]
    public int vasi
    {
      get
      {
        return getVarI("vasi");
      }
      set
      {
        //controllo validità
        if (checkRange("vasi", value))
          setVar("vasi", value);
        else
          showRange("vasi");
      }
    }

    /// <summary>
    /// Vasche da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero vasche"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di vasche")
    ]
    public int vasche
    {
      get
      {
        return getVarI("vasche");
      }
      set
      {
        //controllo validità
        if (checkRange("vasche", value))
          setVar("vasche", value);
        else
          showRange("vasche");
      }
    }

    /// <summary>
    /// Docce da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero docce"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di docce")
    ]
    public int docce
    {
      get
      {
        return getVarI("docce");
      }
      set
      {
        //controllo validità
        if (checkRange("docce", value))
          setVar("docce", value);
        else
          showRange("docce");
      }
    }

    /// <summary>
    /// Lavelli da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero lavelli"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di lavelli")
    ]
    public int lavelli
    {
      get
      {
        return getVarI("lavelli");
      }
      set
      {
        //controllo validità
        if (checkRange("lavelli", value))
          setVar("lavelli", value);
        else
          showRange("lavelli");
      }
    }


    /// <summary>
    /// Qtotale
    /// </summary>
    [
    SdM(uSdM.litri_sec, uSdM.litri_sec),
    DisplayName("Portata totale scaricata"),
    Category("C) Diramazione"),
    Description("Portata totale")
    ]
    public double Qt
    {
      // Read-only; its value changes only when recalc stores Qt.
      get
      {
        return getVarD("Qt");
      }
    }

    /// <summary>
    /// Portata progetto
    /// </summary>
    [
    SdM(uSdM.litri_sec, uSdM.litri_sec),
    TypeConverter(typeof(selneNorDoubleConverter)),
    DisplayName("Portata di progetto"),
    Category("C) Diramazione"),
    Description("Portata di progetto")
    ]
    public double Qww
    {
      get
      {
        return getVarD("Qww");
      }
    }

    /// <summary>
    /// diametro D
    /// </summary>
    [
    SdM(uSdM.mm, uSdM.mm),
    Range("[30;100]"),
    DisplayName("Diametro di progetto"),
    Category("C) Diramazione"),
    Description("Diametro di progetto")
    ]
    public double D
    {
      get
      {
        return getVarD("D");
      }
      // The diameter is an input to calcQmaxDiramazioneSV in recalc; setting it does not recompute
      // Qmax by itself.
      set
      {
        setVar("D", value);
      }
    }

    /// <summary>
    /// Portata massima
    /// </summary>
    [
    SdM(uSdM.litri_sec, uSdM.litri_sec),
    TypeConverter(typeof(selneNorDoubleConverter)),
    DisplayName("Portata massima"),
    Category("C) Diramazione"),
    Description("Portata massima scaricabile")
    ]
    public double Qmax
    {
      get
      {
        return getVarD("Qmax");
      }
    }

    /// <summary>
    /// Esito verifica
    /// </summary>
    [
    Category("C) Diramazione"),
    Description("Stato della verifica"),
    ]
    public string Verifica
    {
      get
      {
        // Holds "-" from the start of recalc until the comparison sets one of the two verdict
        // messages.
        return getVarS("Verifica");
      }
    }

    #endregion

  }
  #endregion

  #region selviRenAddSan
  /// <summary>
  /// Controllo diramazione acque calde/fredde
  /// </summary>
  public class selviRenAddSan : selviRenObject
  {
#pragma warning disable CS0414
    /// <summary>
    /// Category labels for the inputs and for the three result groups; the property attributes
    /// repeat the same text as literals.
    /// </summary>
    private const string catApp = "B) Apparecchi sanitari";
    private const string catDirFredda = "C.1) Diramazione acqua fredda";
    private const string catDirCalda = "C.2) Diramazione acqua calda";
    private const string catDirFC = "C.3) Diramazione acqua fredda + calda";
#pragma warning restore CS0414

    /// <summary>
    /// costruttore superclasse
    /// </summary>
    /// <param name="component">link al oggetto da costruire</param>
    public selviRenAddSan(csiComponent component) : base(component, 0)
    {
      // Passes index 0 to the base, then runs init, which also ensures Vmax has a non-zero value.
      init();
    }
    /// <summary>
    /// costruttore superclasse
    /// </summary>
    /// <param name="component">link al oggetto da costruire</param>
    /// <param name="index">indice</param>
    public selviRenAddSan(csiComponent component, Int32 index) : base(component, index)
    {
      init();
    }

    /// <summary>
    /// inizializzazione (override)
    /// </summary>
    public override void init()
    {
      base.init();

      // Vmax 0 is replaced by 1 through the setter, and 1 lies inside the [0.5;3] range. Without
      // this, recalc would return early after clearing its results.
      if (Vmax == 0) Vmax = 1;
    }

    /// <summary>
    /// imposta valori default (override)
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
    }

    /// <summary>
    /// tipo modello di calcolo (override)
    /// </summary>
    /// <returns>stringa associata al tipo</returns>
    public override string objectName()
    {
      return "CalcAddSan";
    }

    /// <summary>
    /// ritorna tipo csi
    /// </summary>
    /// <returns>tipologia csi</returns>
    public override Int32 csiType()
    {
      // The csi type code for this object, kept distinct from the one returned by selviRenScarSan.
      return 0xCCC;
    }

    /// <summary>
    /// (v. Object)
    /// </summary>
    /// <returns>int con icona associata a csiType</returns>
    public override int getIcon(int mode)
    {
      return 1047;
    }

    /// <summary>
    /// motore calcolo
    /// </summary>
    public override bool recalc(String name)
    {
      //resetto calcoli
      setVar("UCfredda", 0);
      // All outputs are reset before any early return, so skipped calculations show zero load
      // units and flows and "-" diameters.
      setVar("UCcalda", 0);
      setVar("UCfc", 0);
      setVar("Qfredda", 0);
      setVar("Qcalda", 0);
      setVar("Qfc", 0);
      setVar("Dfredda", "-");
      setVar("Dcalda", "-");
      setVar("Dfc", "-");

      // When the name is "@create", only the reset is done and no sizing takes place.
      if (name.Equals("@create")) return true;
      // A zero velocity leaves the cleared results in place instead of running the diameter
      // calculation.
      if (Vmax == 0) return true;

      //tipologia calcolo
      const Int32 fredda = 0;
      const Int32 calda = 1;
      const Int32 CF = 2;

      //usato per memorizzazione internal
      double[] UC = new double[3];
      double[] Q = new double[3];
      double[] D = new double[3];

      // The loop runs for columns 0 (cold), 1 (hot) and 2 (cold plus hot) with the same fixture
      // counts. Below 6 load units the flow is the load divided by 10, so 4 units give 0.4. From 6
      // upward the library's calcQDiramazione is used.
      for (Int32 apparecchiatura = fredda; apparecchiatura <= CF; apparecchiatura++)
      {
        // getUC takes the column index as its second argument, so the same fixture can add a
        // different load to each of the three totals.
        if (lavabi > 0) UC[apparecchiatura] += selviRen.libf_QBianche.getUC("Lavabo", apparecchiatura) * lavabi;
        if (bidet > 0) UC[apparecchiatura] += selviRen.libf_QBianche.getUC("Bidet", apparecchiatura) * bidet;
        if (vasi > 0) UC[apparecchiatura] += selviRen.libf_QBianche.getUC("WC 4lt", apparecchiatura) * vasi;
        if (vasche > 0) UC[apparecchiatura] += selviRen.libf_QBianche.getUC("Vasca", apparecchiatura) * vasche;
        if (docce > 0) UC[apparecchiatura] += selviRen.libf_QBianche.getUC("Doccia", apparecchiatura) * docce;
        if (lavelli > 0) UC[apparecchiatura] += selviRen.libf_QBianche.getUC("Lavello", apparecchiatura) * lavelli;

        //portata del tronchetto di collegamento
        if (UC[apparecchiatura] >= 6.0)
          Q[apparecchiatura] = selviRen.libf_QBianche.calcQDiramazione(UC[apparecchiatura], 0);
        else
          Q[apparecchiatura] = (double)UC[apparecchiatura] / 10.0;

        //diametro diramazione partendo da portata sezione diramazione
        D[apparecchiatura] = selviRen.libf_QBianche.calcDiamDiramazione(Q[apparecchiatura], Vmax);
      }

      //valori progettuali
      setVar("UCfredda", UC[fredda]);
      // The results are copied from the local arrays into the store only after all three columns
      // are computed.
      setVar("UCcalda", UC[calda]);
      setVar("UCfc", UC[CF]);
      setVar("Qfredda", Q[fredda]);
      setVar("Qcalda", Q[calda]);
      setVar("Qfc", Q[CF]);
      // The computed diameter is turned into a commercial size by the library, and the result is
      // stored in the string property.
      setVar("Dfredda", selviRen.libf_QBianche.getDiamCommerciale(D[fredda]));
      setVar("Dcalda", selviRen.libf_QBianche.getDiamCommerciale(D[calda]));
      setVar("Dfc", selviRen.libf_QBianche.getDiamCommerciale(D[CF]));

      // Returns true whether or not sizing ran; callers see the result only through the stored
      // values.
      return true;
    }

    #region Proprietà

    /// <summary>
    /// VMAX
    /// </summary>
    [SdM(uSdM.m_sec, uSdM.m_sec),
    Range("[0.5;3]"),
    Category("A) Generale"),
    Description("Velocità massima ammissibile")]
    public double Vmax
    {
      // A zero value here makes recalc skip sizing, but init replaces zero with 1.
      get
      {
        return getVarD("Vmax");
      }
      // Uses the same range check as the count setters, so a velocity outside 0.5..3 is rejected,
      // showRange is called, and the old value stays.
      set
      {
        //controllo validità
        if (checkRange("Vmax", value))
          setVar("Vmax", value);
        else
          showRange("Vmax");
      }
    }

    /// <summary>
    /// Lavabi da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero lavabi"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di lavabi")
    ]
    public int lavabi
    {
      get
      {
        return getVarI("lavabi");
      }
      set
      {
        //controllo validità
        if (checkRange("lavabi", value))
          setVar("lavabi", value);
        else
          showRange("lavabi");
      }
    }

    /// <summary>
    /// Bidet da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero bidet"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di bidet")
    ]
    public int bidet
    {
      get
      {
        return getVarI("bidet");
      }
      set
      {
        //controllo validità
        if (checkRange("bidet", value))
          setVar("bidet", value);
        else
          showRange("bidet");
      }
    }

    /// <summary>
    /// Vasi da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero vasi"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di vasi")
    ]
    public int vasi
    {
      get
      {
        return getVarI("vasi");
      }
      set
      {
        //controllo validità
        if (checkRange("vasi", value))
          setVar("vasi", value);
        else
          showRange("vasi");
      }
    }

    /// <summary>
    /// Vasche da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero vasche"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di vasche")
    ]
    public int vasche
    {
      get
      {
        return getVarI("vasche");
      }
      set
      {
        //controllo validità
        if (checkRange("vasche", value))
          setVar("vasche", value);
        else
          showRange("vasche");
      }
    }

    /// <summary>
    /// Docce da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero docce"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di docce")
    ]
    public int docce
    {
      get
      {
        return getVarI("docce");
      }
      set
      {
        //controllo validità
        if (checkRange("docce", value))
          setVar("docce", value);
        else
          showRange("docce");
      }
    }

    /// <summary>
    /// Lavelli da scaricare
    /// </summary>
    [
    Range("[0;100]"),
    DisplayName("Numero lavelli"),
    Category("B) Apparecchi sanitari"),
    Description("Numero di lavelli")
    ]
    public int lavelli
    {
      get
      {
        return getVarI("lavelli");
      }
      set
      {
        //controllo validità
        if (checkRange("lavelli", value))
          setVar("lavelli", value);
        else
          showRange("lavelli");
      }
    }


    /// <summary>
    /// UCFredda
    /// </summary>
    [
    TypeConverter(typeof(selneNorDoubleConverter)),
    DisplayName("Unità di carico totale"),
    Category("C.1) Diramazione acqua fredda"),
    Description("Unità di carico")
    ]
    public double UCfredda
    {
      // Zero after any recalc that was skipped, whether by "@create" or by a zero Vmax.
      get
      {
        return getVarD("UCfredda");
      }
    }

    /// <summary>
    /// Qfredda
    /// </summary>
    [
    SdM(uSdM.litri_sec, uSdM.litri_sec),
    TypeConverter(typeof(selneNorDoubleConverter)),
    DisplayName("Portata totale"),
    Category("C.1) Diramazione acqua fredda"),
    Description("Portata di progetto")
    ]
    public double Qfredda
    {
      get
      {
        // The flow for the cold column, computed either as the load divided by 10 or by
        // calcQDiramazione.
        return getVarD("Qfredda");
      }
    }

    /// <summary>
    /// Fredda diametro
    /// </summary>
    [
    SdM(uSdM.inch, uSdM.inch),
    DisplayName("Diametro commerciale"),
    Category("C.1) Diramazione acqua fredda"),
    Description("Diametro commerciale suggerito")
    ]
    public string Dfredda
    {
      get
      {
        // Holds "-" until a full recalc stores the commercial diameter.
        return getVarS("Dfredda");
      }
    }


    /// <summary>
    /// UCcalda
    /// </summary>
    [
    TypeConverter(typeof(selneNorDoubleConverter)),
    DisplayName("Unità di carico totale"),
    Category("C.2) Diramazione acqua calda"),
    Description("Unità di carico")
    ]
    public double UCcalda
    {
      get
      {
        // The hot-water load total, summed with getUC column 1.
        return getVarD("UCcalda");
      }
    }

    /// <summary>
    /// Qcalda
    /// </summary>
    [
    SdM(uSdM.litri_sec, uSdM.litri_sec),
    TypeConverter(typeof(selneNorDoubleConverter)),
    DisplayName("Portata totale"),
    Category("C.2) Diramazione acqua calda"),
    Description("Portata di progetto erogata")
    ]
    public double Qcalda
    {
      get
      {
        // The hot-water flow, computed with the same 6-unit threshold as the other columns.
        return getVarD("Qcalda");
      }
    }

    /// <summary>
    /// Acqua calda diametro
    /// </summary>
    [
    SdM(uSdM.inch, uSdM.inch),
    DisplayName("Diametro commerciale"),
    Category("C.2) Diramazione acqua calda"),
    Description("Diametro commerciale suggerito")
    ]
    public string Dcalda
    {
      get
      {
        // The commercial diameter for the hot column, or "-" if sizing was skipped.
        return getVarS("Dcalda");
      }
    }


    /// <summary>
    /// UCfc
    /// </summary>
    [
    TypeConverter(typeof(selneNorDoubleConverter)),
    DisplayName("Unità di carico totale"),
    Category("C.3) Diramazione acqua fredda + calda"),
    Description("Unità di carico")
    ]
    public double UCfc
    {
      get
      {
        // The load total for the combined column, summed with getUC column 2.
        return getVarD("UCfc");
      }
    }

    /// <summary>
    /// Qfc
    /// </summary>
    [
    SdM(uSdM.litri_sec, uSdM.litri_sec),
    TypeConverter(typeof(selneNorDoubleConverter)),
    DisplayName("Portata totale"),
    Category("C.3) Diramazione acqua fredda + calda"),
    Description("Portata di progetto erogata")
    ]
    public double Qfc
    {
      get
      {
        // The combined flow, derived from UCfc with the same rule as the other two columns.
        return getVarD("Qfc");
      }
    }

    /// <summary>
    /// Acqua CF diametro
    /// </summary>
    [
    SdM(uSdM.inch, uSdM.inch),
    DisplayName("Diametro commerciale"),
    Category("C.3) Diramazione acqua fredda + calda"),
    Description("Diametro commerciale suggerito")
    ]
    public string Dfc
    {
      get
      {
        // The commercial diameter for the combined column, or "-" if sizing was skipped.
        return getVarS("Dfc");
      }
    }


    #endregion

  }
  #endregion

}
