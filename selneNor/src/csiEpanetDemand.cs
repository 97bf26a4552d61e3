/*
 * Node demands for the solver are held as records of type 1109, each naming a network element by
 * tag, with a base demand, a pattern name and a category. add always creates a new record, so
 * repeated calls for one element give several demands. save clears the solver's demand list and
 * rebuilds it, resolving each element tag to a node ID and skipping tags that do not resolve. find
 * serves the property grid's lookup editor and offers pattern records for DemandPattern.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    public class csiEpanetDemand : csiObject
    {
        public csiEpanetDemand(csiComponent component) : base(component, 0) { }
        public csiEpanetDemand(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "EpanetDemand";

        }

        public override string objectListName()
        {
            return "EpanetDemands";
        }

        public override int csiType()
        {
            return 1109;
        }

        public override int getIcon(int mode)
        {
            return 1204;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Makes no lookup on Element, unlike the quality records, so duplicates are kept as
        /// separate demands.
        /// </summary>
        public static csiEpanetDemand add(csiComponent component, string Element, double BaseDemand, string DemandPattern, string Category)
        {
            csiEpanetDemand epaneddemand = new csiEpanetDemand(component);
            epaneddemand.createDataRow();
            epaneddemand.setDefault();
            epaneddemand.Element = Element;
            epaneddemand.BaseDemand = BaseDemand;
            epaneddemand.DemandPattern = DemandPattern;
            epaneddemand.Category = Category;
            component.addNewObject(epaneddemand);
            return epaneddemand;
        }

        public static void save(csiComponent component, selviRen.EPANET epanet)
        {
            // Clearing first makes the records the only source of demands; any solver demand
            // without a matching record is dropped.
            epanet.demands.Clear();
            csiObject[] objs = component.getObjects(1109);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiEpanetDemand epanetdemand = (csiEpanetDemand)obj;
                    // Element stores the element's tag, not its solver ID. An empty result means
                    // no node carries that tag, and the record is left out without notice.
                    string IdNode = epanet.findIDNodeByTag(epanetdemand.Element);
                    if (!IdNode.Equals(""))
                        epanet.demands.Add(new selviRen.EPANET.Demand(IdNode, epanetdemand.BaseDemand, epanetdemand.DemandPattern, epanetdemand.Category));
                }
            }
        }
        // --------------------- PROPRIETA'
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Element")]
        [Description("Element")]
        [Category("A) Generale")]
        public string Element
        {
            get { return getVarS("Element"); }
            set { setVar("Element", value); }
        }
        [DisplayName("Base Demand")]
        [Description("Base Demand")]
        [Category("A) Generale")]
        public double BaseDemand
        {
            get { return getVarD("BaseDemand"); }
            set { setVar("BaseDemand", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Demand Pattern")]
        [Description("Demand Pattern")]
        [Category("A) Generale")]
        public string DemandPattern
        {
            get { return getVarS("DemandPattern"); }
            set { setVar("DemandPattern", value); }
        }
        [DisplayName("Category")]
        [Description("Category")]
        [Category("A) Generale")]
        public string Category
        {
            get { return getVarS("Category"); }
            set { setVar("Category", value); }
        }
        /// <summary>
        /// Returns the value to put in the edited field. Element keeps its value unchanged, while
        /// DemandPattern opens a selector over pattern records.
        /// </summary>
        public override string find(System.Object sender, string varname, string value)
        {
            if (varname.Equals("Element"))
            {
                return value;
            }
            else if (varname.Equals("DemandPattern"))
            {
                // The selector lists type 1111 objects, so the result is cast to the pattern
                // class, and its Name is what the demand stores.
                csiEpanetPattern pattern = (csiEpanetPattern)csiActionCommand.SelectByListEditor(component, this, "Seleziona pattern", 1111, "", true);
                // When nothing is chosen, the result is null; the static Equals compares it
                // without dereferencing, and the field keeps its current value.
                if (!Equals(pattern, null))
                    return pattern.Name;
                else
                    return value;
            }
            else
                return value;
        }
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
