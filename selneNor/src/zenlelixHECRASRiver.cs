/*
 * Represents one river record whose value lives in a component data row, with Name serving as its
 * key property. New rivers are created through add, and getCheck validates a river before
 * insertion.
 */
using System.ComponentModel;
using System;
using System.Drawing.Design;

#pragma warning disable 1591

namespace selneNor
{
  /// <summary>
  /// zenlelixHECRASRiver
  /// </summary>
  public class zenlelixHECRASRiver: zenlelixObject
  {
    /// <summary>
    /// zenlelixHECRASRiver
    /// </summary>
    public zenlelixHECRASRiver(zenlelixComponent component) : base(component, 0) { }

    /// <summary>
    /// zenlelixHECRASRiver
    /// </summary>
    public zenlelixHECRASRiver(zenlelixComponent component, int index) : base(component, index) { }

    public override string objectName() { return "HECRASRiver";}
    public override string objectListName() { return "zenlelixHECRASRivers";}
    public override int zenlelixType() { return 1204; }
    public override string getPropKeyName() { return "Name"; }
    public override int getIcon(int mode) { return 1037; }

    public override void copyFrom(zenlelixObject zenlelixObj)
    {
      // The cast throws if a different zenlelixObject subtype is passed, and only Name is copied.
      zenlelixHECRASRiver obj = (zenlelixHECRASRiver)zenlelixObj;
      this.Name = obj.Name;
    }

    public override zenlelixCheck getCheck(checkMode mode)
    {
      // The duplicate count runs only in insert mode, so other modes reject only an empty name.
      if ((mode == checkMode.insert) && (component.getDataCount(zenlelixType(), "Name", Name) > 0))
        return zenlelixCheck.getFalse("Name already exists");
      else if (Name.Equals(""))
        return zenlelixCheck.getFalse("Name non valid");
      else
        return zenlelixCheck.getTrue();
    }

    override public string ToString() { return Name; }


    public static zenlelixHECRASRiver add(zenlelixComponent component, string Name)
    {
      zenlelixHECRASRiver obj = new zenlelixHECRASRiver(component);
      // The row is created before defaults and Name are written, and Name is set after setDefault
      // so the given name is kept.
      obj.createDataRow();
      obj.setDefault();
      obj.Name = Name;
      component.addNewObject(obj);
      return obj;
    }

    /// <summary>
    /// Name
    /// </summary>
    [Description("Name")]
    public String Name
    {
      // This reads and writes the same "Name" column that getPropKeyName reports.
      get { return getVarS("Name"); }
      set { setVar("Name", value);}
    }

  }

}
