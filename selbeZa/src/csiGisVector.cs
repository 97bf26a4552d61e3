/*
 * Describes one GIS vector layer as an editable object whose fields are read and written by name
 * through the base class's getVar/setVar storage. The property grid shows these fields, and
 * objStringConverter limits the string fields to the static lists. getCommands adds an "Aggiorna"
 * entry. ExecuteAction finds that entry again by its title, so the title string and the command
 * list must stay in step.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa {
  public class csiGisVector :csiObject {
    /// <summary>
    /// Order matters in these lists: each getter passes element 0 to getCheckString as its default.
    /// </summary>
    public static string[] _ListofTipo = { "Point", "Linestring", "Polygon" };
    public static string[] _ListofAssociazione = { "(non assegnato)", "PozzettoAcquedotto", "Condotta" };
    public static string[] _ListofTipoAssociazione = { "input", "output", "input/output" };
    public csiGisVector(csiComponent component) : base(component) {
    }
    public csiGisVector(csiComponent component,int index) : base(component,index) {
    }
    public override void setDefault() {
      base.setDefault();
      // The name is drawn from the component using this class's type code, so each new layer gets
      // its own default name.
      Nome = component.getNextName(csiType(), "");
    }
    public override string objectName() {
      return "GisVector";
    }
    public override string objectListName() {
      return "GisVectors";
    }

    /// <summary>
    /// The same code is used for default naming and as the command's ot_type.
    /// </summary>
    public override int csiType() {
      return 926;
    }
    public override void copyFrom(csiObject csiObj) {
      base.copyFrom(csiObj);
      csiGisVector rObj = (csiGisVector)csiObj;
      // A copy is named after its own ID instead of keeping the source's name, which the Nome
      // setter treats as a primary key.
      Nome = ID.ToString();
    }
    public override csiCheck getCheck(csiObject.checkMode mode) {
      // Every layer passes the check in every mode.
      return csiCheck.getTrue();
    }
    public override Dictionary<string, csiActionCommand> getCommands() {
      Dictionary<string, csiActionCommand> cmds = base.getCommands();
      // The base may return no dictionary, so an empty one is made before the command is added.
      if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
      csiActionCommand cmd = new csiActionCommand(this.component, this);
      // Numbers follow the commands already present; for example, two base commands make this one
      // 3.
      cmd.cmd = cmds.Count + 1;
      cmd.bSend2obj = true;
      cmd.ot_type = this.csiType();
      cmd.icon = 1087;
      cmd.title = "Aggiorna";
      cmd.bDataEditView = true;
      cmd.bDataListView = true;
      // Commands are keyed by title, so Dictionary.Add throws if the base already has an
      // "Aggiorna" entry.
      cmds.Add(cmd.title, cmd);
      return cmds;
    }

    public void update() {
      return ;
    }


    [Category("A) Generale")]
    [DescriptionAttribute("Nome")]
    public string Nome {
      get { return getVarS("Nome"); }
      // A rejected name is never stored; the key message is shown and the old value stays.
      set { if(checkPrimaryKey("Nome", value)) setVar("Nome",value); else showPrimaryKey("Nome"); }
    }
    [Category("A) Generale")]
    [DescriptionAttribute("Descrizione")]
    public string Descrizione {
      get { return getVarS("Descrizione"); }
      set { setVar("Descrizione", value); }
    }
    [Category("A) Generale")]
    [DescriptionAttribute("Tipo")]
    [TypeConverter(typeof(objStringConverter))]
    public string Tipo {
      get { return getCheckString("Tipo",_ListofTipo[0]); }
      set { setVar("Tipo",value); }
    }
    [Category("A) Generale")]
    [DescriptionAttribute("Origine")]
    [Editor(typeof(edsReferenceFileNameEditor),typeof(UITypeEditor))]
    public string Origine {
      get { return getVarS("Origine"); }
      set { setVar("Origine", value); }
    }
    [Category("A) Generale")]
    [DescriptionAttribute("Associazione con il modello")]
    [TypeConverter(typeof(objStringConverter))]
    public string Associazione {
      get { return getCheckString("Associazione", _ListofAssociazione[0]); }
      set { setVar("Associazione", value); }
    }
    [Category("A) Generale")]
    [DescriptionAttribute("Tipo di associazione")]
    [DisplayName("Tipo associazione")]
    [TypeConverter(typeof(objStringConverter))]
    public string TipoAssociazione {
      get { return getCheckString("TipoAssociazione", _ListofTipoAssociazione[0]); }
      set { setVar("TipoAssociazione", value); }
    }
   [Category("A) Generale")]
    [DescriptionAttribute("Disabilitato")]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool Disabilitato {
      get { return getVarB("Disabilitato"); }
      set { setVar("Disabilitato", value); }
    }

   public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3) {
      // The action number is turned back into a command title, so this test must use the same
      // string as getCommands.
      string s = component.getCommandKey(getCommands(), action);
      if(s.Equals("Aggiorna")) {
        update();
        return true;
      }
      // Any action other than "Aggiorna" goes to the base class.
      return base.ExecuteAction(sender,action,param1,param2,param3);
    }




    public override void draw(csiDrawMode mode) {
    }


    private class objStringConverter : StringConverter {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
        return true; }
      /// <summary>
      /// Exclusive values make the grid show a fixed drop-down, so free text can't be typed.
      /// </summary>
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
        return true;
      }
      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
        // The lists are chosen by property name, so renaming a property means changing these
        // strings too; any other property gets null.
        if(context.PropertyDescriptor.Name.Equals("Tipo"))
          return new TypeConverter.StandardValuesCollection(_ListofTipo);
        else if(context.PropertyDescriptor.Name.Equals("Associazione"))
          return new TypeConverter.StandardValuesCollection(_ListofAssociazione);
        else if(context.PropertyDescriptor.Name.Equals("TipoAssociazione"))
          return new TypeConverter.StandardValuesCollection(_ListofTipoAssociazione);
        else return null;
      }
    }


  }
}
