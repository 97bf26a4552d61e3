/*
 * Holds the land-registry data of one plot or building as named values kept by the base class,
 * read through getVarS or getVarD and written through setVar under a key equal to each property's
 * name. The Category attributes sort the properties into three groups: general, land only and
 * building only. copyFrom copies the record value by value, and ToString builds a short label from
 * the town and the parcel identifiers. Every constructor passes its component and index to the
 * base and does nothing else.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDatiCatastali : csiObject {
        /// <summary>
        /// The string argument is never used, so the object is built with no component and index 0.
        /// </summary>
        public csiDatiCatastali(String s) : base(null, 0) {
        }
        public csiDatiCatastali(csiComponent component) : base(component, 0) {
        }
        public csiDatiCatastali(csiComponent component, Int32 index) : base(component, index) {
        }
        /// <summary>
        /// bInit is not passed on, so this behaves the same as the two-argument constructor.
        /// </summary>
        public csiDatiCatastali(csiComponent component, Int32 index, Boolean bInit) : base(component, index) {
        }
        public override String objectName() {
            return "DatiCatastali"; 
        }
        public override String objectListName() {
            return "Dati catastali";
        }
        public override Int32 csiType() {
            return 222;
        }
        public override Int32 getIcon(Int32 mode) {
            return 1005;
        }

		/// <summary>
		/// Returns the passing check for every mode, so this record never reports a problem of its
		/// own.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode) {
			return csiCheck.getTrue();
		}

		/// <summary>
		/// The cast throws InvalidCastException when given any other csiObject type. All fifteen
		/// properties are copied through their setters, so each value is stored again with setVar.
		/// A property added to this class has to be added here too, or copies will lose it.
		/// </summary>
		public override void copyFrom(csiObject csiObj) {
            csiDatiCatastali obj = (csiDatiCatastali)csiObj;
            Provincia = obj.Provincia;
            Comune = obj.Comune;
            Sezione = obj.Sezione;
            Foglio = obj.Foglio;
            Particella = obj.Particella;
            Subalterno = obj.Subalterno;
            Classe = obj.Classe;
            Superficie = obj.Superficie;
            Qualità = obj.Qualità;
            RedditoDominicale = obj.RedditoDominicale;
            RedditoAgrario = obj.RedditoAgrario;
            ZonaCensuaria = obj.ZonaCensuaria;
            Categoria = obj.Categoria;
            Consistenza = obj.Consistenza;
            Rendita = obj.Rendita;
        }
        public override String ToString() {
            // An empty Comune gives the placeholder label. Otherwise the parts are joined with
            // dots, so Comune "A", Foglio "12", Particella "345" and an empty Subalterno give "A:
            // 12.345.".
            return Comune.Equals("")? "(non assegnato)" : Comune + ": " + Foglio + "." + Particella + "." + Subalterno;
        }
        /// <summary>
        /// The text before the closing parenthesis in each Category decides the group, and so the
        /// order in which the groups are listed.
        /// </summary>
        [Category("T) Dati Catastali"), DescriptionAttribute("Provincia")]
        public String Provincia {
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
        }
        [Category("T) Dati Catastali"), DescriptionAttribute("Comune")]
        public String Comune {
            get { return getVarS("Comune"); }
            set { setVar("Comune",value); }
        }
        [Category("T) Dati Catastali"), DescriptionAttribute("Sezione")]
        public String Sezione {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione",value); }
        }
        [Category("T) Dati Catastali"), DescriptionAttribute("Foglio")]
        public String Foglio {
            get { return getVarS("Foglio"); }
            set { setVar("Foglio",value); }
        }
        [Category("T) Dati Catastali"), DescriptionAttribute("Particella")]
        public String Particella {
            get { return getVarS("Particella"); }
            set { setVar("Particella",value); }
        }
        [Category("T) Dati Catastali"), DescriptionAttribute("Subalterno")]
        public String Subalterno {
            get { return getVarS("Subalterno"); }
            set { setVar("Subalterno",value); }
        }
        [Category("T) Dati Catastali"), DescriptionAttribute("Classe")]
        public String Classe {
            get { return getVarS("Classe"); }
            set { setVar("Classe",value); }
        }
        [Category("T) Dati Catastali"), DescriptionAttribute("Superficie")]
        public Double Superficie {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie",value); }
        }
        /// <summary>
        /// The fields of the T.1 group apply to land parcels only.
        /// </summary>
        [Category("T.1) Dati Catastali Terreno"), DescriptionAttribute("Qualità")]
        public String Qualità {
            get { return getVarS("Qualità"); }
            set { setVar("Qualità",value); }
        }
        [Category("T.1) Dati Catastali Terreno"), DescriptionAttribute("Reddito dominicale")]
        public Double RedditoDominicale {
            get { return getVarD("RedditoDominicale"); }
            set { setVar("RedditoDominicale",value); }
        }
        [Category("T.1) Dati Catastali Terreno"), DescriptionAttribute("Reddito agrario")]
        public Double RedditoAgrario {
            get { return getVarD("RedditoAgrario"); }
            set { setVar("RedditoAgrario",value); }
        }
        /// <summary>
        /// The fields of the T.2 group apply to buildings only, and include Rendita.
        /// </summary>
        [Category("T.2) Dati Catastali Fabbricato"), DescriptionAttribute("ZonaCensuaria")]
        public String ZonaCensuaria {
            get { return getVarS("ZonaCensuaria"); }
            set { setVar("ZonaCensuaria",value); }
        }
        [Category("T.2) Dati Catastali Fabbricato"), DescriptionAttribute("Categoria")]
        public String Categoria {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria",value); }
        }
        [Category("T.2) Dati Catastali Fabbricato"), DescriptionAttribute("Consistenza")]
        public Double Consistenza {
            get { return getVarD("Consistenza"); }
            set { setVar("Consistenza",value); }
        }
        [Category("T.2) Dati Catastali Fabbricato"), DescriptionAttribute("Rendita")]
        public Double Rendita {
            get { return getVarD("Rendita"); }
            set { setVar("Rendita",value); }
        }
    }
}
