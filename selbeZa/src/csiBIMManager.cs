/*
 * Defines three single-instance objects: a BIM manager, a LandXML exporter and a LandXML importer.
 * Each builds a dictionary of action commands keyed by title. ExecuteAction turns the incoming
 * action number back into a title through component.getCommandKey, treats action 99 as a data-edit
 * change, and otherwise dispatches on substrings of that title before deferring to the base class.
 * The BIM manager starts the IFC service with a mode string. The importer reads a file summary
 * whenever Filename changes and refills static lists that every import instance shares for its
 * dropdowns.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using selbeZa;

namespace selbeZa
{
  // BIMManager
  public class csiBIMManager : csiObject
  {
    [DisplayName("Ambiente BIM")]
    [Description("Attiva/Disattiva le funzioni BIM in tutti gli elementi"), Category("A) Generale")]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool AmbienteBIM {
      get { return getVarB("AmbienteBIM"); }
      set { setVar("AmbienteBIM", value); } }


    /// <summary>
    /// The one-argument constructor skips init(), while the indexed one runs it after the base
    /// constructor.
    /// </summary>
    public csiBIMManager(csiComponent component) : base(component, 0) { }
    public csiBIMManager(csiComponent component, int index) :
      base(component, index) { init(); }

    public override void setDefault()
    {
      base.setDefault();
    }

    public override void init() { base.init(); }

    public override string objectName() { return "BIMManager"; }
    /// <summary>
    /// Because csiType() is virtual, the first four commands copy whatever a subclass returns here
    /// into their ot_type.
    /// </summary>
    public override int csiType() { return csiNewType.ptImpExpIfc; }

    public override int getIcon(int mode)
    {
      // This returns 5*256+11 = 1291 for every mode, which is the same number the IFC commands use
      // as their icon.
      return 5*256+11;
    }

    public override bool isSingle() { return true; }

    /// <summary>
    /// Each IFC command takes cmd = cmds.Count + 1 before its Add, so the four are numbered 1 to 4.
    /// Titles are dictionary keys, so a repeated title would make Add throw ArgumentException.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
     {
       Dictionary<string, csiActionCommand> cmds =
         new Dictionary<string,csiActionCommand>();
       csiActionCommand cmd = new csiActionCommand(component, this);
       cmd.cmd = cmds.Count + 1;
       cmd.bSend2obj = true;
       cmd.ot_type = csiType();
       cmd.objID = ID;
       cmd.title = "Importa modello Ifc";
       cmd.icon = 1291;
       cmd.bDataEditView = true;
       cmds.Add(cmd.title, cmd);
       cmd = new csiActionCommand(component, this);
       cmd.cmd = cmds.Count + 1;
       cmd.bSend2obj = true;
       cmd.ot_type = csiType();
       cmd.objID = ID;
       cmd.title = "Crea tipologie da formato Ifc";
       cmd.icon = 1291;
       cmd.bDataEditView = true;
       cmds.Add(cmd.title, cmd);
       cmd = new csiActionCommand(component, this);
       cmd.cmd = cmds.Count + 1;
       cmd.bSend2obj = true;
       cmd.ot_type = csiType();
       cmd.objID = ID;
       cmd.title = "Esplora modello Ifc";
       cmd.icon = 1291;
       cmd.bDataEditView = true;
       cmds.Add(cmd.title, cmd);
       cmd = new csiActionCommand(component, this);
       cmd.cmd = cmds.Count + 1;
       cmd.bSend2obj = true;
       cmd.ot_type = csiType();
       cmd.objID = ID;
       cmd.title = "Esporta modello Ifc";
       cmd.icon = 1291;
       cmd.bDataEditView = true;
       cmds.Add(cmd.title, cmd);
       cmd = new csiActionCommand(component, this);
       // Both LandXML entries use cmd 6 and objID 1, and they differ only in ot_type, which points
       // at the import or export object type. bSend2obj keeps its default value.
       cmd.cmd = 6;
       cmd.ot_type = csiNewType.ptImpLandXML;
       cmd.objID = 1;
       cmd.title = "Importa modello LandXML";
       cmd.icon = 5 * 256 +12;
       cmd.bDataEditView = true;
       cmds.Add(cmd.title, cmd);
       cmd = new csiActionCommand(component, this);
       cmd.cmd = 6;
       cmd.ot_type = csiNewType.ptExpLandXML;
       cmd.objID = 1;
       cmd.title = "Esporta modello LandXML";
       cmd.icon = 5 * 256 + 12;
       cmd.bDataEditView = true;
       cmds.Add(cmd.title, cmd);
       return cmds;
     }
     public override bool ExecuteAction(object sender, int action, int param1,
                                     int param2, string param3)
     {
       string title = component.getCommandKey(getCommands(), action);

       if (action == 99)
       { // EditDataChange
         return true;
       } // EditDataChange

       // The tests run in this order: the "Esplora" prefix, then the "tipologie" substring, then
       // the exact "Importa modello Ifc" prefix. "Importa modello LandXML" fails that last prefix,
       // so it reaches base.ExecuteAction, as "Esporta modello Ifc" does.
       if (title.StartsWith("Esplora"))
       {
         csiActionCommand.LaunchIfcService(component,this, "explore");
         return true;
       } // Esplora

       if (title.Contains("tipologie"))
       {
         csiActionCommand.LaunchIfcService(component, this, "maketype");
         return true;
       } // tipologie

       if (title.StartsWith("Importa modello Ifc"))
       {
         csiActionCommand.LaunchIfcService(component, this, "import");
         return true;
       } // Importa

       return base.ExecuteAction(sender,action,param1,param2,param3);
     } //ExecuteAction
  } // BIMManager

  // ExportLandXML
  public class csiExportLandXML : csiObject
  {
    /// <summary>
    /// These constants exist so that the Category attributes below can share the same strings.
    /// </summary>
    public const string catGenerale = "A) Generale",
      catElementi = "E) Elementi da esportare";
    [Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Seleziona file")]
    [Description("File da esportare"), Category(catGenerale)]
    public string Filename { get { return getVarS("Filename"); } set { setVar("Filename", value); } }

    [DisplayName("Punti")]
    [Description("Include i punti topografici"), Category(catElementi)]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool punti { get { return getVarB("punti"); } set { setVar("punti", value); } }

    public csiExportLandXML(csiComponent component) : base(component, 0) { }
    public csiExportLandXML(csiComponent component, int index) :
      base(component, index) { init(); }

    public override void setDefault()
    {
      base.setDefault();
    }

    public override void init() { base.init(); }

    public override string objectName() { return "ExportLandXML"; }
    /// <summary>
    /// This matches the ot_type of the BIM manager's "Esporta modello LandXML" command.
    /// </summary>
    public override int csiType() { return csiNewType.ptExpLandXML; }

    public override int getIcon(int mode) { return 5 * 256 + 11; }

    public override bool isSingle() { return true; }

    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
      csiActionCommand cmd = new csiActionCommand(component, this);
      cmd.cmd = cmds.Count + 1;
      cmd.bSend2obj = true;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.title = "Esporta";
      cmd.icon = 5 * 256 + 12;
      cmd.bDataEditView = true;
      cmds.Add(cmd.title, cmd);
      return cmds;
    }

    public override bool ExecuteAction(object sender,
                                       int action, int param1,
                                       int param2, string param3)
    {
      string title = component.getCommandKey(getCommands(), action);

      if (action == 99)
        return true;

      // With an empty Filename the action does nothing but still returns true, so the base class
      // never sees it.
      if (title.Contains("Esporta"))
      {
        if (Filename != "")
        {
          // ExecuteProcess receives a caption, component.export2LandXML wrapped as a delegate, and
          // the file path that delegate works on.
          csiActionCommand.ExecuteProcess(component, this,
            "Esportazione modello in LandXML",
            new executeProcessDelegateS(component.export2LandXML),
            Filename);
        }
        return true;
      } // Esporta

      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

  } // ExportLandXML

  // ImportLandXML
  public class csiImportLandXML : csiObject
  {
    public const string catGenerale = "A) Generale",
      catRiepilogo="B) Riepilogo",
      catElementi = "E) Elementi da importare";
    [Editor(typeof(edsReferenceFileNameEditor),typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Seleziona file")]
    [Description("File da importare"), Category(catGenerale)]
    public string Filename { get { return getVarS("Filename"); } set { setVar("Filename", value); } }

    /// <summary>
    /// These counts have no setter here. Only onChangeFilename writes them, through setVar.
    /// </summary>
    [DisplayName("Numero di punti")]
    [Description("Numero di punti disponibili nel file"), Category(catRiepilogo)]
    public int numPunti { get { return getVarI("numPunti"); } }
    [DisplayName("Numero di superfici")]
    [Description("Numero di superfici disponibili nel file"), Category(catRiepilogo)]
    public int numSuperfici { get { return getVarI("numSuperfici"); } }
    [DisplayName("Numero di reti")]
    [Description("Numero di reti disponibili nel file"), Category(catRiepilogo)]
    public int numReti { get { return getVarI("numReti"); } }

    public static LandXML landInfo;

    /// <summary>
    /// These arrays are static, so every import object shares them, and the latest file read
    /// replaces them for all instances. Entry 0 is always "(non assegnato)".
    /// </summary>
    public static string[] _ListofSuperfici = new string[] {"(non assegnato)" };
    public static string[] _ListofReti = new string[] { "(non assegnato)" };
    /// <summary>
    /// Exclusive standard values restrict the grid to a dropdown list. The list is chosen by
    /// property name, and any other property gets null.
    /// </summary>
    private class objStringConverter : StringConverter
    {
      public override Boolean GetStandardValuesSupported(
      ITypeDescriptorContext context) { return true; }
      public override Boolean GetStandardValuesExclusive(
      ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(
      ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name == "Superfici")
          return new StandardValuesCollection(_ListofSuperfici);
        else if (context.PropertyDescriptor.Name == "Reti")
          return new StandardValuesCollection(_ListofReti);
        else return null;
      }
    }
    /// <summary>
    /// _ListofSuperfici[0] is the fallback passed to getCheckString. Index 0 exists in every array
    /// onChangeFilename builds, because it adds "(non assegnato)" first.
    /// </summary>
    [Description("Origine"), Category(catRiepilogo)]
    [TypeConverter(typeof(objStringConverter))]
    public string Superfici { get { return getCheckString("Superfici", _ListofSuperfici[0]); } set { setVar("Superfici", value); } }

    [Description("Reti"), Category(catRiepilogo)]
    [TypeConverter(typeof(objStringConverter))]
    public string Reti { get { return getCheckString("Reti", _ListofReti[0]); } set { setVar("Reti", value); } }

    [DisplayName("Punti")]
    [Description("Include i punti topografici"), Category(catElementi)]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool punti { get { return getVarB("punti"); } set { setVar("punti", value); } }

    public csiImportLandXML(csiComponent component) : base(component, 0) { }
    public csiImportLandXML(csiComponent component, int index) :
      base(component, index) { init(); }

    public override void setDefault()
    {
      base.setDefault();
    }

    public override void init() { base.init(); }

    public override string objectName() { return "ImportLandXML"; }
    public override int csiType() { return csiNewType.ptImpLandXML; }

    public override int getIcon(int mode) { return 5 * 256 + 11; }

    public override bool isSingle() { return true; }
    /// <summary>
    /// varname is ignored, so every file property gets the same dialog filter. The filter reads as
    /// a description, a pipe, then patterns separated by semicolons.
    /// </summary>
    public override string getOpenDialogFilter(string varname)
    {
      return "LandXML|*.xml;*.landxml";
    }
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
      csiActionCommand cmd = new csiActionCommand(component, this);
      cmd.cmd = cmds.Count + 1;
      cmd.bSend2obj = true;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.title = "Importa";
      cmd.icon = 5 * 256 + 12;
      cmd.bDataEditView = true;
      cmds.Add(cmd.title, cmd);
      return cmds;
    }

    public override bool ExecuteAction(object sender,
                                       int action, int param1,
                                       int param2, string param3)
    {
      string title = component.getCommandKey(getCommands(), action);

      // For action 99, param3 carries the name of the changed property and must be non-null. Only
      // "Filename" triggers a reload of the summary.
      if (action == 99)
      {
        if (param3.Equals("Filename"))
        {
          onChangeFilename();
        }
        return true;
      }

      if (title.Contains("Importa"))
      {
        if (Filename !="")
        {
          csiActionCommand.ExecuteProcess(component,this,
            "Importazione modello in LandXML",
            new executeProcessDelegateS(component.importFromLandXML),
            Filename);
        }
        return true;
      }

      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>
    /// Reads the file's summary into a new LandXML object, stores the point, surface and network
    /// counts, then rebuilds both dropdown lists. For example, surfaces "S1" and "S2" give
    /// numSuperfici = 2 and _ListofSuperfici = {"(non assegnato)", "S1", "S2"}.
    /// </summary>
    public virtual void onChangeFilename()
    {
      LandXML data = new LandXML();
      data.readInfo(Filename);
      setVar("numPunti", data.numPoints);
      setVar("numSuperfici", data.surfaces.Count);
      setVar("numReti", data.networks.Count);

      List<string> sList = new List<string>();
      sList.Add("(non assegnato)");
      if (data.getSurfaces() != null) sList.AddRange(data.getSurfaces());
      _ListofSuperfici = sList.ToArray();
      // ToArray copies the list into a new array, so clearing and reusing sList leaves
      // _ListofSuperfici intact.
      sList.Clear();
      sList.Add("(non assegnato)");
      if (data.getNetworks() != null) sList.AddRange(data.getNetworks());
      _ListofReti = sList.ToArray();
      }

  } // ImportLandXML
} // selbeZa
