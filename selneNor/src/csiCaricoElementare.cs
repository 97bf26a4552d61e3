/*csi
{
   "_selbeZa.47_" : "$1.8",
   "_notification_" : "",
   "name" : "csiCaricoElementare",
   "category" : "",
   "type" : 199,
   "inherits" : "csiObject",
   "entity" : "none",
   "ext" : ".cs",
   "help" : ""
}

csi                                                                                                                   */

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using selneNor.core;
using System.Drawing.Design;

namespace selneNor
{
  /// <summary>
  /// Holds one elementary load of object type 199: its Descrizione, Valore and Disabilitato flag
  /// are read and written through getVar/setVar, and Link names the group that the static calc
  /// totals.
  /// </summary>
  public class csiCaricoElementare: csiObject
  {
    /// <summary>
    /// Default Link for new loads, set in setDefault. ExecuteAction also splits it on '|' and acts
    /// only when it gives exactly two parts, so the default "G2" never creates an analysis.
    /// </summary>
    public static string LinkDefault = "G2";

    /// <summary>
    /// Unlike the indexed constructor, this one does not call init().
    /// </summary>
    public csiCaricoElementare(csiComponent component) : base(component,0)
    { }

    public csiCaricoElementare(csiComponent component, int index): base(component, index)
    { init(); }

    public override void init()
    {
      base.init();
    }

    public override void setDefault()
    {
      base.setDefault();
      // Runs after base.setDefault so that every new load starts in the LinkDefault group.
      Link = LinkDefault;
    }

    public override string objectName()
    {
      return "CaricoElementare";
    }

    public override string objectListName()
    {
      return "CarichiElementari";
    }


    //PUBLIC OVERRIDES
    public override int csiType ()
    {
      return 199;
    }

    //chiamata dal ListFieldEditor        
    public override int getIcon(int mode)
    {
      return 147; 
    }

    public override csiCheck getCheck(checkMode mode)
    {
      return csiCheck.getTrue();
    }

    public override void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);
      // The cast throws InvalidCastException when csiObj is not a csiCaricoElementare; Link is not
      // copied here.
      csiCaricoElementare obj = (csiCaricoElementare)csiObj;
      Descrizione = obj.Descrizione;
      Disabilitato = obj.Disabilitato;
      Valore = obj.Valore;
    }

    #region STATICI

    public static csiCaricoElementare add(csiComponent component,string descrizione, double valore,string link)
    {
      csiCaricoElementare carico = new csiCaricoElementare(component, 0);
      // The data row is created before setDefault and the setters, which all write through setVar;
      // only then is the load registered with addNewObject.
      carico.createDataRow();
      carico.setDefault();
      carico.Link = link;
      carico.Descrizione = descrizione;
      carico.Valore = valore;
      component.addNewObject(carico);
      return carico;
    }
    #endregion

    #region COMMANDS
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> list = base.getCommands();
      if (Object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();
      csiActionCommand ac = null;

      ac = new csiActionCommand(component, this); //cmd 1
      // The command number is list.Count + 1, so it follows the base commands. The title is also
      // the dictionary key that ExecuteAction matches, and Add throws if the base list already has
      // that title.
      ac.bSend2obj = true; ac.cmd = list.Count + 1; ac.bDataListView = true;
      ac.icon = 203; ac.ot_type=csiType();
      ac.objID = this.ID;
      ac.title = "Crea analisi dei carichi";
      list.Add(ac.title, ac);



      return list;
    }

    public override bool ExecuteAction(object sender, int action, int param1,int param2, string param3)
    {
      // The command list is rebuilt on every call, and getCommandKey maps the action number back
      // to its title key.
      string code = component.getCommandKey(getCommands(), action);
      if (code.Equals("Crea analisi dei carichi"))
      {
        // Returns true whenever this command matched, even when no analysis was created.
        if (!LinkDefault.Equals(""))
        {
          string[] ss = LinkDefault.Split('|');
          if ((ss!=null)&&(ss.Length==2))
          {
            // ss[0] identifies the floor field object and ss[1] goes to createAnalisiCarichi; the
            // cast throws if the resolved object is of another type.
            csiCampoSolaio o = (csiCampoSolaio)csiObjectLink.getCsiObject(component, ss[0]);
            if (o!=null) o.createAnalisiCarichi(ss[1]);
          }
        }
        return true;
      }
      else return base.ExecuteAction(sender, action, param1, param2, param3);
    }
    #endregion

    #region METODI
    /// <summary>
    /// Sums Valore over type-199 objects that are not disabled and whose Link equals the given
    /// Link; an empty Link matches all of them. Example: loads 2 (G2), 1.5 (G2, disabled) and 3
    /// (G1) give calc("G2") = 2 and calc("") = 5. A null Link throws NullReferenceException.
    /// </summary>
    public static double calc(csiComponent component,string Link)
    {
      double csum = 0;
      csiObject[] objs = component.getObjects(199);
      if (objs != null)
      {
        foreach (csiObject o in objs )
          if ((!o.getVarB("Disabilitato"))&&(Link.Equals("")||Link.Equals(o.Link))) csum += o.getVarD("Valore");
      }
      return csum;
    }
    #endregion

    //METODI LEGATI ALL'EVENTO SULLA PROPRIETA'
    public override double calc(object sender, string varname, double value)
    {
      // Only Valore opens the prompts. An empty answer to either prompt returns the current value
      // unchanged.
      if (varname.Equals("Valore"))
      {
        string sspessore = "10";
        string spesoMC = "0";
        sspessore = csiActionCommand.getInputNumber(component, this, "Spessore del carico [cm]", "", sspessore, 300);
        if (sspessore.Equals("")) return value;
        spesoMC = csiActionCommand.getInputNumber(component, this, "Peso del carico [kN/mc]", "", spesoMC, 300);
        if (spesoMC.Equals("")) return value;

        double spesoMQ = ExtConvert.ToDouble(spesoMC);
        double spessore = ExtConvert.ToDouble(sspessore);
        // The thickness is in cm, so it is divided by 100 before multiplying by the weight per
        // cubic metre: 12 cm and 20 kN/mc give 0.12 * 20 = 2.4 kN/mq.
        return spessore/100*spesoMQ; 
      }
      else return value;
    }

    #region ATTRIBUTI
    [Category("A) Generale")]
    [Description("Descrizione")]
    public string Descrizione
    {get { return getVarS("Descrizione"); }set{setVar("Descrizione",value);} }

    [Category ("A) Generale")]
    [Description ("Valore [kN;kN/mq;kNm]")]
    [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public double Valore
    {get {return getVarD("Valore");}set{setVar("Valore",value);} }

    [Category("A) Generale")]
    [Description("Disabilitato")]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool Disabilitato
    {get { return getVarB("Disabilitato");}set{setVar("Disabilitato",value);} }
    #endregion ATTRIBUTI
  }
}
