/*
 * Head patterns are assigned to reservoirs through records of type 1115, each pairing an element
 * tag with a pattern name. Unlike the other savers, save does not rebuild a list. It looks up each
 * reservoir already in the solver model and overwrites its Pattern, so reservoirs must be loaded
 * before save runs. Reservoirs without a record keep whatever pattern they had.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    public class csiEpanetHead : csiObject
    {
        public csiEpanetHead(csiComponent component) : base(component, 0) { }
        public csiEpanetHead(csiComponent component, int index) : base(component, index) { }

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
            return "EpanetHead";

        }

        public override string objectListName()
        {
            return "EpanetHeads";
        }

        public override int csiType()
        {
            return 1115;
        }

        public override int getIcon(int mode)
        {
            return 1136;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Always creates a new record; when two records name one element, both apply in save, and
        /// the later one in the order getObjects returns wins.
        /// </summary>
        public static csiEpanetHead add(csiComponent component, string Element, string HeadPattern)
        {
            csiEpanetHead epaneddemand = new csiEpanetHead(component);
            epaneddemand.createDataRow();
            epaneddemand.setDefault();
            epaneddemand.Element = Element;
            epaneddemand.HeadPattern = HeadPattern;
            component.addNewObject(epaneddemand);
            return epaneddemand;
        }

        public static void save(csiComponent component, selviRen.EPANET epanet)
        {
            // Nothing is cleared first, so a pattern set by an earlier save stays on the reservoir
            // even if its record is later removed.
            csiObject[] objs = component.getObjects(1115);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiEpanetHead epanetdemand = (csiEpanetHead)obj;
                    // An empty node ID means the tag matches no node, and the record is skipped.
                    string IdNode = epanet.findIDNodeByTag(epanetdemand.Element);
                    if (!IdNode.Equals(""))
                    {
                        // Only a node found as a reservoir receives the pattern; when
                        // findReservoir returns null, the record is ignored.
                        selviRen.EPANET.Reservoir epanetreservoir = epanet.findReservoir(IdNode);
                        if (epanetreservoir != null)
                            epanetreservoir.Pattern = epanetdemand.HeadPattern;
                    }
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
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Head Pattern")]
        [Description("Head Pattern")]
        [Category("A) Generale")]
        public string HeadPattern
        {
            get { return getVarS("HeadPattern"); }
            set { setVar("HeadPattern", value); }
        }
        /// <summary>
        /// Element passes through unchanged. HeadPattern opens a selector over pattern records and
        /// stores the chosen Name, keeping the current value when nothing comes back.
        /// </summary>
        public override string find(System.Object sender, string varname, string value)
        {
            if (varname.Equals("Element"))
            {
                return value;
            }
            else if (varname.Equals("HeadPattern"))
            {
                // The cast relies on the selector being limited to type 1111, the pattern records.
                csiEpanetPattern pattern = (csiEpanetPattern)csiActionCommand.SelectByListEditor(component, this, "Seleziona pattern", 1111, "", true);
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
