/*
 * Rectangular open-channel check: width B, height H and roughness K are stored as object
 * variables, and createSez turns them into a sezRett section. Editing B or H stores the value and
 * then calls onChangeGeometria. Choosing a tipologia copies its 2D size and Kgs parameter, and
 * recalc rebuilds the section when D changes. The box-culvert and trapezoidal classes derive from
 * this one and replace createSez, so the shared recalc path builds their own sections.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing.Design;

#endregion

namespace selbeZa
{
    /// <summary>
    /// VerIdrUniformePeloLiberoRett class definition
    /// </summary>
    public class csiVerIdrUniformePeloLiberoRett : csiVerIdrUniformePeloLibero
    {
        #region constructors

        public csiVerIdrUniformePeloLiberoRett(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrUniformePeloLiberoRett(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVerIdrUniformePeloLiberoRett(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        #endregion constructors

        public override void setDefault()
        {
            base.setDefault();
        }

        #region public methods

        /// <summary>
        /// return the name of the object
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoRett";
        }

        /// <summary>
        /// return the type of the object
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return (int)csiTypes.VerIdrUniformePeloLiberoRett;
        }

        /// <summary>
        /// return the icon of the object
        /// </summary>
        /// <param name="mode">mode</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return csiIcons.geoRett;
        }

        /// <summary>
        /// check the action selected
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiActionCommand.Menu.List)
            {
                // DataResults adds the "Q,h" entry to the columns shown for Data and Results.
                if (ac.mode == (int)csiActionCommand.List.Data ||
                    ac.mode == (int)csiActionCommand.List.Results)
                    ac.columns = "Nome;Base;Altezza;K;Pendenza;Qmax";
                else if (ac.mode == (int)csiActionCommand.List.DataResults)
                    ac.columns = "Nome;Base;Altezza;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }

        /// <summary>
        /// crea oggettosezione
        /// </summary>
        public override void createSez()
        {
            // The fourth argument is fixed at 0 for this shape, and Nome labels the section.
            sez = new sezRett(Nome,  B, H,  0, DefNet.getTipoFormula(Formula), K);
        }

        /// <summary>
        /// pre change tipologia
        /// </summary>
        public override void onChangeTipologia()
        {
            // Acts only when the tipologia exists and has a 2D shape: Lunghezza becomes B and
            // Larghezza becomes H.
            csiTipologia tip = component.getTipologia(Tipologia, true);
            if (!object.Equals(tip, null))
                if (tip.Forma2D != null)
                {
                    setVar("B", tip.Forma2D.Lunghezza);
                    setVar("H", tip.Forma2D.Larghezza);
                    // Written with setVar, so the Kgs value skips the checkScabrezza test in the K
                    // setter, and no onChangeGeometria call follows these three writes.
                    setVar("K", tip.getParameter("Kgs"));
                }
        }

        /// <summary>
        /// post change scabrezza
        /// </summary>
        public override void onChangeScabrezza()
        {
            setVar("K", DefNet.getDefaultScabrezza(Formula));
        }

        /// <summary>
        /// recalculate variables
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
           // A change of D rebuilds the section, sets h to its total height, and then carries on
           // as a change of h. Because createSez is virtual, the derived shapes build their own
           // section here, and h takes their height.
           if (name.Equals("D"))
            {
                createSez();
                h = sez.getHTot();
                return base.recalc("h");
            }            
            return base.recalc(name); 
        }
        #endregion public funcion

        #region properties

        /// <summary>
        /// base
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Base")]
        [Description("Base")]
        [Category("B) Sezione")]
        public double B
        {
            get { return getVarD("B"); }
            // Stores first and then calls onChangeGeometria, so that call sees the new value. H
            // follows the same order.
            set { setVar("B", value); onChangeGeometria(); }
        }

        /// <summary>
        /// altezza
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza")]
        [Description("Altezza")]
        [Category("B) Sezione")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); onChangeGeometria(); }
        }

        /// <summary>
        /// coefficiente di scabrezza
        /// </summary>
        [DisplayName("Scabrezza")]
        [Description("Coefficiente di scabrezza")]
        [Category("C) Tratto")]
        public double K
        {
            get { return getVarD("K"); }
            set
            {
                 // An empty result from checkScabrezza accepts the value. Otherwise the message is
                 // shown and K stays unchanged.
                 string ret = DefNet.checkScabrezza(Formula, value);
                if (!ret.Equals(""))
                    csiActionCommand.ShowMessage(component, this, ret);
                else setVar("K", value);
            }
        }

        #endregion properties

        #region Zenlelix Members

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }

        #endregion
    }
}
