/*
 * A BIM manager variant with its own name and type 296. Through the virtual csiType(), the
 * inherited IFC commands carry 296 as their ot_type. It adds no commands: it returns the base
 * dictionary, or an empty one if that is null, and it forwards every action to the base dispatch.
 * getHideProperties returns an empty array, so no property is hidden.
 */
using System;
using System.Collections.Generic;
namespace selbeZa
{
  //***********************************************************************************************
  //BIMManagerReteAcquedotto
  //***********************************************************************************************
  public class csiBIMManagerReteAcquedotto : csiBIMManager
  {
    public csiBIMManagerReteAcquedotto(csiComponent component) : base(component, 0) { }
    /// <summary>
    /// csiBIMManager's indexed constructor already calls init(), and this override runs there
    /// first, so this overload runs init twice. The one-argument overload runs it once.
    /// </summary>
    public csiBIMManagerReteAcquedotto(csiComponent component, int index)
        : base(component, index) { init(); }

    public override void init()
    {
      base.init();
    }
    public override string objectName() { return "BIMManagerReteAcquedotto"; }
    public override int csiType() { return 296; }

    private class objStringConverter : System.ComponentModel.StringConverter
    {
      public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
      {
        return null;
      }
    }

    public override string[] getHideProperties()
    {
      List<string> hideprop = new List<string>();
      return hideprop.ToArray();
    }

    //----------------------------------------------------------------------
    // COMANDI INTERFACCIA
    //----------------------------------------------------------------------
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> ac = base.getCommands();
      if (ac == null) ac = new Dictionary<string, csiActionCommand>();
      return ac;
    }

    public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
    {
      // The looked-up key is not used, and every action reaches base.ExecuteAction unchanged.
      string key = component.getCommandKey(getCommands(), action);

      return base.ExecuteAction(sender, action, param1, param2, param3);
    }
  }
}
