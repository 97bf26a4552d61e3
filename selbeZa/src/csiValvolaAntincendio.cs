/*
 * Defines a flow-controller object with the same loss-mode and equivalent-length settings,
 * converter and copy behaviour as the fitting type, but with its own static list. Its init also
 * replaces the static kind list on csiDistributionFlowElement. That list is shared state, so the
 * last init to run decides what it holds.
 */
using System.ComponentModel;

namespace selbeZa
{
    #region csiValvolaAntincendio
    public class csiValvolaAntincendio : csiFlowController
    {
        public static string[] _ListofCalcoloPerdita = { "Leq UNI10779", "Leq assegnata" };
        public csiValvolaAntincendio(csiComponent component) : base(component){}

        /// <summary>
        /// Passes false to the base and then runs init itself; the three-argument form passes bInit
        /// to both the base and its own check.
        /// </summary>
        public csiValvolaAntincendio(csiComponent component, int index) : base(component, index, false) { init(); }

        public csiValvolaAntincendio(csiComponent component, int index, bool bInit) : base(component, index, bInit) { if (bInit) init(); }

        public override void init()
        {
            base.init();
            // Overwrites a static list with three entries each time any instance runs init, which
            // affects every user of that list.
            csiDistributionFlowElement._ListofTipo = new string[] { "Saracinesca", "Valvola NR", "Farfalla" };
        }

        public override void setDefault()
        {
            base.setDefault();
            // Assigned after the base defaults, so the next free name for this type is the one
            // kept.
            this.Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "ValvolaAntincendio";
        }

        public override string objectListName(){
            return "ValvolaAntincendio";
        }

        public override int csiType()
        {
            return csiObj._ValvolaAntincendio;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws if the source is not this type; the mode and equivalent length are
            // copied after the base copy.
            csiValvolaAntincendio obj = (csiValvolaAntincendio)csiObj;
            CalcoloPdC = obj.CalcoloPdC;
            Leq = obj.Leq;

        }
        #region Azioni
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // colonne da visualizzare nella ricerca
            if (ac.cmd == csiAction._Identifica)
            {
                // Only identify in properties mode changes the search columns; the command is
                // returned changed in place.
                if (ac.mode == csiAction._PROPERTIES)
                    ac.columns = "Nome;Tipologia;Stile;Tags";
            }
            return ac;
        }
        #endregion

        #region Properties
        public class objStringConverter : StringConverter
        {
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
                // Only CalcoloPdC gets a closed list of the two modes; other properties get null.
                if (context.PropertyDescriptor.Name.Equals("CalcoloPdC"))
                    return new TypeConverter.StandardValuesCollection(csiValvolaAntincendio._ListofCalcoloPerdita);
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
            // Reads fall back to the first mode as the given default.
            get { return this.getCheckString("CalcoloPdC", csiValvolaAntincendio._ListofCalcoloPerdita[0]); }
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
    #endregion

}
