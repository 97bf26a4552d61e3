/*
 * Models a gas valve as a flow controller holding a local-loss coefficient and a volumetric valve
 * coefficient. Both are kept in the named variable store, and nothing here computes them.
 */
using System.Resources;
using System.Drawing.Design;
using System.Windows.Forms;
using selbeZa.Properties;
using DocumentFormat.OpenXml.Wordprocessing;

namespace selbeZa
{
    public class csiValvolaGAS : csiFlowController
    {

        public csiValvolaGAS(csiComponent component) : base(component) { }
        /// <summary>
        /// This constructor always runs this class's init, while the base receives false as its
        /// third argument.
        /// </summary>
        public csiValvolaGAS(csiComponent component, int index) : base(component, index, false) { init(); }
        public csiValvolaGAS(csiComponent component, int index, bool bInit) : base(component, index, bInit)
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

            // Each new valve gets the component's next free name for its type.
            Nome = component.getNextName(csiType(), "");
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "ValvolaGas";
        }

        public override string objectListName()
        {
            return "ValvolaGas";
        }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return edsCsiType.ValvolaGas;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)edsCmdListMnu.cmd_Aggiungi)
            {
                // For the add command in mode 0, only the name and type columns are shown.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia";
            }

            return ac;
        }

        [System.ComponentModel.DisplayName("Coeff. perdita localizzata")]
        [System.ComponentModel.Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula H=csiLoc*V^2/2g")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double csiLoc
        {
            // Nothing in this class reads the value; it is only stored and shown in the grid.
            get { return getVarD("csiLoc"); }
            set { setVar("csiLoc", value); }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Coefficiente volumetrico valvole")]
        [System.ComponentModel.Description("Coefficiente volumetrico valvole sulla diramazione")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Kv
        {
            // Stored under "Kv" in mc/h and, like csiLoc, never computed here.
            get { return getVarD("Kv"); }
            set { setVar("Kv", value); }
        }


    }
}
