/*
 * Summarises an aqueduct network for one component. update asks the csiAcqNet component for a
 * fixed-order array of statistics and stores them as read-only counts, length, delivered flow and
 * slope limits. Qmedia and Qpunta are worked out again on each read from the stored Dotazione,
 * Abitanti and Kp. Selezione is read only inside update, where it sets whether Esplora dati is
 * passed to the statistics query, so changing it has no effect until update runs again. update
 * runs from init and from the Aggiorna command, which ExecuteAction finds by mapping the action
 * code back to the titles built by getCommands.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
  //***********************************************************************************************
  // csiAnalisiReteAcquedotto
  //***********************************************************************************************
  public class csiAnalisiReteAcquedotto : csiObject
  {
    /// <summary>
    /// The two choices for Selezione. Selezione's getter passes index 0 as its fallback, and update
    /// compares the current choice with index 1 to build the flag for the statistics query.
    /// </summary>
    public static string[] _ListofSelezione = { "Tutta la rete", "Esplora dati" };

    /// <summary>
    /// Gives the property grid a closed drop-down list for Selezione. Typed values outside the list
    /// are rejected, and any other property using this converter gets null and no list.
    /// </summary>
    private class objStringConverter : System.ComponentModel.StringConverter
    {
      public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Selezione"))
        {
          return new StandardValuesCollection(_ListofSelezione);
        }
        return null;
      }
    }

    public const string catGenerale = "A) Generale";

    /// <summary>
    /// Holds the same component as the base class, cast to csiAcqNet so update can call
    /// calcStatisticheRete. Each constructor does this cast, which throws InvalidCastException for
    /// any other component type.
    /// </summary>
    private csiAcqNet _component;
    /// <summary>
    /// Unlike the other two constructors, this one never calls init, so the statistics stay unset
    /// until update runs.
    /// </summary>
    public csiAnalisiReteAcquedotto(csiComponent component) : base(component, 0) { _component = (csiAcqNet)component; }
    /// <summary>
    /// Always initialises, and init calls update, so creating one of these queries the network
    /// statistics at once.
    /// </summary>
    public csiAnalisiReteAcquedotto(csiComponent component, int index)
        : base(component, index) { _component = (csiAcqNet)component; init(); }
    public csiAnalisiReteAcquedotto(csiComponent component, int index, bool bInit)
        : base(component, index) { _component = (csiAcqNet)component; if (bInit) init(); }

    public override void setDefault()
    {
      base.setDefault();
    }

    public override void init()
    {
      base.init();
      // update runs after base.init, so the statistics are written over the freshly initialised
      // data.
      update();
    }
    public override string objectName() { return "AnalisiReteAcquedotto"; }
    public override int csiType() {
      return 3170;
    }

    // Rule checking
    //----------------------------------------------------------------------
    public override bool isSingle() { return true; }

    // attivazioni / descattivazioni comandi di interfaccia
    //----------------------------------------------------------------------
    public override int getIcon(int mode)
    {
      return 1191;
    }

    //----------------------------------------------------------------------
    public override double calc(Object sender, string varname, double value)
    {
      // Any variable whose name contains Abitanti is replaced by the inhabitant count the
      // territory reports for the coordinates loaded with argument 0. Every other variable keeps
      // the value passed in.
      if (varname.Contains("Abitanti"))
      {
        return component.getTerritorio().getNumAbitanti(component.getTerritorio().loadCoords(0));
      }
      return value;
    }

    // SETTINGS DEL RECORD
    //-----------------------------------------------------------    
    #region OGGETTO
    [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description("Numero di abitanti equivalenti della rete esistente")]
    [System.ComponentModel.Category("A) Generale")]
    public int Abitanti
    {
      get { return getVarI("Abitanti"); }
      set { setVarRange("Abitanti", value); }
    }
    [System.ComponentModel.Description("Dotazione l/(ab x g)")]
    [System.ComponentModel.Category("A) Generale")]
    public double Dotazione
    {
      get { return getVarD("Dotazione"); }
      set { setVarRange("Dotazione", value); }
    }
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [System.ComponentModel.DisplayName("Portata media")]
    [System.ComponentModel.Description("Portata media")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
    public double Qmedia
    {
      // Dotazione is litres per inhabitant per day, and 86400 is the number of seconds in a day,
      // so the result is litres per second: 250 * 864 / 86400 = 2.5 l/s. Because Dotazione is a
      // double, the product is a double, and the integer Abitanti does not cause a truncating
      // division.
      get { return setVarD("Qmedia", Dotazione * Abitanti / 86400); }
    }
    [System.ComponentModel.DisplayName("Coefficiente di punta")]
    [System.ComponentModel.Description("Coefficiente di punta")]
    [System.ComponentModel.Category("A) Generale")]
    public double Kp
    {
      get { return getVarD("Kp"); }
      set { setVarRange("Kp", value); }
    }
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [System.ComponentModel.DisplayName("Portata di punta")]
    [System.ComponentModel.Description("Portata di punta")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
    public double Qpunta
    {
      // Peak flow scales the mean flow on each read, so Qmedia 2.5 with Kp 2 gives 5.0. A change
      // to Dotazione, Abitanti or Kp shows here at once.
      get { return setVarD("Qpunta", Qmedia * Kp); }
    }
    [System.ComponentModel.Description("Seleziona tutta la rete o una parte di essa")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string Selezione
    {
      // _ListofSelezione[0], Tutta la rete, is passed to getCheckString as the fallback value.
      get { return getCheckString("Selezione", _ListofSelezione[0]); }
      set { setVar("Selezione", value); }
    }

    [System.ComponentModel.DisplayName("Condotte")]
    [System.ComponentModel.Description("Numero di condotte")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumCondotte
    {
      // None of the counts in this group has a setter. Their values come only from update.
      get { return getVarI("NumCondotte"); }
    }
    [System.ComponentModel.DisplayName("Condotte con erogazione")]
    [System.ComponentModel.Description("Numero di condotte con erogazione lungo il percorso")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumCondotteEroganti
    {
      get { return getVarI("NumCondotteEroganti"); }
    }
    [System.ComponentModel.DisplayName("Pozzetti totali")]
    [System.ComponentModel.Description("Numero di pozzetti")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumPozzetti
    {
      get { return getVarI("NumPozzetti"); }
    }
    [System.ComponentModel.DisplayName("Pozzetti di presa")]
    [System.ComponentModel.Description("Numero di pozzetti di presa")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumPozzettiPresa
    {
      get { return getVarI("NumPozzettiPresa"); }
    }
    [System.ComponentModel.DisplayName("Pozzetti di erogazione")]
    [System.ComponentModel.Description("Numero di pozzetti di erogazione")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumPozzettiErogazione
    {
      get { return getVarI("NumPozzettiErogazione"); }
    }
    [System.ComponentModel.DisplayName("Pozzetti di alimentazione")]
    [System.ComponentModel.Description("Numero di pozzetti di alimentazione")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumPozzettiAlimentazione
    {
      get { return getVarI("NumPozzettiAlimentazione"); }
    }
    [System.ComponentModel.DisplayName("Apparecchiature")]
    [System.ComponentModel.Description("Numero di apparecchiature")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumApparecchiature
    {
      get { return getVarI("NumApparecchiature"); }
    }
    [System.ComponentModel.DisplayName("Pozzetti di pompe")]
    [System.ComponentModel.Description("Numero di pompe")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumPompe
    {
      get { return getVarI("NumPompe"); }
    }
    [System.ComponentModel.DisplayName("Blocchi di ancoraggio")]
    [System.ComponentModel.Description("Numero di blocchi di ancoraggio")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumBlocchiAncoraggio
    {
      get { return getVarI("NumBlocchiAncoraggio"); }
    }
    [System.ComponentModel.DisplayName("Pezzi speciali")]
    [System.ComponentModel.Description("Numero di pezzi speciali")]
    [System.ComponentModel.Category("E) Elementi")]
    [Json(true)]
    public int NumPezziSpeciali
    {
      get { return getVarI("NumPezziSpeciali"); }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [System.ComponentModel.Description("Lunghezza della rete")]
    [System.ComponentModel.Category("S) Statistiche")]
    [Json(true)]
    public double Lunghezza { get { return getVarD("Lunghezza"); } }
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [System.ComponentModel.DisplayName("Q erogata")]
    [System.ComponentModel.Description("Portata erogata")]
    [System.ComponentModel.Category("S) Statistiche")]
    [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
    public double Qe { get { return getVarD("Qe"); } }
    [System.ComponentModel.DisplayName("Pendenza minima")]
    [System.ComponentModel.Description("Pendenza minima delle condotte [%]")]
    [System.ComponentModel.Category("S) Statistiche")]
    public double Pmin { get { return getVarD("Pmin"); } }
    [System.ComponentModel.DisplayName("Pendenza massima")]
    [System.ComponentModel.Description("Pendenza massima delle condotte [%]")]
    [System.ComponentModel.Category("S) Statistiche")]
    public double Pmax { get { return getVarD("Pmax"); } }
    
    #endregion

    //----------------------------------------------------------------------
    public void update()
    {
      double[] values = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));

      // values has a fixed layout: 0 is the length, 1 the delivered flow, 2 and 3 the minimum and
      // maximum slope, and 4 to 13 the counts. Only the length is rounded, to two decimals, so
      // 1234.5678 is stored as 1234.57.
      setVar("Lunghezza", Math.Round(values[0], 2));
      setVar("Qe", values[1]);
      setVar("Pmin", values[2]);
      setVar("Pmax", values[3]);

      // The counts arrive as doubles, and the int cast drops any fraction toward zero, so 12.9
      // would be stored as 12.
      setVarI("NumPozzetti", (int)values[4]);
      setVarI("NumPozzettiPresa", (int)values[5]);
      setVarI("NumPozzettiAlimentazione", (int)values[6]);
      setVarI("NumPozzettiErogazione", (int)values[7]);
      setVarI("NumCondotte", (int)values[8]);

      setVarI("NumApparecchiature", (int)values[9]);
      setVarI("NumPompe", (int)values[10]);
      setVarI("NumBlocchiAncoraggio", (int)values[11]);
      setVarI("NumPezziSpeciali", (int)values[12]);
      setVarI("NumCondotteEroganti", (int)values[13]);
    }

    //----------------------------------------------------------------------
    // COMANDI INTERFACCIA
    //----------------------------------------------------------------------
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> ac = new Dictionary<string, csiActionCommand>();
      csiActionCommand item = new csiActionCommand(component, this);
      // The dictionary is still empty at this point, so cmd is 1. ExecuteAction matches this
      // command by its title, not by this number.
      item.cmd = ac.Count + 1;
      item.bSend2obj = true;
      item.ot_type = this.csiType();
      item.title = "Aggiorna";
      item.icon = 1087;
      item.bDataEditView = true;
      ac.Add(item.title, item);
      //-------------------------------------
      item = new csiActionCommand(component, this);
      // Unlike Aggiorna, this command does not set bSend2obj. If its code does reach
      // ExecuteAction, the key found is not Aggiorna, so the base class handles it.
      item.cmd = 62;
      item.ot_type = this.csiType();
      item.title = "Esplora dati";
      item.icon = 320;
      item.bDataEditView = true;
      ac.Add(item.title, item);
      return ac;
    }

    public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
    {
      // getCommands is rebuilt on every call so the action code can be mapped back to a title.
      // Only the Aggiorna title is handled here.
      string key = component.getCommandKey(getCommands(), action);
      if (key.Equals("Aggiorna"))
      {
        // update stores the new statistics before refresh runs, so refresh sees the new values.
        update();
        refresh();
        return true;
      }

      return base.ExecuteAction(sender, action, param1, param2, param3);
    }
  }
}
