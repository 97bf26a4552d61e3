/*
 * Holds the project site as named values: town, province, description, coordinates and altitude.
 * isSingle returns true for this type. The Comune property is edited through edsFindObjectEditor.
 * When find is called for "Comune", it opens a selection list and copies the province, altitude
 * and a description from the chosen town into this site, then returns the town's name.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

namespace selbeZa {
    public class csiSito : csiObject {
		public csiSito(csiComponent component) : base(component, 0) { }
        public csiSito(csiComponent component, Int32 index) : base(component, index) { }
        public csiSito(csiComponent component, Int32 index, Boolean bInit) : base(component, index) { }
        public override String objectName() {
            return "Sito";
        }
        public override String objectListName() {
            return "Siti";
        }
        public override Int32 csiType() {
           return 255;
        }
        public override Int32 getIcon(Int32 mode) {
            return 457;
        }
        public override bool isSingle() {
            return true;
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Category("A) Generale"), DescriptionAttribute("Comune")]
        public string Comune {
			get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
		}
        [Category("A) Generale"), DisplayName("Provincia"), DescriptionAttribute("Provincia")]
        public string Prov {
            get { return getVarS("Prov"); }
            set { setVar("Prov", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Category("A) Generale"), DescriptionAttribute("Descrizione")]
        public string Descrizione {
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
        [Editor(typeof(edsLatLonEditor), typeof(UITypeEditor))]
        [Category("A) Generale"), DescriptionAttribute("Latitudine e longitudine")]
        [DisplayName("Latitudine e longitudine")]
        public LatLon PosizioneGeo {
            // Each read builds a new LatLon from the stored string, and each write stores
            // value.ToString(). A round trip keeps the value only if that string form is accepted
            // back by the LatLon string constructor.
            get { return new LatLon(getVarS("PosizioneGeo")); }
            set { setVar("PosizioneGeo", value.ToString()); }
        }
        [Category("A) Generale"), DescriptionAttribute("Altitudine s.l.m.")]
        public double Altitudine {
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }
        /// <summary>
        /// The list editor runs first, then the current object of the same type number is read, so
        /// the result is whatever is selected once the editor closes. Any varname other than
        /// "Comune" returns the incoming value unchanged.
        /// </summary>
        public override String find(object sender, String varname, String value) {
            if (varname.Equals("Comune")) {
                csiActionCommand ac = new csiActionCommand(this.component, this);
                csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista comuni", 108, "", true);
                csiComune cs = (csiComune)component.getObject(108, component.getCurrentObject(108));
                // If no town is current, nothing is changed and an empty string is returned. If an
                // object is found, its Nome "X" makes Descrizione "Comune di X".
                if (!object.Equals( cs, null )) {
                    Prov = cs.Provincia;
                    Altitudine = cs.Altitudine;
                    Descrizione = "Comune di " + cs.Nome;
                    return cs.Nome;
                } else return "";
            } else return value;
        }
	}
}
