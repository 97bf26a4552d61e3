/*
 * Extends the plant valve for fire systems by replacing the inherited type and position choice
 * lists in init, and adds a pressure-loss calculation mode and an equivalent length. Both new
 * values are stored through getVar/setVar under their property names and are copied along with the
 * base values. The nested converter offers the two calculation modes as a fixed drop-down list.
 */
using System;
using System.ComponentModel;

namespace selneNor
{
    public class csiValvolaAntincendio : csiValvolaImpianto
    {
        /// <summary>
        /// Fixed choices; entry 0 is the default CalcoloPdC value.
        /// </summary>
        public static string[] _ListofCalcoloPerdita = new string[] { "Leq UNI10779", "Leq assegnata" };

        public csiValvolaAntincendio(csiComponent component) : base (component) { }
        /// <summary>
        /// false goes to the base and init is called here, after the base constructor has finished.
        /// </summary>
        public csiValvolaAntincendio(csiComponent component, int index) : base(component, index, false) { init(); }
        /// <summary>
        /// init runs only when bInit is true, so objects built with false keep whatever lists were
        /// set before.
        /// </summary>
        public csiValvolaAntincendio(csiComponent component, int index, bool bInit) : base(component, index, bInit) { if (bInit) init(); }

        #region Overriding
        public override void init()
        {
            base.init();
            // Each call assigns new arrays to the inherited lists, replacing the base choices with
            // three valve types and two fire-line positions.
            _ListofTipo = new string[] { "Saracinesca", "Valvola NR", "Farfalla" };
            _ListofTipoPosizione = new string[] { "CondottaAntincendio", "DiramazioneAntincendio" };
        }
        public override void setDefault()
        {
            base.setDefault();
            // The name is set after the base defaults, so it replaces any name those defaults
            // gave.
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName() { return "ValvolaAntincendio"; }
        public override string objectListName() { return "ValvolaAntincendio"; }
        public override int csiType() { return (int)typeObject.valvolaAntincendio; }
        public override void copyFrom(csiObject csiObj)
        {
            // The base properties are copied first. The cast then throws InvalidCastException if
            // the source is not a csiValvolaAntincendio.
            base.copyFrom(csiObj);
            csiValvolaAntincendio obj = (csiValvolaAntincendio)csiObj;
            CalcoloPdC = obj.CalcoloPdC;
            Leq = obj.Leq;
        }
        #endregion

        #region proprietà utente
        [DisplayName("Modalità di calcolo")]
        [Description("Modalità di calcolo della perdita di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public string CalcoloPdC
        {
            // Falls back to "Leq UNI10779", the first mode, through getCheckString.
            get { return getCheckString("CalcoloPdC",_ListofCalcoloPerdita[0]); }
            set { setVar("CalcoloPdC", value); }
        }

        [DisplayName("Lunghezza equivalente")]
        [Description("Valore della lunghezza equivalente")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            get { return getVarD("Leq"); }
            set { setVar("Leq", value); }
        }
        #endregion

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
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only CalcoloPdC gets the two modes; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("CalcoloPdC"))
                    return new StandardValuesCollection(csiValvolaAntincendio._ListofCalcoloPerdita);
                return null;
            }
        }
    }
}
