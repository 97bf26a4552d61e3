/*
 * Models a fire-protection fitting as a plant fitting whose branches are fire branches, with its
 * own name and icon. Its tooltip shows the piezometric head. It also holds a chosen
 * loss-calculation method and an equivalent length. init replaces the static position-type list of
 * csiRaccordoImpianto with floor, room, fire pipe and fire branch, so every reader of that shared
 * field sees this list once any fire fitting has been initialised. copyFrom copies the two
 * calculation settings after the base copy, and the nested converter offers the method choices in
 * the property grid.
 */
using selneNor.core;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace selneNor
{
    # region "csiRaccordoAntincendio"
    /// <summary>
    /// Raccordo antincendio
    /// </summary>
    public class csiRaccordoAntincendio : csiRaccordoImpianto
    {
        #region "Constructors"
        /// <summary>
        /// Does not call init, so the shared position list is not replaced by this constructor.
        /// </summary>
        public csiRaccordoAntincendio(csiComponent component)
            : base(component)
        {

        }
        public csiRaccordoAntincendio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiRaccordoAntincendio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region "info"
        public override void init()
        {
            base.init();
            csiRaccordoImpianto._ListofTipoPosizione = new string[] { "Piano", "Vano", "CondottaAntincendio", "DiramazioneAntincendio" };
        }
        #endregion
        #region "default value"
        public override void setDefault()
        {
            base.setDefault();
            // Gives the fitting the next free name for its type after the base defaults.
            Nome = component.getNextName(csiType(), "");
        }
        /// <summary>
        /// The first entry, "Leq UNI10779", is what CalcoloPdC returns when no valid value is
        /// stored.
        /// </summary>
        public static string[] _ListofCalcoloPerdita = new string[] { "Leq UNI10779", "Leq assegnata"};
        
        #endregion
        #region "overrider"
        public override string objectName() { return "RaccordoAntincendio"; }
        public override string objectListName() { return "RaccordoAntincendio"; }
        public override int csiType() { return edscsiClasseImpianto.RaccordoAntincendio; }
        public override int getIcon(int mode)
        {
            return 1217;
        }
        public override int getTipoDiramazione()
        {
            // Fittings of this kind connect only fire branches.
            return selneNor.edscsiClasseImpianto.DiramazioneAntincendio;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string ret = "Raccordo " + Nome;
            // Head is formatted to at most two decimals, for example 7.5 shows as "H=7.5 mca".
            ret += "\r\nH=" + H.ToString("0.##") + " mca";
            return ret;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiRaccordoAntincendio tmp = (csiRaccordoAntincendio)csiObj;
            // Only the loss method and equivalent length are copied here; everything else comes
            // from base.copyFrom.
            this.CalcoloPdC = tmp.CalcoloPdC;
            this.Leq = tmp.Leq;
        }
        #endregion
        #region "Property"
        /// <summary>
        /// restituisce il valore dell'altezza piezometrica di carico
        /// <para></para>
        /// ritorna il valore dell'altezza piezometrica
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza piezometrica di carico"), Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H //H
        {
            get { return getVarD("H"); }
        }
        /// <summary>
        /// restituisce o imposta la modalità di calcolo delle perdite di carico
        /// </summary>
        [Category("D) Calcolo"), TypeConverter(typeof(objStringConverter)),
            Description("Modalità di calcolo della perdita di carico"), DisplayName("Modalità di calcolo")]
        public String CalcoloPdC
        {
            get { return getCheckString("CalcoloPdC", _ListofCalcoloPerdita[0]); }
            set { setVar("CalcoloPdC", value); }
        }    
        /// <summary>
        /// restituisce o imposta il valore della lunghezza equivalente
        /// </summary>
        [Category("D) Calcolo"),
            Description("Valore della lunghezza equivalente"), DisplayName("Lunghezza equivalente")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            get { return getVarD("Leq"); }
            set { setVar("Leq", value); }
        }
        #endregion
        #region "Converternutped"
        /// <summary>
        /// converter per le stringhe
        /// </summary>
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
                // Only CalcoloPdC gets a closed list; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("CalcoloPdC")) return new TypeConverter.StandardValuesCollection(_ListofCalcoloPerdita);
                return null;
            }
        }
        #endregion
    }
    #endregion
}
