/*
 * Models a slab section as a segment from (X,Y) to (X2,Y2) that crosses an ordered list of
 * selected elements (Elementi), which are either supports (getTipoAppoggio) or fields
 * (getTipoCampo). creaSchemaDiCalcolo measures where the segment crosses each element and feeds
 * those lengths into a calculation model stored in the static solaio field. It then calls
 * generaTratti, which writes one zenlelixTrattoSezioneSolaio row per luce, keyed by Sezione equal
 * to this section's Nome. The drawing methods (draw, drawSchema, drawSezione, drawDiagrammi,
 * drawSollecitazioni) read those rows and solaio back. Before drawing children, checkGeometry
 * rebuilds the model when the rows are missing or any element is flagged UpdateDraw. The model,
 * progetto settings and type codes come from virtual hooks (createSolaio, fillTratto,
 * getProjectOptions, getTipoCampo and others), and the base versions here return null, 0, false or
 * fixed types.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using selneNor.core;
using selviRen;

namespace selneNor
{
  /// <summary>
  /// The field elements in Elementi are counted as luci and the support elements as appoggi. Their
  /// order in Elementi gives the left-to-right order of the model.
  /// </summary>
  public class zenlelixSezioneSolaio : zenlelixSection
  {
    /// <summary>
    /// Loaded by checkProgetto as object 1 of type getProjectOptions(). Its "Normativa" variable
    /// chooses NTC or non-NTC behaviour, and its "Schema" variable must equal Nome before results
    /// can be read.
    /// </summary>
    public zenlelixObject progetto = null;
    /// <summary>
    /// Static, so all instances share it. The indexed constructors set it to null just before init
    /// refills it from the names of type-400 objects.
    /// </summary>
    public static string[] _ListofPiani = null;
    /// <summary>
    /// Chosen in init by whether the project's Normativa starts with "NTC". It points at one of the
    /// two static lists of Solaio.
    /// </summary>
    public static string[] _ListofCombinazioni = null;
    public static string[] _ListofCondizioni = null;
    /// <summary>
    /// Refilled in init from the names of type-3121 objects. It is shared by all instances.
    /// </summary>
    public static string[] _ListofMateriali = null;
    /// <summary>
    /// Static calculation model. Each creaSchemaDiCalcolo call, on any instance, replaces it, so it
    /// holds the model of the last section that was built. getRisultatiDiCalcolo and
    /// drawSollecitazioni guard against reading another section's model by comparing progetto's
    /// "Schema" with Nome.
    /// </summary>
    public static Solaio solaio = null;
    /// <summary>
    /// drawDiagrammi overwrites this as max(top, bottom moment envelope) / 100. With a top maximum
    /// of 40 and a bottom maximum of 25 it becomes 0.4, so a value of 40 is drawn 100 units from
    /// the baseline.
    /// </summary>
    public double rInvM = 1; // rapporto di riduzione Inviluppi Momenti
    /// <summary>
    /// drawDiagrammi overwrites this as the larger shear envelope maximum / 30. A maximum of 15
    /// gives 0.5, so 15 is drawn 30 units tall.
    /// </summary>
    public double rInvT = 1; // rapporto di riduzione Inviluppi Tagli
    /// <summary>
    /// drawDiagrammi sets this to the fixed value 1e-5.
    /// </summary>
    public double rDef = 1; // rapporto di riduzione Inviluppi deformazioni
    public zenlelixObject[] tratti = null;

    /// <summary>
    /// Does not call init and does not reset the static lists. Callers using this overload must
    /// initialise the object themselves if they need it.
    /// </summary>
    public zenlelixSezioneSolaio(zenlelixComponent component)
      : base(component)
    {
    }

    /// <summary>
    /// Resets the shared floor list so that init builds it again from the current component data.
    /// </summary>
    public zenlelixSezioneSolaio(zenlelixComponent component, int index)
      : base(component, index)
    {
      _ListofPiani = null;
      init();
    }

    /// <summary>
    /// Same as the indexed constructor, but bInit = false skips init. The static list is still
    /// reset either way.
    /// </summary>
    public zenlelixSezioneSolaio(zenlelixComponent component, int index, bool bInit)
      : base(component, index)
    {
      _ListofPiani = null;
      if (bInit) init();
    }

    /// <summary>
    /// Holds the Nome of the parent object. zenlelixParentRelation pairs this property with the
    /// parent's "Nome", and getPiano resolves the parent through it.
    /// </summary>
    [Description("Piano")]
    [Category("A) Generale")]
    [RefKey(2, "Piano.Nome")]
    [TypeConverter(typeof(objStringConverter))]
    public string Piano
    {
      get { return getCheckString("Piano", "(non assegnato)"); }
      set { setVar("Piano", value); }
    }

    [DisplayName("Visualizza area")]
    [Description("Visualizza l'area di pertinenza della sezione")]
    [Category("B) Posizione")]
    [TypeConverter(typeof(pellelixBooleanConverter))]
    public bool VisualizzaArea
    {
      get { return getVarB("VisualizzaArea"); }
      set { setVar("VisualizzaArea", value); }
    }

    /// <summary>
    /// Computed from Elementi, which must be non-null. The value is true when the first element is
    /// a field rather than a support, meaning the row does not start on a support. The result is
    /// stored through setVarB and returned.
    /// </summary>
    [Description("Sbalzo a sinistra")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(pellelixBooleanConverter))]
    public bool SbalzoSx
    {
      get
      {
        if (Elementi.Length != 0 && Elementi[0].ot_type == (int)getTipoCampo())
          return setVarB("SbalzoSx", true);
        return setVarB("SbalzoSx", false);
      }
    }

    /// <summary>
    /// Counts the field elements in Elementi. For [support, field, support, field, support] it
    /// gives 2. The count is stored and returned.
    /// </summary>
    [Description("Numero di tratti")]
    [Category("D) Calcolo")]
    public int Tratti
    {
      get
      {
        int count = 0;
        for (int i = 1; i <= Elementi.Length; i++)
          if (Elementi[i - 1].ot_type == (int)getTipoCampo()) count++;

        return setVarI("Tratti", count);
      }
    }

    /// <summary>
    /// Field count minus one for each cantilever end. For [field, support, field, support, field],
    /// Tratti is 3 and both ends are cantilevers, so Campate is 1.
    /// </summary>
    [Description("Numero di campate")]
    [Category("D) Calcolo")]
    public int Campate
    {
      get
      {
        int campate = Tratti;
        if (SbalzoSx) campate--;
        if (SbalzoDx) campate--;
        return setVarI("Campate", campate);
      }
    }

    /// <summary>
    /// Mirrors SbalzoSx for the last element of Elementi.
    /// </summary>
    [Description("Sbalzo a destra")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(pellelixBooleanConverter))]
    public bool SbalzoDx
    {
      get
      {
        if (Elementi.Length != 0 && Elementi[Elementi.Length - 1].ot_type == (int)getTipoCampo())
          return setVarB("SbalzoDx", true);
        return setVarB("SbalzoDx", false);
      }
    }

    /// <summary>
    /// Read-only here. creaSchemaDiCalcolo writes it from solaio.getLtot() rounded to two decimals,
    /// and drawSchema uses it to lift the load labels above an inclined line.
    /// </summary>
    [SdM(uSdM.m, uSdM.inch)]
    [DisplayName("Lunghezza totale")]
    [Description("Lunghezza totale del solaio")]
    [Category("D) Calcolo")]
    public double Ltot
    {
      get { return getVarD("Ltot"); }
    }

    /// <summary>
    /// isCalcolato returns false in this class, so Calcolato is false unless a subclass overrides
    /// it.
    /// </summary>
    [Description("Calcolato")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(pellelixBooleanConverter))]
    public bool Calcolato
    {
      get { return setVarB("Calcolato", isCalcolato()); }
    }

    /// <summary>
    /// When a model exists, the model's current combination wins and is stored. Otherwise the last
    /// stored value is returned. Because solaio is static, the value can come from another
    /// section's model.
    /// </summary>
    [Description("Combinazione")]
    [Category("D) Calcolo")]
    [Position(0, 0, 0)]
    public int Combinazione
    {
      get
      {
        if (solaio != null) return setVarI("Combinazione", solaio.getCombinazione());
        return getVarI("Combinazione");
      }
      set { setVar("Combinazione", value); }
    }

    [Description("Combinazione")]
    [Category("D) Calcolo")]
    [Position(0, 0, 0)]
    public string NomeCombinazione
    {
      get { return setVarS("NomeCombinazione", getNomeCombinazione(Combinazione)); }
    }

    [Description("Condizione")]
    [Category("D) Calcolo")]
    [Position(0, 0, 0)]
    public int Condizione
    {
      get
      {
        if (solaio != null) return setVarI("Condizione", solaio.getCondizione());
        return getVarI("Condizione");
      }
      set { setVar("Condizione", value); }
    }

    /// <summary>
    /// Follows the same pattern as Combinazione: the live model value when solaio exists, otherwise
    /// the stored value.
    /// </summary>
    [Description("Numero massimo di combinazione")]
    [Category("D) Calcolo")]
    [Position(0, 0, 0)]
    public int MaxCombinazioni
    {
      get
      {
        if (solaio != null) return setVarI("MaxCombinazioni", solaio.getMaxCombinazione());
        return getVarI("MaxCombinazioni");
      }
      set { setVar("MaxCombinazioni", value); }
    }

    [Description("Numero massimo di condizione")]
    [Category("D) Calcolo")]
    [Position(0, 0, 0)]
    public int MaxCondizioni
    {
      get
      {
        if (solaio != null) return setVarI("MaxCondizioni", solaio.getMaxCondizione());
        return getVarI("MaxCondizioni");
      }
      set { setVar("MaxCondizioni", value); }
    }

    /// <summary>
    /// When true, onRemoving deletes every object referenced in Elementi along with this section.
    /// </summary>
    [Description("Se attivo allora gli elementi sono stati creati in automatico")]
    [Browsable(false)]
    public bool bAuto
    {
      get
      {
        return getVarB("bAuto");
      }
      set
      {
        setVar("bAuto", value);
      }
    }

    /// <summary>
    /// Stored in degrees. drawSezione and drawSchema convert it to radians. creaSchemaDiCalcolo
    /// does not read it; it takes its own alfa argument.
    /// </summary>
    [SdM(uSdM.grado_c, uSdM.grado_c)]
    [DisplayName("Inclinazione")]
    [Description("Inclinazione in gradi del solaio")]
    [Category("C) Geometria")]
    public double Inclinazione
    {
      get { return getVarD("Inclinazione"); }
      set { setVar("Inclinazione", value); }
    }

    /// <summary>
    /// Runs after the base defaults. It copies the Nome of the current type-400 object into Piano,
    /// but only when a current index greater than zero exists and the cast object is non-null.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
      int a = component.getCurrentObject(400);
      if (a > 0)
      {
        zenlelixPiano piano = (zenlelixPiano)component.getObject(400, a);
        if (!object.Equals(piano, null)) Piano = piano.Nome;
      }
    }

    /// <summary>
    /// Order matters. checkProgetto must run before the Normativa test at the next step because
    /// that test reads progetto.
    /// </summary>
    public override void init()
    {
      base.init();
      _ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome", false);
      checkProgetto();
      checkMateriali();
      checkOpzioniSL();
      checkOpzioniStampa();

      // A null progetto, or a Normativa not starting with "NTC", selects the TA combination list.
      if (!object.Equals(progetto, null) && progetto.getVarS("Normativa").StartsWith("NTC"))
      {
        _ListofCombinazioni = Solaio._ListofCombinazioniSL;
      }
      else
      {
        _ListofCombinazioni = Solaio._ListofCombinazioniTA;
      }

      // Default loads are linked through getLink, so they are created only for an object that
      // already has a nonzero ID.
      if (ID != 0)
      {
        checkCarichi();
      }

      _ListofMateriali = component.fillStringList(_ListofMateriali, 3121, "Nome", false);
    }

    public override string getName()
    {
      return Nome;
    }

    public override int zenlelixType()
    {
      return 439;
    }

    public override int getIcon(int mode)
    {
      return 183;
    }

    public override int zenlelixParent()
    {
      return 400;
    }
    /// <summary>
    /// Pairs this object's "Piano" value with the parent's "Nome". getPiano performs the same
    /// lookup.
    /// </summary>
    public override string[] zenlelixParentRelation()
    {
      return new string[2] { "Piano", "Nome" };
    }
    public override bool includiInTavola()
    {
      return true;
    }

    /// <summary>
    /// Elementi gets a new array holding the same entries as the source, so resizing one list does
    /// not change the other. The geometry (slope and both endpoints) is copied too.
    /// </summary>
    public override void copyFrom(zenlelixObject zenlelixObj)
    {
      base.copyFrom(zenlelixObj);
      zenlelixSezioneSolaio sol = (zenlelixSezioneSolaio)zenlelixObj;
      if (sol.Elementi != null) Elementi = sol.Elementi.ToArray();
      Inclinazione = sol.Inclinazione;
      X = sol.X;
      Y = sol.Y;
      X2 = sol.X2;
      Y2 = sol.Y2;
    }

    public override zenlelixTypes getPrintOptions()
    {
      return zenlelixTypes.ot_OpzioniStampaSolaio;
    }

    /// <summary>
    /// Base value 0, so checkProgetto looks up object 1 of type 0 unless a subclass overrides this.
    /// </summary>
    public virtual zenlelixTypes getProjectOptions()
    {
      return 0;
    }

    public override zenlelixCheck getCheck(checkMode mode)
    {
      return zenlelixCheck.getTrue();
    }

    public override string getTooltip(zenlelixDrawMode drawmode)
    {
      return "Sez." + Nome;
    }

    /// <summary>
    /// Adds six commands keyed by title to whatever the base returned. Dictionary.Add throws if a
    /// title is already present. "Aggiorna", "Verifica" and "Campate" take commands.Count + 1 at
    /// the moment they are built: with an empty base map they get 3, 5 and 6.
    /// </summary>
    public override Dictionary<string, zenlelixActionCommand> getCommands()
    {
      Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
      if (object.Equals(commands, null)) commands = new Dictionary<string, zenlelixActionCommand>();

      zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
      cmd.cmd = 6;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.title = "Proprietà";
      cmd.icon = 14;
      cmd.bCADView = true;
      cmd.bDataListView = true;
      commands.Add(cmd.title, cmd);

      cmd = new zenlelixActionCommand(component, this);
      cmd.cmd = 5;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.drawmode = 2;
      cmd.title = "Disegna";
      cmd.icon = 1058;
      cmd.bCADView = true;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;
      commands.Add(cmd.title, cmd);

      cmd = new zenlelixActionCommand(component, this);
      cmd.bSend2obj = true;
      cmd.cmd = commands.Count + 1;
      cmd.bCADView = true;
      cmd.icon = 1087;
      cmd.bRefreshView = false;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.title = "Aggiorna";
      commands.Add(cmd.title, cmd);

      cmd = new zenlelixActionCommand(component, this);
      cmd.cmd = 39;
      cmd.bRefreshView = false;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.title = "Visualizza elementi";
      commands.Add(cmd.title, cmd);

      cmd = new zenlelixActionCommand(component, this);
      cmd.bSend2obj = true;
      cmd.cmd = commands.Count + 1;
      cmd.bCADView = true;
      cmd.icon = 1055;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.bRefreshView = false;
      cmd.bDataListView = true;
      cmd.bDataEditView = true;
      cmd.title = "Verifica";
      commands.Add(cmd.title, cmd);

      cmd = new zenlelixActionCommand(component, this);
      cmd.bSend2obj = true;
      cmd.cmd = commands.Count + 1;
      cmd.ot_type = zenlelixType();
      cmd.icon = 540;
      cmd.title = "Campate";
      cmd.bCADView = true;
      commands.Add(cmd.title, cmd);

      return commands;
    }

    /// <summary>
    /// The command map is rebuilt and the action number is mapped back to a title. Only "Campate"
    /// is handled here; every other title goes to the base class.
    /// </summary>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string key = component.getCommandKey(getCommands(), action);

      if (key.Equals("Campate"))
      {
        // Looks up the selected field objects among Elementi.
        zenlelixObjectInSelection[] oins = component.getObjectsInSelection(Elementi, (int)getTipoCampo());
        if (oins != null)
        {
          // With more than one selected field, the selection is reset to all fields of this
          // section and the list editor opens. With exactly one, that field's editor opens
          // directly.
          if (oins.Length > 1)
          {
            component.clearObjectSelected((int)getTipoCampo());
            component.setObjectsSelected(Elementi, (int)getTipoCampo(), true);
            zenlelixActionCommand.ShowListEditorSelected(component, this, (int)getTipoCampo(), "Campate");
          }
          else
            zenlelixActionCommand.ShowDataEdit(component, this, (int)getTipoCampo(), oins[0].objID);
        }
        // Returns true even when no selection is found, so the action counts as handled.
        return true;
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    public virtual double[] getGammaMatSLU()
    {
      return null;
    }

    public virtual double[] getGammaMatSLE()
    {
      return null;
    }

    /// <summary>
    /// Base value 0.6. Subclasses override it with their own value.
    /// </summary>
    public virtual double getKmod()
    {
      return 0.6;
    }

    public zenlelixPiano getPiano()
    {
      return (zenlelixPiano)component.getObject(zenlelixParent(), "Nome", Piano);
    }

    /// <summary>
    /// Filters the incoming selection before the base saves it. The entry's object is cast to
    /// zenlelixProduct and kept only if its checkSection accepts this section and the segment
    /// crosses it for a positive length. The order of the kept entries is unchanged.
    /// </summary>
    public override void saveElements(zenlelixObjectInSelection[] list)
    {
      List<zenlelixObjectInSelection> onew = new List<zenlelixObjectInSelection>();
      foreach (zenlelixObjectInSelection kp in list)
      {
        zenlelixProduct bType = (zenlelixProduct)kp.getZenlelixObject(component);
        if (!bType.checkSection(this))
        {
          continue;
        }
        double Lsez = getDist(bType);
        if (Lsez <= 0)
        {
          continue;
        }

        onew.Add(kp);
      }
      base.saveElements(onew.ToArray());
    }

    /// <summary>
    /// Returns the length of the chord the section segment cuts through obj's outline, measured in
    /// the same plane units as X and Y.
    /// </summary>
    public double getDist(zenlelixObject obj)
    {
      retta r = new retta(X, Y, X2, Y2, true);
      zenlelixRifInfo r2 = obj.getRif();
      // The outline coordinates are shifted by the object's reference offset so that they share
      // the section's reference frame.
      point3D[] v = obj.loadCoords();
      if (object.Equals(v, null))
        return 0;
      foreach (point3D v2 in v)
      {
        v2.x += r2.x;
        v2.y += r2.y;
      }

      point3D[] v3 = geometry.intersecaPoly(v, r);
      if (object.Equals(v3, null))
        return 0;
      // Only exactly two crossing points give a length. Zero, one or more than two return 0, which
      // saveElements and creaSchemaDiCalcolo treat as not crossed. Points (0,0) and (3,4) give 5.
      if (v3.Length == 2)
      {
        double d = Math.Sqrt(Math.Pow(v3[1].x - v3[0].x, 2) + Math.Pow(v3[1].y - v3[0].y, 2));
        return d;
      }
      return 0;
    }

    /// <summary>
    /// Returns the point where the segment enters the first element of Elementi. Null comes back
    /// for an empty list, a missing object or outline, or a crossing that does not give exactly two
    /// points.
    /// </summary>
    public selneNor.core.point3D getFirstPoint()
    {
      if (object.Equals(Elementi, null)) return null;
      if (Elementi.Length == 0) return null;

      zenlelixObjectInSelection oins = Elementi[0];
      zenlelixObject zenlelixO = oins.getZenlelixObject(component);
      if (object.Equals(zenlelixO, null))
        return null;
      retta r = new retta(X, Y, X2, Y2, false);
      zenlelixRifInfo r2 = zenlelixO.getRif();
      point3D[] v = zenlelixO.loadCoords();
      if (object.Equals(v, null))
        return null;
      foreach (point3D v2 in v)
      {
        v2.x += r2.x;
        v2.y += r2.y;
      }

      point3D[] v3 = geometry.intersecaPoly(v, r);
      if (object.Equals(v3, null))
        return null;

      if (v3.Length == 2)
      {
        double d0 = Math.Sqrt(Math.Pow(v3[0].x - X, 2) + Math.Pow(v3[0].y - Y, 2));
        double d1 = Math.Sqrt(Math.Pow(v3[1].x - X, 2) + Math.Pow(v3[1].y - Y, 2));
        // The crossing point nearer to (X,Y) wins; on a tie v3[0] is returned. Distances of 2 and
        // 5 return v3[0].
        if (d0 <= d1)
          return v3[0];
        else
          return v3[1];
      }
      return null;
    }

    /// <summary>
    /// Converts a position along the section (prog) and an offset across it (dy) into plan
    /// coordinates around pto, using rotZ converted from degrees.
    /// </summary>
    public point3D getGlobalPoint(point3D pto, double prog, double dy)
    {
      if (object.Equals(pto, null)) return null;
      point3D trasl = new point3D(prog, dy, 0);
      point3D pnew = geometry.trasformCoords(pto, rotZ / 180 * Math.PI, trasl);
      return pnew;
    }

    /// <summary>
    /// Builds the transformation from the negated x and y of pto and passes gpt as the third
    /// argument of trasformCoords. A null pto returns null.
    /// </summary>
    public point3D getLocalPoint(point3D pto, point3D gpt)
    {
      if (object.Equals(pto, null)) return null;
      point3D trasl = new point3D(-pto.x, -pto.y, pto.z);

      point3D pnew = geometry.trasformCoords(trasl, rotZ / 180 * Math.PI, gpt);
      return pnew;
    }

    public virtual string[] getPosizioni()
    {
      return null;
    }

    public virtual string[] getAppoggi()
    {
      return null;
    }

    /// <summary>
    /// Creates the four default cantilever loads only when no type-136 row is linked to this object
    /// yet. Later calls find those rows and add nothing, so repeated calls from init and
    /// creaSchemaDiCalcolo do not duplicate them.
    /// </summary>
    public void checkCarichi()
    {
      int nrow = component.getDataCount(136, "Link", getLink());

      if (nrow == 0)
      {
        zenlelixCarico.add(component, "ForzaSbalzoSx", "Q", "Fy", getLink(), "VAR", "SbalzoSx", 0);
        zenlelixCarico.add(component, "MomentoSbalzoSx", "Q", "Mz", getLink(), "VAR", "SbalzoSx", 0);
        zenlelixCarico.add(component, "ForzaSbalzoDx", "Q", "Fy", getLink(), "VAR", "SbalzoDx", 0);
        zenlelixCarico.add(component, "MomentoSbalzoDx", "Q", "Mz", getLink(), "VAR", "SbalzoDx", 0);
      }
    }

    public virtual int getNumCondizioni()
    {
      return 0;
    }

    public virtual zenlelixTypes getTipoAppoggio()
    {
      return zenlelixTypes.ot_Trave;
    }

    public virtual zenlelixTypes getTipoCampo()
    {
      return zenlelixTypes.ot_CampoSolaioLC;
    }

    public virtual zenlelixTypes getTipoTrattoSezione()
    {
      return zenlelixTypes.ot_TrattoSezioneSolaio;
    }

    public virtual void checkNormativa()
    {
      return;
    }

    /// <summary>
    /// A null Elementi counts as unmodified. Otherwise any null entry, or any element object whose
    /// UpdateDraw flag is set, counts as modified. checkGeometry uses this to decide whether to
    /// rebuild.
    /// </summary>
    public bool isModified()
    {
      if (object.Equals(Elementi, null)) return false;
      foreach (zenlelixObjectInSelection oins in Elementi)
      {
        if (!object.Equals(oins, null))
        {
          if (oins.getZenlelixObject(component).UpdateDraw) return true;
        }
        else
          return true;
      }
      return false;
    }

    /// <summary>
    /// Sets UpdateDraw on every non-null element. checkGeometry passes false after a rebuild so the
    /// next draw does not rebuild again.
    /// </summary>
    public void setModified(bool active)
    {
      if (!object.Equals(Elementi, null))
        foreach (zenlelixObjectInSelection oins in Elementi)
          if (!object.Equals(oins, null))
            oins.getZenlelixObject(component).UpdateDraw = active;
    }

    public virtual string getNomeCombinazione(int cc)
    { return ""; }

    #region "Component"

    /// <summary>
    /// Stores the lookup result in progetto and reports whether it was found. init and draw call it
    /// before reading Normativa.
    /// </summary>
    public virtual bool checkProgetto()
    {
      progetto = component.getObject((int)getProjectOptions(), 1);
      return !object.Equals(progetto, null);
    }

    public virtual bool checkMateriali()
    {
      return true;
    }

    public virtual bool checkOpzioniSL()
    {
      return true;
    }

    public virtual bool checkOpzioniStampa()
    {
      return true;
    }

    #endregion

    /// <summary>
    /// Needs the static solaio to be built already; creaSchemaDiCalcolo calls this as its last
    /// step. Old rows of type 462 for this Nome are removed first, so each call leaves exactly one
    /// row per luce.
    /// </summary>
    public virtual void generaTratti()
    {
      component.clearData(462, "Sezione", Nome);
      string ll;
      zenlelixObject obj;
      // Luce i runs between appoggio i and i+1 when there is no left cantilever, and between i-1
      // and i when there is. For a model with cantilevers at both ends and four luci: luce 1 is
      // "Sbalzo a sinistra" ending on appoggio 1; luci 2 and 3 are Campata 1 (appoggi 1, 2) and
      // Campata 2 (appoggi 2, 3); luce 4 is "Sbalzo a destra" starting on appoggio 3.
      for (int i = 1; i <= solaio.getNumLuci(); i++)
      {
        zenlelixTrattoSezioneSolaio tt = new zenlelixTrattoSezioneSolaio(component);
        zenlelixCampoSolaio cs = (zenlelixCampoSolaio)zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkLuce(i));
        tt.createDataRow();
        tt.setDefault();
        tt.Sezione = Nome;
        tt.setVar("CampoSolaio", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkLuce(i)).getName());
        // The first luce is tested before the last one, so a single-luce model always goes through
        // this branch.
        if (i == 1)
        {
          if (solaio.bSbalzoSx)
          {
            tt.Nome = "Sbalzo a sinistra";
            tt.setVar("Trave1", "");
            ll = solaio.getLinkAppoggio(1);
            obj = zenlelixObjectLink.getZenlelixObject(component, ll);
            if (!object.Equals(obj, null)) tt.setVar("Trave2", obj.getVarS("Nome"));
          }
          else
          {
            tt.Nome = "Campata 1";
            ll = solaio.getLinkAppoggio(1);
            obj = zenlelixObjectLink.getZenlelixObject(component, ll);
            if (!object.Equals(obj, null)) tt.setVar("Trave1", obj.getVarS("Nome"));
            ll = solaio.getLinkAppoggio(2);
            obj = zenlelixObjectLink.getZenlelixObject(component, ll);
            if (!object.Equals(obj, null)) tt.setVar("Trave2", obj.getVarS("Nome"));
          }
        }
        else if (i == solaio.getNumLuci())
        {
          // The right cantilever starts on the last appoggio before it. For three luci with no
          // left cantilever that is appoggio 3; with a left cantilever, i2 steps back by one.
          if (solaio.bSbalzoDx)
          {
            int i2 = i;
            if (solaio.bSbalzoSx) i2 = i - 1;
            tt.Nome = "Sbalzo a destra";
            tt.setVar("Trave1", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i2)).getVarS("Nome"));
            tt.setVar("Trave2", "");
          }
          else
          {
            if (solaio.bSbalzoSx)
            {
              tt.Nome = "Campata " + (i - 1).ToString();
              tt.setVar("Trave1", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
              tt.setVar("Trave2", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
            }
            else
            {
              tt.Nome = "Campata " + i.ToString();
              tt.setVar("Trave1", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
              tt.setVar("Trave2", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
            }
          }
        }
        else
        {
          if (solaio.bSbalzoSx)
          {
            tt.Nome = "Campata " + (i - 1).ToString();
            tt.setVar("Trave1", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
            tt.setVar("Trave2", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
          }
          else
          {
            tt.Nome = "Campata " + i.ToString();
            tt.setVar("Trave1", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
            tt.setVar("Trave2", zenlelixObjectLink.getZenlelixObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
          }
        }
        tt.Luce = solaio.getLuceTratto(i);
        tt.H = solaio.getHTratto(i);
        tt.Lt = solaio.getLtTratto(i);
        tt.It = solaio.getItTratto(i);
        // The characteristic loads are copied from the linked field object, while the results
        // below come from the model.
        tt.setVar("G1", cs.G1);
        tt.setVar("G2", cs.G2);
        tt.setVar("Qk", cs.Qk);
        tt.setVar("TipoQk", cs.TipoQk);
        tt.setVar("Qneve", cs.Qneve);
        tt.setVar("Qvento", cs.Qvento);
        // The model values are scaled by 1/100 when the rows are created. getRisultatiDiCalcolo
        // later overwrites these same fields with values rounded to two decimals and not rescaled.
        tt.Q = solaio.getQ(i) / 100d;
        tt.M1 = solaio.getM1(i) / 100d;
        tt.M2 = solaio.getM2(i) / 100d;
        tt.T1 = solaio.getT1(i) / 100d;
        tt.T2 = solaio.getT2(i) / 100d;
        tt.M12 = solaio.getM12(i) / 100d;
        component.addNewObject(tt);
      }
    }

    public virtual Solaio createSolaio()
    {
      return null;
    }

    public virtual void fillTratto(Tratto tratto, zenlelixTipologia tipologia)
    { }

    public override zenlelixShape2D getShape2D(zenlelixDrawMode drawmode, zenlelixRifInfo rif)
    {
      return null;
    }

    public override zenlelixShape3D getShape3D(zenlelixDrawMode drawmode, zenlelixRifInfo rif)
    {
      return null;
    }

    /// <summary>
    /// Draws into this object's own layer and restores the previous layer at the end. drawmode 0
    /// draws the plan segment with its name at both ends, 1 draws the 3D solid, and 2 draws the
    /// children views chosen by viewmodeName.
    /// </summary>
    public override void draw(zenlelixDrawMode mode)
    {
      zenlelixObject globalObj = component.getDrawObject(mode.cadView);
      mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
      string prevLayer = mode.cadView.changeLayer(getLayerName(mode));

      checkProgetto();
      checkMateriali();
      checkOpzioniSL();

      // Marks this section as the current object of its type before anything is drawn.
      component.setCurrentObject(zenlelixType(), index);
      if (mode.drawmode == 0)
      {
        if (mode.viewmode <= 1)
        {
          zenlelixRifInfo oRel = getRif(globalObj);
          mode.cadView.setLink(zenlelixType(), ID);
          mode.cadView.setTooltip(getTooltip(mode));
          mode.cadView.addLine(X, Y, X2, Y2);
          mode.cadView.addText(X, Y, Nome, 10);
          mode.cadView.addText(X2, Y2, Nome, 10);
        }
      }
      else if (mode.drawmode == 1)
      {
        zenlelixShape3D sh3 = getShape3D(mode, getRif(globalObj));
        if (!object.Equals(sh3, null)) sh3.drawSolid(mode.cadView);
      }
      else if (mode.drawmode == 2 && mode.bShowChildreen)
      {
        if (!object.Equals(Elementi, null))
        {
          // Runs outside the try block, so exceptions from rebuilding the model reach the caller
          // instead of being shown as a message.
          checkGeometry();
          try
          {
            component.clearMessages();
            // "Default" is treated as "Schema". Any other unrecognised view name draws nothing.
            if (mode.viewmodeName.Equals("Default")) mode.viewmodeName = "Schema";

            if (mode.viewmodeName.Equals("Schema")) drawSchema(mode);
            else if (mode.viewmodeName.Equals("Sezione")) drawSezione(mode);
            else if (mode.viewmodeName.Equals("Diagrammi"))
            {
              drawDiagrammi(mode);
            }
            if (component.getCountMessages(zenlelixObjectMsgLink.Tipo.log) > 0)
              component.checkMessages("Log.Draw");
          }
          catch (Exception err)
          {
            zenlelixActionCommand.ShowMessage(component, this, err.Message);
          }
        }
      }
      mode.cadView.changeLayer(prevLayer);
    }

    public virtual void drawSezioneTravetto(zenlelixDrawMode mode){}

    /// <summary>
    /// Draws the longitudinal section from the stored tratto rows. D0 is the running x position:
    /// each support adds its own width, and each tratto adds LuceNetta * 100. The slab band of a
    /// tratto reaches back half the width of its first support (tlt) and forward half the width of
    /// its second (hlt).
    /// </summary>
    public void drawSezione(zenlelixDrawMode mode)
    {
      bool bApp = true;
      bool bCampate=true;
      double alfa = Inclinazione * Math.PI / 180;
      double D0 = 0;
      double dH = 0;
      double y1 = 0;
      zenlelixProduct app1 = null;
      zenlelixProduct app2 = null;

      double[] mis = new double[1] { 0 };
      IPellelixCADView cadView = mode.cadView;
      cadView.setMisure(1, 0);
      cadView.setTextHeight(5);

      zenlelixObject[] SezioniSolaio = component.getObjects(462, "Sezione", Nome);
      if (object.Equals(SezioniSolaio, null) || SezioniSolaio.Length == 0) return;

      for (int j = 1; j <= SezioniSolaio.Length; j++)
      {
        double tlt = 0;
        double hlt = 0;
        zenlelixTrattoSezioneSolaio tt2 = (zenlelixTrattoSezioneSolaio)SezioniSolaio[j - 1];
        string cc = tt2.CampoSolaio;
        zenlelixCampoSolaio cm = (zenlelixCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", cc);
        if (!object.Equals(cm, null))
        {
          zenlelixTipologia campoSez = cm.getTipologia();
          // A tratto is skipped when its field, the field's tipologia, or both supports are
          // missing. Skipped tratti do not advance D0.
          if (object.Equals(campoSez, null)) continue;

          app1 = null;
          if (tt2.Appoggio1 != "") app1 = (zenlelixProduct)component.getObject((int)getTipoAppoggio(), "Nome", tt2.Appoggio1);
          app2 = null;
          if (tt2.Appoggio2 != "") app2 = (zenlelixProduct)component.getObject((int)getTipoAppoggio(), "Nome", tt2.Appoggio2);

          if (object.Equals(app1, null) && object.Equals(app2, null)) continue;

          if (!object.Equals(app1, null))
          {
            zenlelixTipologia tipo = app1.getTipologia();
            double L1 = tipo.Forma2D.getLunghezza(uSdM_L.m);
            double H1 = tipo.Forma2D.getLarghezza(uSdM_L.m);

            // Only the first tratto shifts the start left by half the support width, which centres
            // the first support on x = 0. For a support 0.3 wide, D0 starts at -0.15 and becomes
            // 0.15 after the support is drawn.
            if (j == 1) D0 = D0 - L1 / 2;
            cadView.setTooltip(app1.objectName() + app1.Nome);
            cadView.setLink(app1.zenlelixType(), app1.ID);
            if (bApp)
              cadView.polyline3DStart(zenlelixColor.byLayer, "//", 4);
            else
              cadView.polyline3DStart(zenlelixColor.byLayer, "VUOTO", 4);
            cadView.polyline3DAdd(D0 + 0, -H1, 0);
            cadView.polyline3DAdd(D0 + L1, -H1, 0);
            cadView.polyline3DAdd(D0 + L1, 0, 0);
            cadView.polyline3DAdd(D0 + 0, 0, 0);
            cadView.polyline3DEnd(true);
            mis[0] = L1;
            cadView.misureH(D0, -H1, -30, mis);
            D0 = D0 + L1;
            tlt = L1 / 2;
          }

          if (!object.Equals(app2, null))
          {
            zenlelixTipologia tipo = app2.getTipologia();
            double L2 = tipo.Forma2D.getLunghezza(uSdM_L.m);
            hlt = L2 / 2;
          }

          // Rotates the slab band by the slope. The matching setGlobal(0, 0, 1, 0) below undoes it
          // before the cross-section detail is drawn.
          cadView.setGlobal(0, 0, 1, alfa);
          dH = tt2.LuceNetta * 100;
          // Rise of this tratto along the slope. After the loop it is reused to lift the last
          // support, so that support follows the last processed tratto.
          y1 = dH * Math.Sin(alfa);

          // Drawing dimensions from the field: [0] h1, [1] rib spacing, [2] rib width, [3] h2.
          // Steel and timber fields also read [4] and more. When h1 is 0, the tipologia's 2D width
          // is used instead.
          double[] dim = cm.getDimDrawSezione();
          double h1 = dim[0];
          double interasse = dim[1];
          double bw = dim[2];
          double h2 = dim[3];
          if (h1 == 0) h1 = campoSez.Forma2D.getLarghezza(uSdM_L.m);

          cadView.setTooltip(cm.objectName() + cm.Nome);
          cadView.setLink(cm.zenlelixType(), cm.ID);

          // Steel and timber bands sit above the axis, from 0 to h1+h2. Other field types hang
          // below it. With h1 = 20 and h2 = 4, a steel band spans 0 to 24 and an LC band spans -24
          // to 0, whose lower part, -24 to -4, is redrawn with the "-" pattern.
          double H3 = 0;
          if (getTipoCampo() == zenlelixTypes.ot_CampoSolaioAcciaio || getTipoCampo() == zenlelixTypes.ot_CampoSolaioLegno)
            H3 = h1 + h2;

          cadView.polyline3DStart(zenlelixColor.byLayer, "VUOTO", 4);
          cadView.polyline3DAdd(D0 + 0 - tlt, H3 - (h1 + h2), 0);
          cadView.polyline3DAdd(D0 + dH + hlt, H3 - (h1 + h2), 0);
          cadView.polyline3DAdd(D0 + dH + hlt, H3, 0);
          cadView.polyline3DAdd(D0 + 0 - tlt, H3, 0);
          cadView.polyline3DEnd(true);

          cadView.setTooltip(cm.objectName() + cm.Nome);
          cadView.setLink(cm.zenlelixType(), cm.ID);
          if (getTipoCampo() == zenlelixTypes.ot_CampoSolaioLC)
          {
            if (bApp)
              cadView.polyline3DStart(zenlelixColor.byLayer, "-", 4);
            else
              cadView.polyline3DStart(zenlelixColor.byLayer, "VUOTO", 4);

            cadView.polyline3DAdd(D0 + 0 - tlt, H3 - (h1 + h2), 0);
            cadView.polyline3DAdd(D0 + dH + hlt, H3 - (h1 + h2), 0);
            cadView.polyline3DAdd(D0 + dH + hlt, H3 - h2, 0);
            cadView.polyline3DAdd(D0 + 0 - tlt, H3 - h2, 0);
            cadView.polyline3DEnd(true);
          }
          else if (getTipoCampo() == zenlelixTypes.ot_CampoSolaioLegno)
          {
          }

          if (getTipoCampo() == zenlelixTypes.ot_CampoSolaioAcciaio)
          {
            double intert = 2;
            cadView.addLine(D0 + 0 - tlt, H3 - (h1 + h2) + intert, D0 + dH + hlt, H3 - (h1 + h2) + intert);
            cadView.addLine(D0 + 0 - tlt, H3 - intert, D0 + dH + hlt, H3 - intert);
          }

          mis[0] = dH;
          cadView.misureH(D0, -h1, -30, mis);
          cadView.setGlobal(0, 0, 1, 0);

          // The cross-section detail is placed at mid-tratto, 30 units above the band plus the
          // slope rise.
          double xt = D0 + dH / 2;
          double yt = H3 + 30 + y1;

          if (bCampate)
          {
            // Draws one rib: a stem of width bw and height h1 under a top slab that reaches
            // (interasse - bw)/2 on each side, so the total top width equals interasse.
            if (getTipoCampo() == zenlelixTypes.ot_CampoSolaioLC)
            {
              cadView.setTooltip("Sezione travetto");
              cadView.polyline3DStart(zenlelixColor.byLayer, "VUOTO", 8);
              cadView.polyline3DAdd(xt + 0, yt + 0, 0);
              cadView.polyline3DAdd(xt + 0 + bw, yt + 0, 0);
              cadView.polyline3DAdd(xt + 0 + bw, yt + h1 + 0, 0);
              cadView.polyline3DAdd(xt + 0 + bw + (interasse - bw) / 2, yt + h1 + 0, 0);
              cadView.polyline3DAdd(xt + 0 + bw + (interasse - bw) / 2, yt + h1 + h2 + 0, 0);
              cadView.polyline3DAdd(xt - (interasse - bw) / 2, yt + h1 + h2 + 0, 0);
              cadView.polyline3DAdd(xt - (interasse - bw) / 2, yt + h1 + 0, 0);
              cadView.polyline3DAdd(xt + 0, yt + h1 + 0, 0);
              cadView.polyline3DEnd(true);

              mis[0] = bw;
              cadView.misureH(xt - 0, yt + 0, -10, mis);
              mis[0] = interasse;
              cadView.misureH(xt - (interasse - bw) / 2, yt + h1 + h2 + 0, 5, mis);
              mis[0] = h2;
              cadView.misureV(xt - (interasse - bw) / 2, yt + h1 + 0, -5, mis);
              mis[0] = h1;
              cadView.misureV(xt - (interasse - bw) / 2, yt + 0, -5, mis);
            }
            else if (getTipoCampo() == zenlelixTypes.ot_CampoSolaioAcciaio)
            {
              zenlelixTipologia tp = component.getTipologia(campoSez.getParameterS("profilato"), true);
              if (!object.Equals(tp, null))
              {
                double intert = 2;
                double hCLS = dim[4];
                // Three profiles are spaced interasse apart. Shifting by (bw + 2*interasse)/2
                // centres the group: with bw = 10 and interasse = 50, it starts 55 left of
                // mid-tratto and spans 110.
                xt = xt - (bw + 2 * interasse) / 2;

                // Each profile is drawn in a local frame moved to its position. The final
                // setGlobal(0, 0, 1, 0) resets it.
                cadView.setGlobal(xt, yt, 1, 0);
                tp.getShape2D(mode, getRif()).draw(mode.cadView);
                cadView.setGlobal(xt + interasse, yt, 1, 0);
                tp.getShape2D(mode, getRif()).draw(mode.cadView);
                cadView.setGlobal(xt + 2 * interasse, yt, 1, 0);
                tp.getShape2D(mode, getRif()).draw(mode.cadView);

                cadView.setGlobal(xt, yt, 1, 0);
                mis[0] = bw;
                cadView.misureH(0, 0, -10, mis);
                mis[0] = interasse;
                cadView.misureH(interasse + bw / 2, 0, -10, mis);
                mis[0] = h1;
                cadView.misureV(0, 0, -10, mis);
                cadView.addLine(0, 0, bw + 2 * interasse, 0);
                cadView.addLine(0, h1, bw + 2 * interasse, h1);

                // A positive dim[4] fills the two gaps between profiles with a lower "-" block of
                // that height and a hatched block above it, each inset by intert.
                if (hCLS > 0)
                {
                  cadView.addRectangle(zenlelixColor.byLayer, "-", bw - bw / 2 + intert / 2, intert, interasse - intert, hCLS);
                  cadView.addRectangle(zenlelixColor.byLayer, "-", bw - bw / 2 + intert / 2 + interasse, intert, interasse - intert, hCLS);
                  cadView.setHatch("USER:AR-CONC", 0.05, 0);
                  cadView.addRectangle(zenlelixColor.byLayer, "USER:AR-CONC", bw - bw / 2 + intert / 2, intert + hCLS, interasse - intert, h1 - hCLS - 2 * intert);
                  cadView.addRectangle(zenlelixColor.byLayer, "USER:AR-CONC", bw - bw / 2 + intert / 2 + interasse, intert + hCLS, interasse - intert, h1 - hCLS - 2 * intert);
                }
                if (h2 > 0)
                {
                  cadView.addRectangle(zenlelixColor.byLayer, "//", 0, h1, bw + 2 * interasse, h2);
                  mis[0] = h2;
                  cadView.misureV(0, h1, -10, mis);
                }

                cadView.setGlobal(0, 0, 1, 0);
              }
            }
            else if (getTipoCampo() == zenlelixTypes.ot_CampoSolaioLegno)
            {
              // Timber fields read extra sizes from dim[4..6]. The same three-rib centring as for
              // steel is used, with plain rectangles for the ribs.
              double hInt = dim[4];
              double hMas = dim[5];
              double wMas = dim[6];

              xt = xt - (bw + 2 * interasse) / 2;
              cadView.addRectangle(zenlelixColor.byLayer, "", xt, yt, bw, h1);
              cadView.addRectangle(zenlelixColor.byLayer, "", xt + interasse, yt, bw, h1);
              cadView.addRectangle(zenlelixColor.byLayer, "", xt + 2 * interasse, yt, bw, h1);

              mis[0] = bw;
              cadView.misureH(xt, yt, -10, mis);
              mis[0] = interasse;
              cadView.misureH(xt + interasse + bw / 2, yt, -10, mis);
              mis[0] = h1;
              cadView.misureV(xt, yt, -10, mis);

              // With dim[4] = 0 a single h2 layer is drawn above the ribs. Otherwise a layer of
              // height dim[4] is drawn first and the h2 layer sits on top of it.
              if (hInt == 0)
              {
                cadView.addRectangle(zenlelixColor.byLayer, "//", xt, yt + h1, bw + 2 * interasse, h2);
                mis[0] = h2;
                cadView.misureV(xt, yt + h1, -10, mis);
              }
              else
              {
                cadView.addRectangle(zenlelixColor.byLayer, "//", xt, yt + h1, bw + 2 * interasse, hInt);
                cadView.addRectangle(zenlelixColor.byLayer, "//", xt, yt + h1 + hInt, bw + 2 * interasse, h2);

                mis[0] = hInt;
                cadView.misureV(xt, yt + h1, -10, mis);
                mis[0] = h2;
                cadView.misureV(xt, yt + h1 + hInt, -10, mis);
              }
            }
          }
          // Advances past the slab only. The next tratto's first support adds its own width.
          D0 = D0 + dH;
        }
      }
      // app2 holds the second support of the last processed tratto. It is drawn at the final D0,
      // raised by that tratto's slope rise.
      if (!object.Equals(app2, null))
      {
        double L22 = y1;

        zenlelixTipologia tipo = app2.getTipologia();
        double L1 = tipo.Forma2D.getLunghezza(uSdM_L.m);
        double H1 = tipo.Forma2D.getLarghezza(uSdM_L.m);
        cadView.setTooltip(app2.objectName() + app2.Nome);
        cadView.setLink(app2.zenlelixType(), app2.ID);
        if (bApp)
          cadView.polyline3DStart(zenlelixColor.byLayer, "//", 4);
        else
          cadView.polyline3DStart(zenlelixColor.byLayer, "VUOTO", 4);

        cadView.polyline3DAdd(D0 + 0, L22 - H1, 0);
        cadView.polyline3DAdd(D0 + L1, L22 - H1, 0);
        cadView.polyline3DAdd(D0 + L1, L22, 0);
        cadView.polyline3DAdd(D0 + 0, L22, 0);
        cadView.polyline3DEnd(true);
        mis[0] = L1;
        cadView.misureH(D0, L22 - H1, -30, mis);
      }
    }

    /// <summary>
    /// Draws the load scheme: one line per tratto along the slope, with support symbols and load
    /// bars in rows 1W, 3W and 5W above the baseline. Labels and bars are raised by H0 * 100, where
    /// H0 = Ltot * sin(slope). Ltot = 5 and 30° give 250.
    /// </summary>
    public void drawSchema(zenlelixDrawMode mode)
    {
      int dec_L = 2;
      double[] mis = new double[1] { 0 };
      double alfa = Inclinazione * Math.PI / 180;
      double H0 = Ltot * Math.Sin(alfa);

      IPellelixCADView cadView = mode.cadView;
      cadView.setMisure(0.01, 2);

      double X0 = 0;
      double W = 10;
      double H = 7;
      double y0 = 0;
      double sc = 100;
      cadView.setGlobal(0, H0 * sc, 1, 0);

      if (!object.Equals(progetto, null) && progetto.getVarS("Normativa").StartsWith("NTC"))
      {
        cadView.addText(X0 - 3 * W, y0 + 1 * W, "G1", H);
        cadView.addText(X0 - 3 * W, y0 + 3 * W, "G2", H);
        cadView.addText(X0 - 3 * W, y0 + 5 * W, "Q", H);
      }
      else
      {
        cadView.addText(X0 - 3 * W, y0 + 1 * W, "G", H);
        cadView.addText(X0 - 3 * W, y0 + 5 * W, "Q", H);
      }
      cadView.setGlobal(0, 0, 1, 0);

      // The first pass finds the largest load over all tratti, so the largest bar is W tall. With
      // qmax = 5, G2 = 2.5 gives a bar 5 high. Bars are drawn only for values above 0, so qmax is
      // then positive.
      double qmax = 0;
      zenlelixObject[] SezioniSolaio = component.getObjects(462, "Sezione", Nome);
      if (object.Equals(SezioniSolaio, null)) return;

      for (int i = 1; i <= SezioniSolaio.Length; i++)
      {
        zenlelixTrattoSezioneSolaio tt =(zenlelixTrattoSezioneSolaio)SezioniSolaio[i - 1];
        zenlelixCampoSolaio cp = (zenlelixCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", tt.CampoSolaio);
        if (object.Equals(cp, null))
        {
          continue;
        }

        if (qmax < cp.G1) qmax = cp.G1;
        if (qmax < cp.G2) qmax = cp.G2;
        if (qmax < cp.Qk + cp.Qneve + cp.Qvento) qmax = cp.Qk + cp.Qneve + cp.Qvento;
      }

      int l1 = 0;
      double y1 = 0;
      for (int i = 1; i <= SezioniSolaio.Length; i++)
      {
        zenlelixTrattoSezioneSolaio tt = (zenlelixTrattoSezioneSolaio)SezioniSolaio[i - 1];
        zenlelixCampoSolaio cp = (zenlelixCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", tt.CampoSolaio);
        if (object.Equals(cp, null)) continue;

        y1 = tt.Luce * 100;

        if (!SbalzoSx)
          l1 = i;
        else l1 = i - 1;

        // Each tratto gets a support symbol at its start, except the first one when the row starts
        // with a cantilever. The closing symbol after the last tratto is added only when there is
        // no right cantilever.
        if (i > 1 || !SbalzoSx)
        {
          cadView.setTooltip("Appoggio");
          cadView.addBlock3d(X0, y0 - W, 0, component.getBlocksPath() + "appoggio.dwg", W, W, 0, "", false);
        }

        var str_tooltip = new StringBuilder();
        str_tooltip.AppendLine("Campata " + i.ToString() + " L=" + selneNor.core.ExtStrings.ToString(tt.Luce, dec_L));
        str_tooltip.AppendLine(cp.getTipologia().Nome);
        cadView.setTooltip(str_tooltip.ToString());
        cadView.setLink(cp.getLink());

        // Only the member line is rotated by the slope. The dimension below it and the load bars
        // are drawn in the unrotated frame.
        cadView.setGlobal(0, 0, 1, alfa);
        cadView.addLine(X0, y0, X0 + y1, y0);
        cadView.setGlobal(0, 0, 1, 0);
        mis[0] = y1;
        cadView.misureH(X0, y0, -50, mis);

        cadView.setGlobal(0, H0 * sc, 1, 0);
        if (!object.Equals(progetto, null) && progetto.getVarS("Normativa").StartsWith("NTC"))
        {
          double G1 = cp.G1;
          double G2 = cp.G2;
          double Q = cp.Qk + cp.Qneve + cp.Qvento;

          if (G1 > 0)
          {
            cadView.setTooltip("G1=" + selneNor.core.ExtStrings.ToString(G1, dec_L));
            cadView.addRectangle(zenlelixColor.byLayer, "VUOTO", X0,y0 + 1 * W, y1, W * G1 / qmax);
            cadView.addText(X0 + y1 / 2, y0 + 1 * W, selneNor.core.ExtStrings.ToString(G1, dec_L), H);
          }

          if (G2 > 0)
          {
            cadView.setTooltip("G2=" + selneNor.core.ExtStrings.ToString(G2, dec_L));
            cadView.addRectangle(zenlelixColor.byLayer, "VUOTO", X0, y0 + 3 * W, y1, W * G2 / qmax);
            cadView.addText(X0 + y1 / 2, y0 + 3 * W, selneNor.core.ExtStrings.ToString(G2, dec_L), H);
          }

          if (Q > 0)
          {
            cadView.setTooltip("Q=" + Q.ToString());
            cadView.addRectangle(zenlelixColor.byLayer, "VUOTO", X0, y0 + 5 * W, y1, W * Q / qmax);
            cadView.addText(X0 + y1 / 2, y0 + 5 * W, selneNor.core.ExtStrings.ToString(Q, dec_L), H);
          }
        }
        else
        {
          double G1 = cp.G1 + cp.G2;
          double Q = cp.Qk;
          if (G1 > 0)
          {
            cadView.setTooltip("G=" + G1.ToString());
            cadView.addRectangle(zenlelixColor.byLayer, "VUOTO", X0, y0 + 1 * W, y1, W * G1 / qmax);
            cadView.addText(X0 + y1 / 2, y0 + 1 * W, selneNor.core.ExtStrings.ToString(G1, dec_L), H);
          }

          if (Q > 0)
          {
            cadView.setTooltip("Q=" + Q.ToString());
            cadView.addRectangle(zenlelixColor.byLayer, "VUOTO", X0, y0 + 5 * W, y1, W * Q / qmax);
            cadView.addText(X0 + y1 / 2, y0 + 5 * W, selneNor.core.ExtStrings.ToString(Q, dec_L), H);
          }
        }

        cadView.setGlobal(0, 0, 1, 0);
        cadView.setGlobal(0, 0, 1, alfa);
        // X0 advances by the horizontal length of the tratto, Luce * 100.
        X0 = X0 + y1;

        if (i == SezioniSolaio.Length && !SbalzoDx)
        {
          cadView.setTooltip("Appoggio");
          cadView.addBlock3d(X0, y0 - W, 0, component.getBlocksPath() + "appoggio.dwg", W, W, 0, "", false);
        }

        cadView.setGlobal(0, 0, 1, 0);
      }
    }

    /// <summary>
    /// Requires the static model to belong to this section (progetto "Schema" equals Nome) and
    /// Calcolato to be true. It loads combination 1, condition 1 into the tratto rows and draws
    /// their Q bars and support symbols.
    /// </summary>
    public void drawSollecitazioni(zenlelixDrawMode mode)
    {
      string condizione = "1";
      string combinazione = "1";
      int comb = 1;

      if (object.Equals(solaio, null) || !progetto.getVarS("Schema").Equals(Nome) || !Calcolato)
      {
        zenlelixActionCommand action = new zenlelixActionCommand(component, this);
        action.ShowError("Schema non ancora calcolato");
        return;
      }

      zenlelixObject[] SezioniSolaio = component.getObjects(462, "Sezione", Nome);
      if (object.Equals(SezioniSolaio, null)) return;

      double yr = 10;
      IPellelixCADView cadView = mode.cadView;
      cadView.setMisure(1, 0);

      var mis = new double[1] { 0 };
      int dec_L = 2;
      comb = 1;
      if (progetto.getVarS("Normativa").StartsWith("NTC08"))
      {
        comb = 1;
      }

      getRisultatiDiCalcolo(comb, Convert.ToInt16(condizione));

      double X0 = 0;
      double Y0 = 0;
      double qq = 10;
      double mm = 10 * qq;
      double yT = 25 * qq;
      double qp = 0;
      double qmin = 1e9;
      double qmax = -1e9;
      double tmin = 1e9;
      double tmax = -1e9;
      double l = 0;

      // Scans every row to find the largest Q for the bar height and the moment and shear extremes
      // used for the scale factors.
      for (int i = 1; i <= SezioniSolaio.Length; i++)
      {
        zenlelixTrattoSezioneSolaio tt = (zenlelixTrattoSezioneSolaio)SezioniSolaio[i-1];

        if (qp < tt.Q) qp = tt.Q;
        if (tmin > tt.M1) tmin = tt.M1;
        if (tmin > tt.M2) tmin = tt.M2;
        if (tmax < tt.M12) tmax = tt.M12;
        if (tmax < tt.M12) tmax = tt.M12;
        if (qmin > tt.T1) qmin = tt.T1;
        if (qmin > tt.T2) qmin = tt.T2;
        if (qmax < tt.T1) qmax = tt.T1;
        if (qmax < tt.T2) qmax = tt.T2;
        l = l + tt.Luce * 100;
      }
      double dt = Math.Max(Math.Abs(tmax)/(5*qq), Math.Abs(tmin) / (5 * qq));
      double dq = Math.Max(Math.Abs(qmax) / (5 * qq), Math.Abs(qmin) / (5 * qq));
      // Both scale factors must be nonzero. When every moment or every shear value is zero, an
      // exception is thrown instead of drawing.
      if (dt == 0 || dq == 0) throw new Exception("Impossibile disegnare il grafico (Max/Min=0)");
      if (progetto.getVarS("Normativa").StartsWith("NTC08")) cadView.addText(X0 + l/2 - 60, Y0 + 11 * qq, "COMBINAZIONE "+combinazione, yr);
      cadView.addText(X0 + l/2 - 60, Y0 + 10 * qq, "CONDIZIONE " + condizione, yr);
      int l1 = 0;
      for (int i = 1; i <=SezioniSolaio.Length; i++)
      {
        zenlelixTrattoSezioneSolaio tt = (zenlelixTrattoSezioneSolaio)SezioniSolaio[i-1];
        zenlelixCampoSolaio cm = (zenlelixCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", tt.CampoSolaio);
        if (object.Equals(cm, null)) continue;

        double y1 = tt.Luce * 100;
        double qi = tt.Q;
        if (!SbalzoSx) l1 = i; else l1 = i - 1;

        mis[0] = y1;
        cadView.setMisure(0.01 , 2);
        cadView.misureH(X0, Y0, -20, mis);
        if (i > 1 || !SbalzoSx)
        {
          cadView.setTooltip("Trave");
          cadView.addBlock3d(X0, Y0 - qq, 0, component.getBlocksPath() + "appoggio.dwg", qq, qq, 0,"",false);
        }

        cadView.setTooltip("Campata " + i.ToString() + ": M1=" + selneNor.core.ExtStrings.ToString(tt.M1, dec_L) + " M12=" + selneNor.core.ExtStrings.ToString(tt.M12, dec_L) + " M2=" + selneNor.core.ExtStrings.ToString(tt.M2, dec_L));
        cadView.setLink(cm.getLink());
        cadView.addLine(X0, Y0, X0 + y1, Y0);
        cadView.addLine(X0, Y0 - yT, X0 + y1, Y0 - yT);
        cadView.addLine(X0, Y0 - mm, X0 + y1, Y0 - mm);

        if (qi > 0)
        {
          cadView.setTooltip("Q=" + selneNor.core.ExtStrings.ToString(tt.Q, dec_L));
          // Bar height is qq * Q / max Q, so the largest load is drawn 10 units tall. Only
          // positive Q is drawn, which keeps the divisor positive.
          cadView.addRectangle(zenlelixColor.byLayer, "|", X0, Y0 + 5 * qq, y1, qq * qi / qp);
          cadView.addText(X0 + y1 / 2, Y0 + 5 * qq + qq * qi / qp + 1, selneNor.core.ExtStrings.ToString(tt.Q, dec_L), yr);
        }

        X0 = X0 + y1;
        if (i == SezioniSolaio.Length && !SbalzoDx)
        {
          cadView.setTooltip("Trave");
          cadView.addBlock3d(X0, Y0 - qq, 0, component.getBlocksPath() + "appoggio.dwg", qq, qq, 0, "", false);
        }
      }
    }

    /// <summary>
    /// Samples the model along every luce every dnx (0.1) and draws the moment envelopes (red), the
    /// shifted-moment envelopes (dotted) and the Mr steps (orange) around the baseline at -yInvM.
    /// The shear envelopes (green) are drawn around -yInvT.
    /// </summary>
    public void drawDiagrammi(zenlelixDrawMode mode)
    {
      IPellelixCADView cadView = mode.cadView;

      if (object.Equals(solaio, null) || !Calcolato)
      {
        zenlelixActionCommand action = new zenlelixActionCommand(component, this);
        action.ShowError("Schema non ancora calcolato");
        return;
      }

      int ym1 = 10;
      int ym2 = 3;
      double X0 = 0;
      double Y0 = 0;
      double qq = 10;
      double yInvM = 0;
      double yInvT = 500;
      double yDef = 700;
      bool bShowDef = false;
      string simb = component.getBlocksPath() + "appoggio.dwg";
      rInvM = Math.Max(solaio.getMaxInvSupM() / (ym1 * qq),
                                 solaio.getMaxInvInfM() / (ym1 * qq));
      rInvT = Math.Max(solaio.getMaxInvSupT() / (ym2 * qq),
                                  solaio.getMaxInvInfT() / (ym2 * qq));
      rDef = 1e-5;

      int l1 = 0;
      double xPrev = 0;
      double xProg = 0;
      double invSupMPrev = 0;
      double invInfMPrev = 0;
      double invSupMtPrev = 0;
      double invInfMtPrev = 0;
      double invSupTPrev = 0;
      double invInfTPrev = 0;
      double mrSupPrev = 0;
      double mrInfPrev = 0;
      double Fmax = 0;

      double dnx = 0.1;

      // Loops over the model's luci, not the stored rows, so no rows are needed. X0 is the drawing
      // position in hundredths of xProg.
      for (int i = 1; i <= solaio.getNumLuci(); i++)
      {
        double y1 = solaio.getLuceTratto(i);
        if (!SbalzoSx)
          l1 = i;
        else l1 = i - 1;

        if (i > 1 || !SbalzoSx)
        {
          cadView.setTooltip("Trave");
          cadView.addBlock3d(X0, Y0 - yInvM - qq, 0, simb, qq, qq, 0, "", false);
          cadView.addBlock3d(X0, Y0 - yInvT - qq, 0, simb, qq, qq, 0, "", false);
        }

        if (i == solaio.getNumLuci() && !SbalzoDx)
        {
          cadView.setTooltip("Trave");
          cadView.addBlock3d(X0 + y1 * 100, Y0 - yInvM - qq, 0, simb, qq, qq, 0, "", false);
          cadView.addBlock3d(X0 + y1 * 100, Y0 - yInvT - qq, 0, simb, qq, qq, 0, "", false);
        }

        // Convert.ToInt16 rounds to nearest, with halves going to even. For a luce of 4.25, 42.5
        // becomes 42, so there are 43 samples and the last one is at 4.2.
        int nc = Convert.ToInt16(y1 / dnx) + 1;

        for (int j = 1; j <= nc; j++)
        {
          double xx = Math.Round((j - 1) * dnx, 2);

          // xs is the distance from the start of the whole model. Multiplying by 100 gives the
          // drawing x.
          double xs = xProg + xx;
          double xg = xs * 100;

          double invSupM = Math.Round(solaio.getInvSupM(i, xx, tCombinazione.ultima), 2);
          double invInfM = Math.Round(solaio.getInvInfM(i, xx, tCombinazione.ultima), 2);
          double invSupT = Math.Round(solaio.getInvSupT(i, xx, tCombinazione.ultima), 2);
          double invInfT = Math.Round(solaio.getInvInfT(i, xx, tCombinazione.ultima), 2);
          double mrSup = Math.Round(solaio.getMrSup(i, xx), 2);
          double mrInf = Math.Round(solaio.getMrInf(i, xx), 2);
          double invSupMt = Math.Round(solaio.getInvSupMtrasl(i, xx, tCombinazione.ultima), 2);
          double invInfMt = Math.Round(solaio.getInvInfMtrasl(i, xx, tCombinazione.ultima), 2);
          double freccia = Math.Round(solaio.getFreccia(i, xx, tCombinazione.rara), 6);

          cadView.setColor(zenlelixColor.red);
          cadView.setTooltip("X: " + xx.ToString("0.##") + " Inv (" + invSupM.ToString() + ")");
          cadView.addLine(xg, Y0 - yInvM, xg, Y0 - yInvM - invSupM / rInvM);
          // Each sample draws a tick from the baseline plus a segment from the previous sample.
          // xPrev and the previous values carry over between luci, so each new luce joins the end
          // of the last one. The very first segment starts at x = 0 with value 0.
          cadView.addLine(xPrev, Y0 - yInvM - invSupMPrev / rInvM, xg, Y0 - yInvM - invSupM / rInvM);

          cadView.setTooltip("X: " + xx.ToString("0.##") + " Inv (" + invInfM.ToString() + ")");
          cadView.addLine(xg, Y0 - yInvM, xg, Y0 - yInvM - invInfM / rInvM);
          // The previous bottom value is stored negated further down, so adding it here gives the
          // same height the current point uses with subtraction.
          cadView.addLine(xPrev, Y0 - yInvM + invInfMPrev / rInvM, xg, Y0 - yInvM - invInfM / rInvM);

          cadView.setPenStyle(PenStyle.dot);
          cadView.addLine(xPrev, Y0 - yInvM - invSupMtPrev / rInvM, xg, Y0 - yInvM - invSupMt / rInvM);
          cadView.addLine(xPrev, Y0 - yInvM + invInfMtPrev / rInvM, xg, Y0 - yInvM - invInfMt / rInvM);

          cadView.setPenStyle(PenStyle.solid);
          cadView.setColor(zenlelixColor.green);

          cadView.setTooltip("X: " + xx.ToString("0.##") + " Inv (" + invInfT.ToString() + ")");
          cadView.addLine(xg, Y0 - yInvT, xg, Y0 - yInvT + invInfT / rInvT);
          cadView.addLine(xPrev, Y0 - yInvT + invInfTPrev / rInvT, xg, Y0 - yInvT + invInfT / rInvT);

          cadView.setTooltip("X: " + xx.ToString("0.##") + " Inv (" + invSupT.ToString() + ")");
          cadView.addLine(xg, Y0 - yInvT, xg, Y0 - yInvT + invSupT / rInvT);
          cadView.addLine(xPrev, Y0 - yInvT + invSupTPrev / rInvT, xg, Y0 - yInvT + invSupT / rInvT);

          cadView.setColor(zenlelixColor.orange);
          cadView.setTooltip("X: " + xx.ToString("0.##") + " Mr (" + mrSup.ToString() + ")");
          // Mr is drawn as a staircase: a horizontal step at the previous value, then a vertical
          // jump to the new one. The top value goes above the baseline and the bottom value below
          // it.
          cadView.addLine(xPrev, Y0 - yInvM + mrSupPrev / rInvM, xg, Y0 - yInvM + mrSupPrev / rInvM);
          cadView.addLine(xg, Y0 - yInvM + mrSupPrev / rInvM, xg, Y0 - yInvM + mrSup / rInvM);

          cadView.setTooltip("X: " + xx.ToString("0.##") + "Mr (" + mrInf.ToString() + ")");
          cadView.addLine(xPrev, Y0 - yInvM - mrInfPrev / rInvM, xg, Y0 - yInvM - mrInfPrev / rInvM);
          cadView.addLine(xg, Y0 - yInvM - mrInfPrev / rInvM, xg, Y0 - yInvM - mrInf / rInvM);

          if (bShowDef)
          {
            cadView.setColor(zenlelixColor.blue);
            cadView.setTooltip("X: " + xx.ToString("0.##") + " f: " + (freccia * 1000).ToString() + " mm");

            cadView.addLine(xg, Y0 - yDef, xg, Y0 - yDef - freccia / rDef);
            cadView.addLine(xPrev, Y0 - yDef - Fmax / rDef, xg, Y0 - yDef - freccia / rDef);
          }

          cadView.setColor(zenlelixColor.byLayer);

          // These previous values must be updated after all lines for the sample are drawn. The
          // bottom envelopes are negated here to match the signs used above.
          invSupMPrev = invSupM;
          invInfMPrev = -invInfM;
          invSupTPrev = invSupT;
          invInfTPrev = invInfT;
          mrSupPrev = mrSup;
          mrInfPrev = mrInf;
          xPrev = xg;
          invSupMtPrev = invSupMt;
          invInfMtPrev = -invInfMt;
          Fmax = freccia;
        }
        // The baselines are drawn per luce, from X0 to the end of the luce.
        cadView.addLine(X0, Y0 - yInvM, X0 + y1 * 100, Y0 - yInvM);
        cadView.addLine(X0, Y0 - yInvT, X0 + y1 * 100, Y0 - yInvT);
        if (bShowDef) cadView.addLine(X0, Y0 - yDef, X0 + y1 * 100, Y0 - yDef);

        xProg = xProg + y1;
        X0 = X0 + y1 * 100;
      }
      double Lt = X0;
      // Dash-dot end markers span from 150 below the shear baseline to 150 above the moment
      // baseline.
      cadView.setPenStyle(PenStyle.dashdot);
      cadView.addLine(0, Y0 - yInvT - 150, 0, Y0 - yInvM + 150);
      cadView.addLine(Lt, Y0 - yInvT - 150, Lt, Y0 - yInvM + 150);
      cadView.setPenStyle(PenStyle.solid);
    }

    /// <summary>
    /// Stores the new endpoints relative to the section's reference offset. The change is wrapped
    /// in syncronize(false) and syncronize(true).
    /// </summary>
    public override void moveLocation(zenlelixDrawMode mode, double X1, double Y1, double X2, double Y2)
    {
      zenlelixRifInfo rif = getRif();
      syncronize(false);
      X = X1 - rif.x;
      Y = Y1 - rif.y;
      this.X2 = X2 - rif.x;
      this.Y2 = Y2 - rif.y;
      syncronize(true);
    }

    /// <summary>
    /// Moves both endpoints by the same offset, which keeps the segment's length and direction.
    /// </summary>
    public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
    {
      syncronize(false);
      X = X + dx;
      Y = Y + dy;
      X2 = X2 + dx;
      Y2 = Y2 + dy;
      syncronize(true);
    }

    /// <summary>
    /// When bAuto is set, removes the object behind every entry of Elementi and returns how many
    /// were removed. Otherwise it removes nothing and returns 0.
    /// </summary>
    public override int onRemoving()
    {
      int i = 0;
      if (bAuto)
      {
        foreach (zenlelixObjectInSelection oins in Elementi)
        {
          zenlelixObject csio = oins.getZenlelixObject(component);
          component.removeObject(csio.zenlelixType(), csio.ID);
          i++;
        }
      }
      return i;
    }

    /// <summary>
    /// Rebuilds the model when no row of getTipoTrattoSezione() exists for this Nome, or when an
    /// element has changed. Slope 0 is passed, so loads are not scaled. Afterwards the element
    /// flags are cleared.
    /// </summary>
    public void checkGeometry()
    {
      long ns = component.getDataCount((int)getTipoTrattoSezione(), "Sezione", Nome);
      if (ns == 0 || isModified())
      {
        creaSchemaDiCalcolo(0, false, false);
        setModified(false);
      }
    }

    public virtual bool isCalcolato()
    {
      return false;
    }
    public virtual bool calculate()
    {
      return false;
    }

    /// <summary>
    /// Returns silently without a model. It throws when the static model belongs to another
    /// section. Results are copied into the rows by position, so the row count must equal the
    /// number of luci.
    /// </summary>
    public virtual void getRisultatiDiCalcolo(int comb, int cond)
    {
      if (object.Equals(solaio, null)) return;
      if (!progetto.getVarS("Schema").Equals(Nome)) throw new Exception("Calcolare lo schema prima di visualizzare i risultati");

      solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
      solaio.setCombinazione(comb);
      solaio.setCondizione(cond);

      zenlelixObject[] SezioniSolaio = component.getObjects(462, "Sezione", Nome);
      if (object.Equals(SezioniSolaio, null) || SezioniSolaio.Length != solaio.getNumLuci())
        throw new Exception("Impossibile recuperare dei risultati");

      for (int i = 1; i <= solaio.getNumLuci(); i++)
      {
        zenlelixTrattoSezioneSolaio tt = (zenlelixTrattoSezioneSolaio)SezioniSolaio[i - 1];
        tt.Q = Math.Round(solaio.getQ(i), 2);
        tt.M1 = Math.Round(solaio.getM1(i), 2);
        tt.M2 = Math.Round(solaio.getM2(i), 2);
        tt.T1 = Math.Round(solaio.getT1(i), 2);
        tt.T2 = Math.Round(solaio.getT2(i), 2);
        tt.M12 = Math.Round(solaio.getM12(i), 2);
        tt.fmax = Math.Round(solaio.getFMax(i), 2);
      }
    }

    /// <summary>
    /// Builds the static model from Elementi: appoggi and luci are added in list order, using the
    /// crossing lengths from getDist. The loads are then copied into rows through generaTratti.
    /// alfa is in degrees; a positive value scales every load by its cosine, so 30° gives 0.866,
    /// and zero or negative values leave the scale at 1.
    /// </summary>
    public virtual void creaSchemaDiCalcolo(double alfa, bool bArmature, bool bMessage)
    {
      double g = 1;
      if (alfa > 0) g = Math.Cos(alfa * Math.PI / 180);
      if (bMessage)
      {
        component.addMessage("#Creazione modello di calcolo");
        component.addMessage("Calcolo schema: " + Nome);
      }
      // solaio is replaced before the checks below. A build that throws leaves a partly filled
      // model in the static field. A null result from createSolaio returns without rows being
      // generated.
      solaio = createSolaio();
      if (object.Equals(solaio, null)) return;

      solaio.setInputSdM(uSdM.cm, uSdM.kN_mq, uSdM.kN);
      solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);

      if (object.Equals(Elementi, null))
      {
        component.addError("Non esistono elementi");
        throw new Exception("Non esistono elementi");
      }

      // At least three elements are required before any model is built.
      if (Elementi.Length < 3)
      {
        component.addError("Elementi insufficienti");
        throw new Exception("Elementi insufficienti");
      }

      checkCarichi();

      // The first and last elements decide the cantilever flags: a non-support element at either
      // end means a cantilever on that side.
      if (Elementi[0].getZenlelixObject(component).zenlelixType() == (int)getTipoAppoggio())
        solaio.setSbalzoSx(false);
      else
        solaio.setSbalzoSx(true);

      if (Elementi[Elementi.Length - 1].getZenlelixObject(component).zenlelixType() == (int)getTipoAppoggio())
        solaio.setSbalzoDx(false);
      else
        solaio.setSbalzoDx(true);

      for (int i = 1; i <= Elementi.Length; i++)
      {
        zenlelixObjectInSelection oins = Elementi[i - 1];
        zenlelixObject csio = oins.getZenlelixObject(component);
        if (object.Equals(csio, null))
        {
          component.addError("Sezione non più valida");
          throw new Exception("Sezione non più valida");
        }
        // Lengths are rounded to two decimals first, so a crossing under 0.005 counts as zero and
        // stops the build.
        double Lsez = Math.Round(getDist(csio), 2);
        if (Lsez == 0)
        {
          component.addError("Elemento sezionato non valido: " + csio.objectName() + "." + csio.getName());
          throw new Exception("Elemento sezionato non valido: " + csio.objectName() + "." + csio.getName());
        }
        if (csio.zenlelixType() == (int)getTipoAppoggio())
        {
          try
          {
            // A support whose "Ripartitore" flag is true is left out of the model. If reading the
            // flag throws, the error is ignored and the support is added.
            if (csio.getVarB("Ripartitore")) continue;
          }
          catch
          { }
          // Each model entry is keyed by "type.ID" of its element, which is the form generaTratti
          // later resolves through zenlelixObjectLink.
          solaio.addAppoggio(csio.zenlelixType() + "." + csio.ID.ToString(), Lsez);
        }
        else if (csio.zenlelixType() == (int)getTipoCampo())
        {

          zenlelixCampoSolaio cs = (zenlelixCampoSolaio)csio;
          zenlelixTipologia tipo = cs.getTipologia();
          if (object.Equals(tipo, null))
          {
            component.addError("Tipologia non presente");
            throw new Exception("Tipologia non presente");
          }

          // One less than the position that ExtStrings.indexOf returns for TipoQk in the
          // component's list.
          int t_acc = selneNor.core.ExtStrings.indexOf(cs.TipoQk, zenlelixComponent._ListofQacc) - 1;
          double[] dim = cs.getDimCalcSezione();
          // Total height is dim[0] + dim[3]. dim[1] is the width used to scale area loads, and
          // dim[2] and dim[3] are passed on as hw and hCLS.
          double hv = dim[0] + dim[3];
          double bv = dim[1];
          double hw = dim[2];
          double hCLS = dim[3];

          if (hv <= 0)
          {
            component.addError("Campo: " + cs.Nome + " ->Altezza del solaio errata: H=" + hv);
            throw new Exception("Campo: " + cs.Nome + " ->Altezza del solaio errata: H=" + hv);
          }

          double q_cordolo = 0;

          // G1, G2 and Qk are scaled by width / 100 and by the slope factor. G1 = 3 with width 50
          // gives 1.5. Qneve, Qvento and the edge load get only the slope factor.
          Tratto td = solaio.addLuce(csio.zenlelixType() + "." + csio.ID.ToString(),
                                     Lsez,
                                     cs.G1 * bv / 100 * g,
                                     cs.G2 * bv / 100 * g,
                                     cs.Qk * bv / 100 * g,
                                     t_acc,
                                     cs.Qneve * g,
                                     cs.Qvento * g,
                                     q_cordolo * g,
                                     hv,
                                     hCLS,
                                     hw,
                                     bv);
          if (bMessage) component.addMessage("Tratto: L=" + Lsez.ToString("0.##") + " H=" + hv.ToString("0.##"));
          fillTratto(td, tipo);
        }
        else
        {
          component.addError("Impossibile generare il modello");
          throw new Exception("Impossibile generare il modello");
        }
      }
      solaio.updateLuci();
      // A failure while storing Ltot is ignored, so messages and row generation still run.
      try
      {
        setVar("Ltot", Math.Round(solaio.getLtot(), 2));
      }
      catch
      { }
      if (bMessage)
      {
        component.addMessage("Luci: " + solaio.getNumLuci());
        component.addMessage("Sbalzo a sinistra: " + solaio.bSbalzoSx.ToString());
        component.addMessage("Sbalzo a destra: " + solaio.bSbalzoDx.ToString());
        component.addMessage("Lunghezza totale del solaio: " + Ltot.ToString("0.##") + " m");
      }

      generaTratti();
    }

    /// <summary>
    /// Under the TypeConverter contract, Piano reports an exclusive list of standard values, and
    /// GetStandardValues returns null for that list.
    /// </summary>
    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }

      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        return null;
      }
    }
  }
}
