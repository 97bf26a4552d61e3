/*
 * Models a concrete mix record whose values are kept as named variables in the base object and
 * exposed as property-grid properties. The Calcestruzzo variable holds the name of a type from the
 * "Calcestruzzi" category of the "tipologie" archive. Both init and the find picker pass that type
 * to onChangeCls, which copies the type's Rck parameter into the record. This keeps the read-only
 * Rck property in line with the chosen class. getDefaultClass maps the same variable to that
 * category.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace selbeZa
{
    public class csiCalcestruzzo : csiObject
    {
        public csiCalcestruzzo(csiComponent component) : base(component, 0) { }
        public csiCalcestruzzo(csiComponent component, int index) : base(component, index) { }
        public csiCalcestruzzo(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void init()
        {
            base.init();
            // init looks the type up by the stored Calcestruzzo name, so Rck is refreshed from the
            // catalogue each time init runs; a null lookup result clears Rck instead.
            onChangeCls(component.getTipo("Calcestruzzi", Calcestruzzo));
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "Calcestruzzo";
        }
        public override int csiType()
        {
            return 911;
        }
        public override int getIcon(int mode)
        {
            return 62;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override object getDefaultClass(string tipo)
        {
            // Only the "Calcestruzzo" variable is tied to a catalogue category; every other name
            // is resolved by the base class.
            if (tipo.Equals("Calcestruzzo"))
                return "Calcestruzzi";
            else
                return base.getDefaultClass(tipo);
        }
        
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Calcestruzzo"))
            {
                // The picker lists only entries whose Categoria is 'Calcestruzzi', so a type from
                // another category cannot be chosen here.
                csiTipo item = (csiTipo)csiActionCommand.SelectByListEditor(component.getCmpArchivio("tipologie"), this, "Seleziona il calcestruzzo", 0x106, "Categoria='Calcestruzzi'", true);
                if (item != null)
                {
                    // Rck is updated before the name is returned, so the new strength is in place
                    // when the caller stores the new class name.
                    onChangeCls(item);
                    return item.Nome;
                }
                // When nothing is selected, an empty string is returned and Rck is not touched.
                return "";
            }
            // Variables other than Calcestruzzo get back the value passed in, unchanged.
            return value;
        }
        private void onChangeCls(csiTipo t)
        {
            if (t != null)
            {
                // Rck is stored as a string, exactly as the type's parameter returns it, with no
                // numeric conversion.
                setVar("Rck", t.getParameter("Rck"));
            } else
            {
                setVar("Rck", "");
            }
        }
        [Category("A) Generale"),Description("Classe di esposizione e durabilità"),DisplayName("Classe di esposizione")]
        public string Esposizione
        {
            get
            {
                return getCheckString("Esposizione", "");
            }
            set
            {
                setVar("Esposizione", value);
            }
        }
        [Category("A) Generale"),Description("Classe di consistenza"),DisplayName("Classe di consistenza")]
        public string Consistenza
        {
            get
            {
                return getCheckString("Consistenza", "");
            }
            set
            {
                setVar("Consistenza", value);
            }
        }
        [Category("A) Generale"),Description("Diametro massimo dell'aggregato"),SdMAttribute(uSdM.mm,uSdM.inch), DisplayName("Diametro max dell'aggregato")]
        public double Dmax
        {
            get { return getVarD("Dmax"); }
            set { setVar("Dmax", value); }
        }
        [Category("A) Generale"),Description("Contenuto minimo di cemento per mc"),SdMAttribute(uSdM.kg_mc,uSdM.kg_mc), DisplayName("Contenuto min. cemento")]
        public double CementoMin
        {
            get { return getVarD("CementoMin"); }
            set { setVar("CementoMin", value); }
        }
        [Category("A) Generale"),Description("Rapporto acqua cemento massimo A/C"), DisplayName("Rapporto acqua cemento")]
        public double ACmax
        {
            get { return getVarD("ACmax"); }
            set { setVar("ACmax", value); }
        }
        [Category("A) Generale"),Description("Calcestruzzo"), Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
        public string Calcestruzzo
        {
            get { return getVarS("Calcestruzzo"); }
            set { setVar("Calcestruzzo", value); }
        }
        /// <summary>
        /// Rck has no setter, so the grid shows it read-only; onChangeCls is the only code here
        /// that writes it.
        /// </summary>
        [Category("A) Generale"), Description("Resistenza caratteristica")]
        public string Rck
        {
            get { return getVarS("Rck"); }
        }
    }
}
