/*
 * Holds one fire-compartment record whose properties all live in the variable store of the
 * csiObject base. Each getter reads a named variable with getVarS, getVarD, getVarB or getVarI,
 * and each setter writes it back with setVar under the same name. Text properties with fixed
 * choices use the nested converter, which picks one of the static arrays by property name, so the
 * property grid offers a closed list. getCheck guards inserts against an empty or already used
 * Nome, and ExecuteAction lets the base class handle an action before handling action 99 itself.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using selbeZa;

namespace selbeZa
{
  // csiCompartimentoAntincendio
  public class csiCompartimentoAntincendio : csiObject
  {
    /// <summary>
    /// The letter prefixes make the category names sort alphabetically in the order A to E.
    /// </summary>
    private const string catGenerale="A) Generale";
    private const string catRischio="B) Classe di rischio";
    private const string catMisure="C) Misure di protezione";
    private const string catMateriali="D) Materiali";
    private const string catElementi="E) Elementi";

    [Description("Nome"), Category(catGenerale)]
    public string Nome { 
      get { return getVarS("Nome"); } set { setVar("Nome", value); } }

    // parametri attributi
    [Description("Descrizione"), Category(catGenerale)]
    public string Descrizione { 
      get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

    /// <summary>
    /// Choices for TipoIncendio; entry 0, "Generalizzato", is the default that the getter passes to
    /// getCheckString.
    /// </summary>
    public static string[] _ListofTipoIncendio = new string[] {
      "Generalizzato", "Localizzato"};
    /// <summary>
    /// GetStandardValuesSupported and GetStandardValuesExclusive both return true, so an editor
    /// using this converter shows a dropdown and accepts only values from the returned collection.
    /// </summary>
    private class objStringConverter : StringConverter {
      public override Boolean GetStandardValuesSupported(
      ITypeDescriptorContext context){ return true;}
      public override Boolean GetStandardValuesExclusive(
      ITypeDescriptorContext context){ return true;}
      public override StandardValuesCollection GetStandardValues(
      ITypeDescriptorContext context){ 
        // Chooses the list by the edited property's name, which must match the property identifier
        // exactly; for example "TipoCalcolo" selects _ListofTipoCalcoloMateriali. A property not
        // named here gets null, meaning no standard values.
        if (context.PropertyDescriptor.Name.Equals("TipoIncendio"))
          return new StandardValuesCollection(
            _ListofTipoIncendio);
        else if (context.PropertyDescriptor.Name.Equals("ClasseRischio"))
          return new StandardValuesCollection(
            _ListofClasseRischio);
        else if (context.PropertyDescriptor.Name.Equals("S6LivelloIII"))
          return new StandardValuesCollection(
            _ListofS6LivelloIII);
        else if (context.PropertyDescriptor.Name.Equals("S6LivelloIV"))
          return new StandardValuesCollection(
            _ListofS6LivelloIV);
        else if (context.PropertyDescriptor.Name.Equals("TipoCalcolo"))
          return new StandardValuesCollection(
            _ListofTipoCalcoloMateriali);
        else return null;
      } }
    [DisplayName("Tipo incendio")]
    [Description("Tipo di incendio"), Category(catGenerale)]
    [TypeConverter(typeof(objStringConverter))]
    public string TipoIncendio
    {
      get { return getCheckString("TipoIncendio", _ListofTipoIncendio[0]); }
      set { setVar("TipoIncendio", value); }
    }

    /// <summary>
    /// Both arguments of the SdM attribute are uSdM.mq, so the area keeps the square-metre unit
    /// whichever of the two positions is read.
    /// </summary>
    [SdM(uSdM.mq, uSdM.mq)]
    [Description("Superficie"), Category(catGenerale)]
    public double Superficie { 
      get { return getVarD("Superficie"); } set { setVar("Superficie", value); } }

    public static string[] _ListofClasseRischio = new string[] {
      "I", "II", "III"};
    /// <summary>
    /// Parallel to _ListofClasseRischio by index: "I" pairs with the low-risk text, "II" with the
    /// moderate one and "III" with the high one.
    /// </summary>
    public static string[] _ListofDescrizioneClasseRischio = new string[] {
      "Aree che presentano un basso rischio di incendio",
      "Aree che presentano un moderato rischio di incendio",
      "Aree che presentano un alto rischio di incendio" };
    [DisplayName("Classe di rischio")]
    [Description("Classe di rischio"), Category(catRischio)]
    [TypeConverter(typeof(objStringConverter))]
    public string ClasseRischio
    {
      // The first entry, "I", is passed as the default value.
      get { return getCheckString("ClasseRischio", _ListofClasseRischio[0]); }
      set { setVar("ClasseRischio", value); }
    }

    [DisplayName("S6.Livello III")]
    [Description("S6.Livello III"), Category(catMisure)]
    [TypeConverter(typeof(objStringConverter))]
    public string S6LivelloIII {
      get { return getCheckString("S6LivelloIII", _ListofS6LivelloIII[0]); }
      set { setVar("S6LivelloIII", value); }
    }
    /// <summary>
    /// Entry 0, "Nessun controllo", is the default given by the S6LivelloIII getter; the other two
    /// entries add internal hydrant protection, then internal and external protection.
    /// </summary>
    public static string[] _ListofS6LivelloIII = new string[] {
      "Nessun controllo",
      "Rete di idranti con protezione interna",
       "Rete di idranti con protezione interna ed esterna"};

    [DisplayName("S6.Livello IV")]
    [Description("S6.Livello IV"), Category(catMisure)]
    [TypeConverter(typeof(objStringConverter))]
    public string S6LivelloIV {
      get { return getCheckString("S6LivelloIV", _ListofS6LivelloIV[0]); }
      set { setVar("S6LivelloIV", value); }
    }
    /// <summary>
    /// Same pattern as level III but with five choices; entry 0 again means no control and is the
    /// getter's default.
    /// </summary>
    public static string[] _ListofS6LivelloIV = new string[] {
      "Nessun controllo",
      "Sistema automatico con acqua e schiuma e rete di idranti con protezione interna",
      "Altro sistema automatico e rete di idranti con protezione interna",
      "Sistema automatico con acqua e schiuma e rete di idranti con protezione interna ed esterna",
      "Altro sistema automatico e rete di idranti con protezione interna e esterna"};

    /// <summary>
    /// The four S flags are plain booleans shown through edsBooleanConverter; each description
    /// states the minimum performance level that the flag stands for.
    /// </summary>
    [DisplayName("S5 Gestione della sicurezza antincendio")]
    [Description("S5 Gestione della sicurezza antincendio con livello minimo di prestazione II"), Category(catMisure)]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool S5 {
      get { return getVarB("S5"); } set { setVar("S5", value); }
    }

    [DisplayName("S7 Rilevazione ed allarme")]
    [Description("S7 Rilevazione ed allarme con livello minimo di prestazione III"), Category(catMisure)]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool S7 {
      get { return getVarB("S7"); } set { setVar("S7", value); }
    }

    [DisplayName("S8 Controlli di fumo e calore")]
    [Description("S8 Controlli di fumo e calore con livello minimo di prestazione III"), Category(catMisure)]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool S8 {
      get { return getVarB("S8"); } set { setVar("S8", value); }
    }

    [DisplayName("S9 Operatività antincendio")]
    [Description("S9 Operatività antincendio con suluzione conforme al livello di prestazione IV"), Category(catMisure)]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool S9
    {
      get { return getVarB("S9"); }
      set { setVar("S9", value); }
    }

    [DisplayName("Tipo calcolo")]
    [Description("Tipo di calcolo"), Category(catMateriali)]
    [TypeConverter(typeof(objStringConverter))]
    public string TipoCalcolo { 
      get { return getCheckString("TipoCalcolo", _ListofTipoCalcoloMateriali[0]); } 
      set { setVar("TipoCalcolo", value); } }
    /// <summary>
    /// Entry 0, "Analitico", is the default for TipoCalcolo.
    /// </summary>
    public static string[] _ListofTipoCalcoloMateriali = new string[] {
      "Analitico", "Statistico"};

    /// <summary>
    /// Qf and Qfd are stored as plain doubles whose descriptions give the unit as MJ per square
    /// metre; nothing in this class derives Qfd from Qf.
    /// </summary>
    [DisplayName("Carico di incendio")]
    [Description("Carico di incendio specifico MJ/mq"), Category(catMateriali)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double Qf { 
      get { return getVarD("Qf"); } set { setVar("Qf", value); } }

    [DisplayName("Carico di incendio di progetto")]
    [Description("Carico di incendio specifico di progetto MJ/mq"), Category(catMateriali)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double Qfd
    {
      get { return getVarD("Qfd"); } set { setVar("Qfd", value); }
    }

    /// <summary>
    /// REI is an integer variable read with getVarI; no list or converter limits its value.
    /// </summary>
    [DisplayName("Classe di resistenza")]
    [Description("Classe di resistenza al fuoco"), Category(catMateriali)]
    public int REI { 
      get { return getVarI("REI"); } set { setVar("REI", value); } }

    /// <summary>
    /// This constructor fixes the index to 0 and, unlike the other two, does not call init.
    /// </summary>
    public csiCompartimentoAntincendio(csiComponent component)
      : base(component, 0) { }
    public csiCompartimentoAntincendio(csiComponent component,
      int index): base(component, index) { init(); }
    public csiCompartimentoAntincendio(csiComponent component,
      int index, bool bInit)
      : base(component, index) { init(); }

    /// <summary>
    /// Adds nothing to the base defaults, so a new record starts with whatever base.setDefault
    /// writes.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
    }
    public override void init() { }

    public override string objectName() { return "CompartimentoAntincendio"; }
    public override int csiType() { return csiNewType.ptCompAnti; }

    public override bool isSingle() { return true; }

    // default key name
    public override string primaryKey() { return "Nome"; }

    // overriding for db extension
    public override string getPropKeyName() { return "Nome"; }

    // intercheck impostati sui singoli oggetti
    public override csiCheck getCheck(checkMode mode)
    {
      // On insert, the name is counted among stored records of this type before the empty test
      // runs. An empty Nome, when a record with an empty name already exists, is therefore
      // reported as "Nome già utilizzato" rather than "Nome non assegnato". In other modes only
      // the empty test applies.
      if ((mode == checkMode.insert) &&
        (component.getDataCount(csiType(), "Nome", Nome) > 0))
        return csiCheck.getFalse("Nome già utilizzato");

      if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

      return csiCheck.getTrue();
    }
    public override string find(object sender, string varname, string value)
    { return value; }

    public override int getIcon(int mode)
    {
      return 270;
    }
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      return base.getCommands();
    } // getCommands

    public override bool ExecuteAction(object sender, int action,
                                        int param1, int param2, string param3)
    {
      // The base class gets the first chance at every action; when it reports the action handled,
      // this override stops there.
      if (base.ExecuteAction(sender, action, param1, param2, param3)) //finalmente per oggetti di libreria
        return true;

      string title = component.getCommandKey(getCommands(), action);

      // 99 is the same value as csiCommandList.OnFormulaRecalc; the branch does no work but
      // returns true, so the action counts as handled.
      if (action == 99)
      { // EditDataChange

        return true;
      }
    
      // Any other action returns false, telling the caller it was not handled here.
      return false;
    } //ExecuteAction

  } // csiCompartimentoAntincendio

}
