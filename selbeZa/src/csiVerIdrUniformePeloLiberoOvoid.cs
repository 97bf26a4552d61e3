/*
 * Egg-shaped conduit check built on the circular variant. It inherits that class's behaviour and
 * changes only the default h, the name, type and icon, and the section object. createSez builds
 * that section as a sezOvoid from Nome, D, the formula type and K.
 */
#region using


#endregion

namespace selbeZa
{
    /// <summary>
    /// VerIdrUniformePeloLiberoOvoid class definition
    /// </summary>
    public class csiVerIdrUniformePeloLiberoOvoid : csiVerIdrUniformePeloLiberoCirc
    {
        #region constructors

        public csiVerIdrUniformePeloLiberoOvoid(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrUniformePeloLiberoOvoid(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVerIdrUniformePeloLiberoOvoid(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        #endregion constructors

        public override void setDefault()
        {
            base.setDefault();
            // h is set to 0.5 after the inherited defaults, so this value is the one kept.
            h = 0.5;
        }

        #region public methods

        /// <summary>
        /// return the name of the object
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoOvoid";
        }

        /// <summary>
        /// return the type of the object
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return (int)csiTypes.VerIdrUniformePeloLiberoOvoid;
        }

        /// <summary>
        /// return the icon of the object
        /// </summary>
        /// <param name="mode">mode</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return csiIcons.Condotto;
        }

        /// <summary>
        /// crea oggettosezione
        /// </summary>
        public override void createSez()
        {
           // D comes from the circular base, and the egg section is sized from that single
           // dimension. Nome labels the section here instead of the fixed "Sez" used by the free
           // and box shapes.
           sez = new sezOvoid(Nome, D, DefNet.getTipoFormula(Formula), K);
        }
        #endregion public funcion

        #region Zenlelix Members

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
        #endregion Zenlelix Members
    }
}
