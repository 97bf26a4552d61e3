/*csi
{
   "_selbeZa.47_" : "$1.7",
   "_notification_" : "",
   "name" : "csiCondizioneCarico",
   "category" : "",
   "type" : 117,
   "inherits" : "csiObject",
   "entity" : "none",
   "ext" : ".cs",
   "help" : ""
}

csi                                                                                                                   */

using System;
using System.ComponentModel;
using System.Windows.Forms;
using selneNor.core;

namespace selneNor
{
  /// <summary>
  /// A load condition of type 117: a name, three combination coefficients psi0/psi1/psi2 and a
  /// distributed vertical load qk.
  /// </summary>
  public class csiCondizioneCarico : csiObject
  {
    /// <summary>
    /// Category labels that group the psi and qk properties in the property grid.
    /// </summary>
    const string catCmb = "C) Coefficienti di combinazione NTC18.Tab2.5.I";
    const string catCarichi = "E) Carichi di esercizio NTC18.Tab3.1.II";

    public csiCondizioneCarico(csiComponent component) : base(component,0)
    { }

    public csiCondizioneCarico(csiComponent component, int index): base(component, index)
    { init(); }

    public override void init()
    {
      base.init();
    }

    public override void setDefault()
    {
      base.setDefault();
      // Defaults of 0.7, 0.5 and 0.3; checkExists overwrites them straight after setDefault.
      psi0 = 0.7;
      psi1 = 0.5;
      psi2 = 0.3;
    }

    public override string objectName()
    {
      return "CondizioneCarico";
    }

    public override string objectListName()
    {
      return "CondizioniCarico";
    }

    //PUBLIC OVERRIDES
    public override int csiType ()
    {
      return 117;
    }

    //chiamata dal ListFieldEditor        
    public override int getIcon(int mode)
    {
      return 1037; 
    }

    /// <summary>
    /// Creates the condition only when no type-117 object has this Nome; an existing one is not
    /// updated.
    /// </summary>
    public static void checkExists(csiComponent component, string Nome, string Descrizione, double psi0, double psi1, double psi2,double qk)
    {
      csiCondizioneCarico obj = (csiCondizioneCarico)component.getObject(117, "Nome",Nome);
      if (Object.Equals(obj, null))
      {
        obj = new csiCondizioneCarico(component);
        obj.createDataRow();
        obj.setDefault();
        obj.Nome = Nome;
        obj.Descrizione = Descrizione;
        obj.psi0 = psi0;
        obj.psi1 = psi1;
        obj.psi2 = psi2;
        obj.qk = qk;
        component.addNewObject(obj);
      }
    }

    /// <summary>
    /// Returns 0 when no condition has this name, so a missing condition and a zero load give the
    /// same result.
    /// </summary>
    public static double getQk(csiComponent component, string Nome)
    {
      double qk = 0;
      csiCondizioneCarico obj=(csiCondizioneCarico)component.getObject(117,"Nome",Nome);
      if (obj != null) qk = obj.qk;
      return qk;
    }

    //ATTRIBUTI
    [Description("Nome"), Category("A) Generale"), Position(1,1,1)]
    public string Nome
    { get { return getVarS("Nome");}
     // A rejected key is not stored, and the previous Nome remains.
     set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value);else showPrimaryKey("Nome");} }
    
    [Description("Descrizione"),Category("A) Generale"),Position(2,2,2)]
    public string Descrizione
    { get { return getVarS("Descrizione");}set{setVar("Descrizione",value);} }

    [Description("Coefficiente di combinazione psi0\r\nrara"), Category(catCmb)]
    public double psi0
    { get { return getVarD("psi0"); }set{setVar("psi0",value);} }

    [Description("Coefficiente di combinazione psi1\r\nfrequente"), Category(catCmb)]
    public double psi1
    { get { return getVarD("psi1"); } set { setVar("psi1", value); } }

    [Description("Coefficiente di combinazione psi2\r\nq.permanente, sismica"), Category(catCmb)]
    public double psi2
    { get { return getVarD("psi2"); } set { setVar("psi2", value); } }

    /// <summary>
    /// Declares kN/mq as the unit of measure for qk.
    /// </summary>
    [SdM(uSdM.kN_mq,uSdM.kN_mq)]
    [Description("Carico distribuito verticale qk"), Category(catCarichi)]
    public double qk
    {get { return getVarD("qk"); } set { setVar("qk", value); } }
  }
}
