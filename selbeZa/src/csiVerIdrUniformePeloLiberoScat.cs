/*
 * Box culvert with an optional bottom channel. It extends the rectangular check with the channel
 * type, its radius Rf, the floor slope If and a separate roughness Kf. The channel type is kept as
 * one of three fixed strings, which the nested objStringConverter offers in the property grid.
 * createSez converts the chosen text to a position in that list before building a sezScat with
 * both roughness values. Tipologia handling and recalc come unchanged from the rectangle, so a
 * change of D rebuilds this box section.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing.Design;

#endregion

namespace selbeZa
{
    /// <summary>
    /// VerIdrUniformePeloLiberoScat class definition
    /// </summary>
    public class csiVerIdrUniformePeloLiberoScat : csiVerIdrUniformePeloLiberoRett
    {
        #region constructors

        public csiVerIdrUniformePeloLiberoScat(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrUniformePeloLiberoScat(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVerIdrUniformePeloLiberoScat(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        #endregion constructors

        public override void setDefault()
        {
            base.setDefault();
            // Overrides the inherited h with 0.5 after the base defaults.
            h = 0.5;
        }

        #region public methods

        /// <summary>
        /// return the name of the object
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoScat";
        }

        /// <summary>
        /// return the type of the object
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return (int)csiTypes.VerIdrUniformePeloLiberoScat;
        }

        /// <summary>
        /// return the icon of the object
        /// </summary>
        /// <param name="mode">mode</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return csiIcons.Scatolare;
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
                // The Fondello column sits between Altezza and K, and DataResults again appends
                // "Q,h".
                if (ac.mode == (int)csiActionCommand.List.Data ||
                    ac.mode == (int)csiActionCommand.List.Results)
                    ac.columns = "Nome;Base;Altezza;Fondello;K;Pendenza;Qmax";
                else if (ac.mode == (int)csiActionCommand.List.DataResults)
                    ac.columns = "Nome;Base;Altezza;Fondello;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        
        /// <summary>
        /// crea oggettosezione
        /// </summary>
        public override void createSez()
        {
            // id is one less than the position ExtStrings.indexOf returns for the stored text in
            // _ListofTipoFondello. The id therefore depends on the text matching an entry exactly
            // and on the order of the three entries.
            int id = ExtStrings.indexOf(TipoFondello, _ListofTipoFondello) - 1;
            // Unlike the rectangle, the section gets the fixed label "Sez", the floor slope If,
            // the radius Rf, and both K and Kf.
            sez = new sezScat("Sez",id, B, H, If, Rf, DefNet.getTipoFormula(Formula), K, Kf);
        }

        /// <summary>
        /// pre change tipologia
        /// </summary>
        public override void onChangeTipologia()
        {
            base.onChangeTipologia();
        }

        /// <summary>
        /// post change scabrezza
        /// </summary>
        public override void onChangeScabrezza()
        {
            base.onChangeScabrezza();
            // Runs after the base has reset K, so both coefficients end up at the default for the
            // current formula.
            setVar("Kf", DefNet.getDefaultScabrezza(Formula));
        }

        /// <summary>
        /// recalculate variables
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            return base.recalc(name);
        }
        #endregion public funcion

        /// <summary>
        /// string
        /// </summary>
        private static string[] _ListofTipoFondello = new string[] { "senza fondello", "fondello laterale", "fondello centrale" };

        /// <summary>
        /// class that sxtend string converter
        /// </summary>
        #region class objStringConverter

        public class objStringConverter : StringConverter
        {
            #region StandardValuesSupported

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive standard values make the property grid offer a drop-down limited to the
            /// listed strings instead of free text.
            /// </summary>
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the TipoFondello property gets the list, and any other property using this
                // converter receives null.
                if (context.PropertyDescriptor.Name.Equals("TipoFondello"))
                    return new TypeConverter.StandardValuesCollection(csiVerIdrUniformePeloLiberoScat._ListofTipoFondello);
                return null;
            }

            #endregion StandardValuesSupported
        }

        #endregion class objStringConverter

        #region properties

        /// <summary>
        /// type of fondello
        /// </summary>
        [DisplayName("Fondello")]
        [Category("B) Sezione")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoFondello
        {
            // The first entry is passed to getCheckString as the fallback text.
            get { return getCheckString("TipoFondello", _ListofTipoFondello[0]); }
            // Stored as text with no onChangeGeometria call, unlike Rf and If. The choice takes
            // effect the next time createSez runs.
            set { setVar("TipoFondello", value); }
        }

        /// <summary>
        /// raggio del fondello
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Raggio fondello")]
        [Description("Raggio del fondello")]
        [Category("B) Sezione")]
        public double Rf
        {
            get { return getVarD("Rf"); }
            // Stores and then calls onChangeGeometria, in the same order as B and H in the base.
            set { setVar("Rf", value); onChangeGeometria(); }
        }

        /// <summary>
        /// pendenza fondo
        /// </summary>
        [DisplayName("Pendenza fondo")]
        [Description("Pendenza fondo dello scatolare [m/m]")]
        [Category("B) Sezione")]
        public double If
        {
            get { return getVarD("If"); }
            set { setVar("If", value); onChangeGeometria(); }
        }

        /// <summary>
        /// coefficiente di scabrezza
        /// </summary>
        [DisplayName("Scabrezza fondello")]
        [Description("Coefficiente di scabrezza del fondello")]
        [Category("B) Sezione")]
        public double Kf
        {
            get { return getVarD("Kf"); }
            set
            {
                // Same acceptance rule as K: empty text from checkScabrezza stores the value, and
                // any other text is shown while Kf is kept.
                string ret = DefNet.checkScabrezza(Formula, value);
                if (!ret.Equals(""))
                    csiActionCommand.ShowMessage(component, this, ret);
                else setVar("Kf", value);
            }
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
