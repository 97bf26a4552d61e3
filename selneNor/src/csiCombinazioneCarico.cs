/*csi
{
   "_selbeZa.47_" : "$1.7",
   "_notification_" : "",
   "name" : "csiCombinazioneCarico",
   "category" : "",
   "type" : 118,
   "inherits" : "csiObject",
   "entity" : "none",
   "ext" : ".cs",
   "help" : ""
}

csi                                                                                                                   */

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace selneNor
{
  /// <summary>
  /// A structural load combination of type 139: it adds partial coefficients for the G1, G2, Q and
  /// E actions (favourable and unfavourable) and resistance factors to the Nome and Descrizione of
  /// the base class.
  /// </summary>
  public class csiCombinazioneCaricoSTR:csiCombinazioneCarico
  {
    /// <summary>
    /// Does not call init(); checkExists uses this constructor.
    /// </summary>
    public csiCombinazioneCaricoSTR(csiComponent component) : base(component,0)
    { }

    public csiCombinazioneCaricoSTR(csiComponent component, int index): base(component, index)
    { init(); }

    public override void init()
    {
      base.init();
    }

    public override void setDefault()
    {
      base.setDefault();
    }

    public override string objectName()
    {
      return "CombinazioneCaricoSTR";
    }

    //PUBLIC OVERRIDES
    public override int csiType ()
    {
      // Type 139 keeps these objects apart from the base type 118, and checkExists looks names up
      // under 139.
      return 139;
    }

    /// <summary>
    /// Creates a combination only when no type-139 object has this Nome. An existing one is left as
    /// it is, so new arguments never update it. The three resistance factors come before the eight
    /// action coefficients in the argument list.
    /// </summary>
    public static void checkExists(csiComponent component, string Nome, string Descrizione, double sigmac, double tauc,double sigmaf,double G1_fav,double G1_sfav,double G2_fav,double G2_sfav,double Q_fav,double Q_sfav,double E_fav,double E_sfav)
    {
      csiCombinazioneCaricoSTR obj = (csiCombinazioneCaricoSTR)component.getObject(139, "Nome", Nome);
      if (Object.Equals(obj, null))
      {
        obj = new csiCombinazioneCaricoSTR(component);
        // Same order as the other creators: data row, defaults, values, then addNewObject.
        obj.createDataRow();
        obj.setDefault();
        obj.Nome = Nome;
        obj.Descrizione = Descrizione;
        obj.sigmac = sigmac;
        obj.tauc = tauc ;
        obj.sigmaf = sigmaf;        
        obj.G1_fav = G1_fav;
        obj.G1_sfav = G1_sfav;
        obj.G2_fav = G2_fav;
        obj.G2_sfav = G2_sfav;
        obj.Q_fav = Q_fav;
        obj.Q_sfav = Q_sfav;
        obj.E_fav = E_fav;
        obj.E_sfav = E_sfav;
        // Registers the new combination only after all its values are set.
        component.addNewObject(obj);
      }
    }
      
    [Description("Coefficiente parziale G1 favorevole"),Category("B) Azioni")]
    public double G1_fav
    { get { return getVarD("G1_fav"); } set { setVar("G1_fav", value); } }

    [Description("Coefficiente parziale G1 sfavorevole"), Category("B) Azioni")]
    public double G1_sfav
    { get { return getVarD("G1_sfav"); } set { setVar("G1_sfav", value); } }

    [Description("Coefficiente parziale G2 favorevole"), Category("B) Azioni")]
    public double G2_fav
    { get { return getVarD("G2_fav"); } set { setVar("G2_fav", value); } }

    [Description("Coefficiente parziale G2 sfavorevole"), Category("B) Azioni")]
    public double G2_sfav
    { get { return getVarD("G2_sfav"); } set { setVar("G2_sfav", value); } }

    [Description("Coefficiente parziale Q favorevole"), Category("B) Azioni")]
    public double Q_fav
    { get { return getVarD("Q_fav"); } set { setVar("Q_fav", value); } }

    [Description("Coefficiente parziale Q sfavorevole"), Category("B) Azioni")]
    public double Q_sfav
    { get { return getVarD("Q_sfav"); } set { setVar("Q_sfav", value); } }

    [Description("Coefficiente parziale E favorevole"), Category("B) Azioni")]
    public double E_fav
    { get { return getVarD("E_fav"); } set { setVar("E_fav", value); } }

    [Description("Coefficiente parziale E sfavorevole"), Category("B) Azioni")]
    public double E_sfav
    { get { return getVarD("E_sfav"); } set { setVar("E_sfav", value); } }

    [Description("Fattore di resistenza limite sigmac"), Category("M) Materiali")]
    public double sigmac
    { get { return getVarD("sigmac"); } set { setVar("sigmac", value); } }

    [Description("Fattore di resistenza limite tauc"), Category("M) Materiali")]
    public double tauc
    { get { return getVarD("tauc"); } set { setVar("tauc", value); } }

    [Description("Fattore di resistenza limite sigmaf"), Category("M) Materiali")]
    public double sigmaf
    { get { return getVarD("sigmaf"); } set { setVar("sigmaf", value); } }

  }

  /// <summary>
  /// Base load combination of type 118, keyed by Nome, with a Descrizione.
  /// </summary>
  public class csiCombinazioneCarico : csiObject
  {
    public csiCombinazioneCarico(csiComponent component) : base(component,0)
    { }

    public csiCombinazioneCarico(csiComponent component, int index): base(component, index)
    { init(); }

    public override void init()
    {
      base.init();
    }

    public override void setDefault()
    {
      base.setDefault();
    }

    public override string objectName()
    {
      return "CombinazioneCarico";
    }

    public override string objectListName()
    {
      return "CombinazioniCarico";
    }

    //PUBLIC OVERRIDES
    public override int csiType ()
    {
      return 118;
    }

    //chiamata dal ListFieldEditor        
    public override int getIcon(int mode)
    {
      return 1037; 
    }

    public static void checkCombinazioniStructStandard(csiComponent component)
    {
      // Clears all type-117 conditions first, so each call recreates them with exactly these
      // coefficients. Type-139 combinations are not cleared, so checkExists keeps any that already
      // exist by name. The last argument of each condition is qk in kN/mq.
      component.clearData(117);//eliminazione delle condizioni di carico
      //creazione condizioni di carico strutturali standard (NTC2018 Tab2.5.I)
      csiCondizioneCarico.checkExists(component, "RESID", "Ambienti residenziali", 0.7, 0.5, 0.3,2);
      csiCondizioneCarico.checkExists(component, "UFF", "Uffici", 0.7, 0.5, 0.3, 2);
      csiCondizioneCarico.checkExists(component, "AFFOLL", "Ambienti affollati", 0.7, 0.7, 0.6, 4);
      csiCondizioneCarico.checkExists(component, "COMM", "Ambienti ad uso commerciale", 0.7, 0.7, 0.6, 5);
      csiCondizioneCarico.checkExists(component, "BIBL", "Biblioteche", 1.0, 0.9, 0.8, 6);
      csiCondizioneCarico.checkExists(component, "PARK", "Parcheggi(auto peso <=30kN)", 0.7, 0.7, 0.6, 2.5);
      csiCondizioneCarico.checkExists(component, "PARK2", "Parcheggi(auto peso >30kN)", 0.7, 0.5, 0.3, 0);
      csiCondizioneCarico.checkExists(component, "COP", "Coperture", 0, 0, 0, 0);
      //creazione combinazioni di carico strutturali standard(NTC2018 Tab2.6.I,Tab2.6.II,Tab2.6.III)
      csiCombinazioneCaricoSTR.checkExists(component, "QPERM", "Quasi permanente", 0.45, 1.6, 0.50, 0.9, 1.0, 0.9, 1.0, 0.0, 1.0, 0.0, 0.0); ;
      csiCombinazioneCaricoSTR.checkExists(component, "FREQ", "Frequente", 0.52, 1.6, 0.60, 0.9, 1.0, 0.9, 1.0, 0.0, 1.0, 0.0, 0.0);
      csiCombinazioneCaricoSTR.checkExists(component, "RARA", "Rara", 0.60, 1.6, 0.70, 0.9, 1.0, 0.9, 1.0, 0.0, 1.0, 0.0, 0.0);
      // Arguments map as sigmac 0.85, tauc 1.6, sigmaf 1.0, then G1 0.9/1.3, G2 0.9/1.5, Q 0.0/1.5
      // and E 0.0/0.0, each as favourable/unfavourable.
      csiCombinazioneCaricoSTR.checkExists(component, "ULTIMA", "Ultima", 0.85, 1.6, 1.0, 0.9, 1.3, 0.9, 1.5, 0.0, 1.5, 0.0, 0.0);
      // In the seismic ultimate combination every action coefficient is 1.0.
      csiCombinazioneCaricoSTR.checkExists(component, "ULTIMAS", "Ultima sismica", 0.85, 1.6, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0);
    }

    public static void checkCombinazioniGeoStandard(csiComponent component, bool bEraseAll)
    {
      // When bEraseAll is false the method does nothing.
      if (bEraseAll) component.clearData(140); //eliminazione delle condizioni di carico
    }

    //ATTRIBUTI
    [Description("Nome"), Category("A) Generale"), Position(1,1,1)]
    public string Nome
    { get { return getVarS("Nome");}
     // Nome is the lookup key for checkExists. A value that checkPrimaryKey rejects is not stored;
     // showPrimaryKey is called and the old name stays.
     set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value);else showPrimaryKey("Nome");} }
    
    [Description("Descrizione"),Category("A) Generale"),Position(2,2,2)]
    public string Descrizione
    { get { return getVarS("Descrizione");}set{setVar("Descrizione",value);} }

  }
}
