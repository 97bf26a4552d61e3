/*
 * Models a gas delivery point as a distribution-flow element whose own datum is the delivery
 * pressure H in mbar, kept in the data row under the key "H". Its position is a single point:
 * getBasePoint returns point 0, and getAbsPoint shifts it by a locally built reference and by
 * getZ(0). The static add creates the data row, applies the defaults, and then sets the name and
 * coordinates before it registers the object with the component. When the object is created from
 * the graph, onBeforeGraphCreate sets the ConsegnaGas style and gives a pressure of 20 mbar if
 * none was set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Drawing.Design;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;

namespace selbeZa
{
    public class csiConsegnaGas : csiDistributionFlowElement
    {
        public csiTerritorio territorio = null;

        public csiConsegnaGas(csiComponent component) : base(component) { }
        public csiConsegnaGas(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Calls init whatever the value of bInit, so territorio is looked up at construction; the
        /// other two constructors leave it null until init runs.
        /// </summary>
        public csiConsegnaGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            
            Nome = component.getNextName(csiType(), "C");
        }

        public override void init()
        {
            base.init();
           // Takes the object at index 1 of the territory type from the component; the cast
           // expects that object to be a csiTerritorio.
           territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
        }


        /// <summary>
        /// The unit attribute declares H in mbar, the same unit the tooltip prints.
        /// </summary>
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [System.ComponentModel.Description("Pressione di consegna")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        public override string objectName()
        {
            return "ConsegnaGas";
        }

        public override string objectListName()
        {
            return "Consegna Gas";
        }

        public override int getIcon(int mode)
        {
            return 1264;
        }

        public override int csiType()
        {
            return 591;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string txt = "Consegna " + Nome;
            // The format 0.## keeps up to two decimals and drops trailing zeros, so 20 shows as
            // "H= 20 mbar" and 20.456 shows as "H= 20.46 mbar".
            txt += "\r\nH= " + H.ToString("0.##") + " mbar";
            return txt;
        }

        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            // Adds the rotation fields and both type fields to the names that the base list
            // already hides.
            l.AddRange(new string[] { "rotX", "rotY", "Tipologia","Tipo" });
            return l.ToArray();
        }

        public override string getNewObjectName()
        {
            return "Crea consegna";
        }

        public override point3D getAbsPoint()
        {
            // The result is the base point shifted by this reference's x, y and z, and raised
            // further by getZ(0).
            csiRifInfo rifElement = new csiRifInfo(0, 0, 0, 1, 0);
            point3D pt = getBasePoint();
            if (rifElement != null)
            {
                pt.x += rifElement.x;
                pt.y += rifElement.y;
                pt.z += rifElement.z + getZ(0);
            }
            return pt;
        }

        public override point3D getBasePoint()
        {
            return getPoint(0);
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)edsCmdListMnu.cmd_Aggiungi)
            {
                // Only the add command in mode 0 gets its column list replaced; every other
                // command is returned unchanged.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile";
            }

            return ac;
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "ConsegnaGas");
                // A pressure of zero counts as unset and becomes 20 mbar; the value is set on this
                // object, while the style goes to req.ac.csiObj.
                if (H == 0.0) H = 20;
            }
        }

        public static csiConsegnaGas add(csiComponent component, string Nome, double x, double y, double z)
        {
            csiConsegnaGas obj = new csiConsegnaGas(component, 0);
            // The row is created first and the defaults applied next, so the caller's name and
            // coordinates set afterwards override the defaults.
            obj.createDataRow();
            obj.setDefault();

            // An empty Nome keeps the name that setDefault generated.
            if (!Nome.Equals("")) obj.Nome = Nome;
            obj.setVar("X", x);
            obj.setVar("Y", y);
            obj.setVar("Z", z);

            // The object is registered only after all its fields are set.
            component.addNewObject(obj);

            return obj;
        }
    }
}
