/*
 * Defines a named options object for slab sections that selects a concrete and a steel typology
 * and records concrete mix and cover values. Each property reads and writes a named variable
 * through getVarS, getVarD and setVar. The two typology properties turn stored names into
 * csiTipologia objects and fall back to fixed default names when nothing is stored. init refills
 * two static name lists from the component, which every instance shares, and getCheck validates
 * the Nome key.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;


using selbeZa.core;

namespace selbeZa
{
    /// <summary>
    /// Opzioni per il materiali di calcolo per le sezioni di solaio
    /// </summary>
    [Serializable()]
    [IOCAttribute(TipoOggetto.csiOpzioniMaterialiSolaio, 3121, Nome = "OpzioniMaterialiSolaio", Icon = icon.geometry)]
    [iconAttribute(icon.opzioneGenerica)]
    public class csiOpzioniMaterialiSolaio : csiObject
    {
        #region Constructor
        /// <summary>
        /// This constructor does not call init, so the static name lists are filled only when the
        /// indexed constructor runs.
        /// </summary>
        public csiOpzioniMaterialiSolaio(csiComponent component) : base(component, 0) { }
        public csiOpzioniMaterialiSolaio(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
            // Both lists are static, so each call replaces the lists every instance sees. The
            // Categoria values match those returned by getDefaultClass.
            _ListofTipiCalcestruzzo = component.fillStringList(_ListofTipiCalcestruzzo, 208, "Nome", "Categoria", "Calcestruzzi", false);
            _ListofTipiAcciaio = component.fillStringList(_ListofTipiAcciaio, 208, "Nome", "Categoria", "Acciai", false);
        }

        /// <summary>
        /// Imposta i campi con i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "OpzioniMaterialiSolaio";
        }
        public override int csiType()
        {
            return TipoOggetto.csiOpzioniMaterialiSolaio;
        }
        public override int getIcon(Int32 mode)
        {
            return icon.opzioneGenerica;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate check runs only in insert mode and comes before the empty-name check.
            // On insert, an empty name already in use therefore reports "Nome già utilizzato".
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        public override object getDefaultClass(string tipo)
        {
            // Maps a property name to the Categoria used when selecting objects for it, and passes
            // other names to the base class.
            if (tipo.Equals("Calcestruzzo"))
                return "Calcestruzzi";
            else if (tipo.Equals("Acciaio"))
                return "Acciai";
            else
                return base.getDefaultClass(tipo);
        }
        #endregion

        #region Proprietà
        /// <summary>
        /// The setter writes only when checkPrimaryKey accepts the value. Otherwise showPrimaryKey
        /// is called and the stored name stays unchanged.
        /// </summary>
        [Description("Nome"), Position(1, 1, 1), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); }  set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); } }

        /// <summary>
        /// Tipo calcestruzzo
        /// </summary>
        [Description("Tipologia di calcestruzzo"), Category("B) Calcestruzzo"), Position(-1, 1, 0)]
        [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public csiTipologia Calcestruzzo
        {
            get {
                csiTipologia tipo;
                string cls = getVarS("Calcestruzzo");
                // An empty value, "0" or "(non assegnato)" all count as unassigned and are looked
                // up as C20_25, so an unset option reads as that typology rather than blank.
                if (cls.Equals("") || cls.Equals("0") || cls.Equals("(non assegnato)"))
                    tipo = component.getTipologia("C20_25", true);
                else
                    tipo = component.getTipologia(cls, true);
                return tipo;
            }
            // A null value is ignored. Otherwise only the typology name is stored and UpdateDraw
            // is raised.
            set { if (!ReferenceEquals(value, null)) { setVar("Calcestruzzo", value.getName()); UpdateDraw = true; } }
        }

        [Description("Classe di esposizione"), Category("B) Calcestruzzo")]
        public string Esposizione
        {
            // getCheckString receives an empty default for this class and for Consistenza.
            get {return getCheckString("Esposizione", ""); }
            set { setVar("Esposizione", value); }
        }
        [Description("Classe di consistenza"), Category("B) Calcestruzzo")]
        public string Consistenza
        {
            get { return getCheckString("Consistenza", ""); }
            set { setVar("Consistenza", value); }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro massimo inerti"), Category("B) Calcestruzzo")]
        public double Dmax
        {
            get { return getVarD("Dmax"); }
            set { setVar("Dmax", value); }
        }
        [SdMAttribute(uSdM.kg, uSdM.kg)]
        [Description("Quantità minima di cemento per mc"), Category("B) Calcestruzzo")]
        public double CementoMin
        {
            get { return getVarD("CementoMin"); }
            set { setVar("CementoMin", value); }
        }
        [Description("Rapporto acqua cemento A/C"), Category("B) Calcestruzzo")]
        public double ACmax
        {
            get { return getVarD("ACmax"); }
            set { setVar("ACmax", value); }
        }

        /// <summary>
        /// Copriferro nominale
        /// </summary>		
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Copriferro nominale"), Category("C) Acciaio")]
        public double Copriferro { get { return getVarD("Copriferro"); } set { setVar("Copriferro", value); } }

        /// <summary>
        /// Tipo acciaio
        /// </summary>
        [Description("Tipologia di acciaio"), Category("C) Acciaio"), Position(-1, 1, 0)]
        [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public csiTipologia Acciaio
        {
            get
            {
                csiTipologia tipo;
                string cls = getVarS("Acciaio");
                // Follows the same fallback rule as Calcestruzzo, with B450A as the default steel
                // typology.
                if (cls.Equals("") || cls.Equals("0") || cls.Equals("(non assegnato)"))
                    tipo = component.getTipologia("B450A", true);
                else
                    tipo = component.getTipologia(cls, true);
                return tipo;
            }
            set { if (!ReferenceEquals(value, null)) { setVar("Acciaio", value.getName()); UpdateDraw = true; } }
        }
        #endregion
        /// <summary>
        /// Filled by init, and null until an indexed instance is constructed.
        /// </summary>
        public static string[] _ListofTipiCalcestruzzo = null;
        public static string[] _ListofTipiAcciaio = null;
    }
}
