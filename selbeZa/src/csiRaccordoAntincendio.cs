/*
 * Defines a flow-fitting object with its names, type code, icon and a tooltip showing the stored H
 * value. It carries two editable settings, the loss calculation mode and an equivalent length, and
 * copyFrom transfers both after the base copy. The mode is edited through a nested converter that
 * limits it to the two entries of a static list. The first entry of that list serves as the
 * default.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiRaccordoAntincendio : csiFlowFitting
    {
        /// <summary>
        /// Shared by the CalcoloPdC dropdown and getter; entry 0 is the value passed as fallback
        /// when the mode is read.
        /// </summary>
        public static string[] _ListofCalcoloPerdita = { "Leq UNI10779", "Leq assegnata" };

        public csiRaccordoAntincendio(csiComponent component) : base(component){}

        public csiRaccordoAntincendio(csiComponent component, int index) : base(component, index) { init(); }

        public csiRaccordoAntincendio(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Set after the base defaults, so the component's next free name for this type is the
            // one kept.
            this.Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "RaccordoAntincendio";
        }

        public override string objectListName(){
            return "RaccordoAntincendio";
        }

        public override int csiType()
        {
            return csiObj._RaccordoAntincendio;
        }

        public override int getIcon(int mode)
        {
            return (int)csiClon._ICO_Diramazione;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string s = "Raccordo " + this.Nome;
            // An H of 12.5 gives the second line "H=12.5 mca"; the format keeps at most two
            // decimals.
            s += "\r\nH="+H.ToString("0.##")+" mca";
            return s;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws if the source is not this type; only the two settings are copied
            // here, not H.
            csiRaccordoAntincendio obj = (csiRaccordoAntincendio)csiObj;
            CalcoloPdC = obj.CalcoloPdC;
            Leq = obj.Leq;
        }
        #region Utility
        public int getTipoDiramazione()
        {
            // Returns the same constant for every instance.
            return csiComponent.csiType.DiramazioneAntincendio;
        }

        #endregion

        #region Azioni
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // colonne da visualizzare nella ricerca
            if (ac.cmd == csiAction._Identifica)
            {
                if (ac.mode == csiAction._PROPERTIES)
                    ac.columns = "Nome;Tipologia;Stile;Tags";
            }
            return ac;
        }
        #endregion

        #region Properties
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get { return this.getVarD("H"); }
        }
        public class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true here and for exclusivity makes a property grid offer a closed
            /// dropdown instead of free text.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only a property named CalcoloPdC gets the list; any other property gets null,
                // meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("CalcoloPdC"))
                    return new TypeConverter.StandardValuesCollection(csiRaccordoAntincendio._ListofCalcoloPerdita);
                return null;
            }
        }
        [DisplayName("Modalità di calcolo")]
        [Description("Modalità di calcolo della perdita di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public string CalcoloPdC
        {
            set { this.setVar("CalcoloPdC", value); }
            // Passes the first list entry as the fallback to getCheckString.
            get { return this.getCheckString("CalcoloPdC", csiRaccordoAntincendio._ListofCalcoloPerdita[0]); }
        }
        [DisplayName("Lunghezza equivalente")]
        [Description("Valore della lunghezza equivalente")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            set { this.setVar("Leq", value); }
            get { return this.getVarD("Leq"); }
        }
        #endregion
    }
}
