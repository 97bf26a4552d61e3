/*
 * Trapezoidal channel check that reuses the rectangular class and adds the bank slope Scarpa.
 * createSez builds a sezTrap from B, H, Scarpa, the formula type and K, and the inherited recalc
 * calls this override when D changes. Choosing a tipologia first runs the rectangle's copy of size
 * and roughness, then takes Scarpa from the shape's slope.
 */
#region using

using System.ComponentModel;

#endregion

namespace selbeZa
{
    /// <summary>
    /// VerIdrUniformePeloLiberoTrap class definition
    /// </summary>
    public class csiVerIdrUniformePeloLiberoTrap : csiVerIdrUniformePeloLiberoRett
    {
        #region constructors

        public csiVerIdrUniformePeloLiberoTrap(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrUniformePeloLiberoTrap(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVerIdrUniformePeloLiberoTrap(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        #endregion constructors

        public override void setDefault()
        {
            // Adds nothing to the inherited defaults, so h keeps whatever the rectangular chain
            // sets.
            base.setDefault();
        }

   #region public methods

        /// <summary>
        /// return the name of the object
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoTrap";
        }

        /// <summary>
        /// return the type of the object
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return (int)csiTypes.VerIdrUniformePeloLiberoTrap;
        }

        /// <summary>
        /// return the icon of the object
        /// </summary>
        /// <param name="mode">mode</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return csiIcons.geoTrap;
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
                // Scarpa is listed after Altezza, and DataResults appends "Q,h" as in the other
                // shapes.
                if (ac.mode == (int)csiActionCommand.List.Data ||
                    ac.mode == (int)csiActionCommand.List.Results)
                    ac.columns = "Nome;Base;Altezza;Scarpa;K;Pendenza;Qmax";
                else if (ac.mode == (int)csiActionCommand.List.DataResults)
                    ac.columns = "Nome;Base;Altezza;Scarpa;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }

        /// <summary>
        /// crea oggettosezione
        /// </summary>
        public override void createSez()
        {
            // B and H are the inherited rectangular properties, and K is checked by the base
            // setter.
            sez = new sezTrap("Sez", B, H, Scarpa, DefNet.getTipoFormula(Formula), K);
        }

        /// <summary>
        /// pre change tipologia
        /// </summary>
        public override void onChangeTipologia()
        {
            // The base runs first, so B, H and K are copied before Scarpa. Each step is skipped
            // when there is no tipologia or no 2D shape.
            base.onChangeTipologia();
            csiTipologia tip = component.getTipologia(Tipologia, true);
            if (tip != null)
                if (tip.Forma2D != null)
                    setVar("Scarpa", tip.Forma2D.getPendenza());
        }

 #endregion public funcion

        #region properties

        /// <summary>
        /// scarpa
        /// </summary>
        [DisplayName("Scarpa")]
        [Description("Tangente dell'angolo della sponda con la verticale [m/m]")]
        [Category("B) Sezione")]
        public double Scarpa
        {
            get { return getVarD("Scarpa"); }
            // Stored without an onChangeGeometria call, unlike B and H. The new slope is used the
            // next time createSez runs.
            set { setVar("Scarpa", value); }
        }

        #endregion properties

        #region Zenlelix Members
        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
        #endregion Zenlelix Members
    }
}
