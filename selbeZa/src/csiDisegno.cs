/*
 * Item owned by a component that supplies its singular and plural names and a fixed type code,
 * defers init and defaults to the base class, and draws nothing.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;

namespace selbeZa
{
  public class csiDisegno : csiObject
  {
    public csiDisegno(csiComponent component) : base(component) { }
    public csiDisegno(csiComponent component, int index) : base(component, index) { }

    /// <summary>
    /// init runs here only when bInit is true; the other two constructors do not call it
    /// themselves.
    /// </summary>
    public csiDisegno(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit) init();
    }

    public override void init()
    {
      base.init();
    }

    public override void setDefault()
    {
      base.setDefault();
    }


    public override string objectName() { return "Disegno"; }
    public override string objectListName() { return "Disegni"; }
    public override int csiType() { return 159; }

    /// <summary>
    /// Produces no output in any mode.
    /// </summary>
    public override void draw(csiDrawMode mode)
    {
    }
  }
}
