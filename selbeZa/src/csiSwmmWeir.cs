/*
 * Defines the weir link type on top of the shared link base class. It reports fixed names, a type
 * code and an icon. A static factory builds a new weir in this order: create the data row, apply
 * defaults, set the name, endpoints and path, then register the weir with the component. Copying
 * and command handling go to the base class.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiSwmmWeir : csiSwmmLink, ICsiPolyline, ICsiObject
    {
        // class start

        public csiSwmmWeir(csiComponent component ) : base(component) {}
        public csiSwmmWeir(csiComponent component, int index) : base(component, index) {}

        // -----------------------------------------------------------------
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        // -----------------------------------------------------------------
        public override string objectName()
        {
            return "SwmmWeir";
        }

        public override string objectListName()
        {
            return "SwmmWeir";
        }

        public override int csiType()
        {
            return 1012;
        }

        public override int getIcon(int mode)
        {
            return 1246;
        }

        // ---------------------------------------------------------------------------
        public static csiSwmmWeir add(csiComponent component, string Name, string Inlet, string Outlet, List<point3D> vertices)
        {
            csiSwmmWeir tmpWeir = new csiSwmmWeir(component);
            tmpWeir.createDataRow();
            tmpWeir.setDefault();

            // Defaults are applied first, so the name, inlet and outlet given here overwrite
            // whatever defaults set.
            tmpWeir.Name = Name;
            tmpWeir.Inlet = Inlet;
            tmpWeir.Outlet = Outlet;
            // A null vertices list makes ToArray throw here, before the weir is added to the
            // component.
            tmpWeir.saveCoords(0, inpLine(vertices));

            // The weir is registered only after all its fields are set, so this method never hands
            // the component a partly filled object.
            component.addNewObject(tmpWeir);

            return tmpWeir;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // For example, Name "W1" gives "Weir.W1", and a null Name gives "Weir.".
            string tooltip = "Weir." + this.Name;
            return tooltip;
        } 

        // ---------------------------------------------------------------------------
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws if the source is not a weir, and by then the base fields have
            // already been copied.
            csiSwmmWeir srcWeir = (csiSwmmWeir)csiObj;
        }

        // ------------------------------------------------------------------------------
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // get command text
            string cmdText = component.getCommandKey(getCommands(), action);

            // base class command executor
            return base.ExecuteAction(sender, action, param1, param2, param3);
        } // end of ExecuteAction

    } // end of class

} // end of namespace
