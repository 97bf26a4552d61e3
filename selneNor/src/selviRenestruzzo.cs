/*
 * Keeps the properties of a concrete mix as named variables of the object, reading and writing
 * them through the base getVar/setVar calls, and shows them in the property grid. Picking the
 * Calcestruzzo property opens a catalogue list limited to the Calcestruzzi category. The chosen
 * entry's name is stored, and its Rck parameter is copied into the read-only Rck property. init
 * repeats that copy from the stored name, so Rck always follows the catalogue entry.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor.Geometry;
using selneNor.Sections;

using selneNor.core;
using selneNor.Utility;

namespace selneNor
{
    public class selviRenestruzzo : csiObject
    {
        public selviRenestruzzo(csiComponent component) : base(component, 0) { }
        public selviRenestruzzo(csiComponent component, int index) : base(component,index) { }
        /// <summary>
        /// With bInit true, init runs after the base constructor, so Rck is refreshed from whatever
        /// Calcestruzzo name the base has loaded.
        /// </summary>
        public selviRenestruzzo(csiComponent component, int index,bool bInit) : base(component,index) { if(bInit) init(); }

        public override void init()
        {
            base.init();
            // Looks up the catalogue type named by the stored Calcestruzzo value in the
            // Calcestruzzi category and copies its Rck. Without this, Rck would keep its last
            // stored value.
            onChangeCls(component.getTipo("Calcestruzzi", Calcestruzzo));
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName() { return "Calcestruzzo"; }
        public override int csiType() { return 911; }
        public override int getIcon(int mode) { return 62; }
        public override bool isSingle() { return true; }

        public override object getDefaultClass(string tipo)
        {
            // Maps the Calcestruzzo property to the category its values come from. Every other
            // name is left to the base class.
            if (tipo.Equals("Calcestruzzo")) return "Calcestruzzi"; else return base.getDefaultClass(tipo);
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Calcestruzzo"))
            {
                // Passes through object because the selector's return type is not csiTipo itself.
                // The filter string limits the list to catalogue rows of the Calcestruzzi
                // category.
                csiTipo t = (csiTipo)(object)csiActionCommand.SelectByListEditor(component.getCmpArchivio("tipologie"), this, "Seleziona il calcestruzzo", 262, "Categoria='Calcestruzzi'", true);
                if (t != null)
                {
                    onChangeCls(t);
                    return t.Nome;
                }
                else return "";
            }
            else return value;
        }

        void onChangeCls(csiTipo t)
        {
            if (t != null)
            {
                setVar("Rck", t.getParameter("Rck"));
            }
            else
            {
                // With no type, Rck is cleared to an empty string, so no stale strength stays
                // behind.
                setVar("Rck", "");
            }
        }

        [DisplayName("Classe di esposizione"), Description("Classe di esposizione e durabilità"), Category("A) Generale")]public String Esposizione { 
            get { string v=getCheckString("Esposizione",""); return v; } 
            set { setVar("Esposizione", value); } }
        [DisplayName("Classe di consistenza"), Description("Classe di consistenza"), Category("A) Generale")]public String Consistenza { 
            get { string v=getCheckString("Consistenza",""); return v; } 
            set { setVar("Consistenza", value); } }
        [SdMAttribute(uSdM.mm, uSdM.inch),DisplayName("Diametro max dell'aggregato"),Description("Diametro massimo dell'aggregato"), Category("A) Generale")]public double Dmax { 
            get { return getVarD("Dmax"); } 
            set { setVar("Dmax", value); } }
        [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc),DisplayName("Contenuto min. cemento"),Description("Contenuto minimo di cemento per mc"), Category("A) Generale")]public double CementoMin { 
            get { return getVarD("CementoMin"); } 
            set { setVar("CementoMin", value); } }
        [DisplayName("Rapporto acqua cemento"),Description("Rapporto acqua cemento massimo A/C"), Category("A) Generale")]public double ACmax { 
            get { return getVarD("ACmax"); } 
            set { setVar("ACmax", value); } }
        [Editor(typeof(pellelixFindObjectEditor), typeof(UITypeEditor)), Description("Calcestruzzo"), Category("A) Generale")]public String Calcestruzzo { 
            get { return getVarS("Calcestruzzo"); } 
            set { setVar("Calcestruzzo", value); } }
        /// <summary>
        /// There is no setter, so the grid shows Rck read-only. It changes only through
        /// onChangeCls.
        /// </summary>
        [Description("Resistenza caratteristica"), Category("A) Generale")]public String Rck { 
            get { return getVarS("Rck"); } 
        }
    }
}
