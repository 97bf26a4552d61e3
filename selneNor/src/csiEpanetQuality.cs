/*
 * One water quality record of type 1110 is kept per network element, holding initial quality,
 * source quality, a time pattern name and a source type. add works as an upsert keyed on the
 * Element value, so adding a source again updates the existing record instead of creating a second
 * one. In the property grid, SourceType is limited to the solver's list of quality source types,
 * and TimePattern is picked from pattern records through find.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    public class csiEpanetQuality : csiObject
    {
        public csiEpanetQuality(csiComponent component) : base(component, 0) { }
        public csiEpanetQuality(csiComponent component, int index) : base(component, index) { }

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
            return "EpanetQuality";
        }

        public override string objectListName()
        {
            return "EpanetQuality";
        }

        public override int csiType()
        {
            return 1110;
        }

        public override int getIcon(int mode)
        {
            return 270;
        }
        public static csiEpanetQuality add(csiComponent component, string Element, double InitialQuality, double SourceQuality, string TimePattern, string SourceType)
        {
            // Looks for an existing type 1110 record whose Element matches; null means none exists
            // yet, and a new one is created.
            csiEpanetQuality epanetquality = (csiEpanetQuality)component.getObject(1110, "Element", Element);
            if (Equals(epanetquality, null))
            {
                epanetquality = new csiEpanetQuality(component);
                epanetquality.createDataRow();
                epanetquality.setDefault();
                epanetquality.Element = Element;
                epanetquality.InitialQuality = InitialQuality;
                epanetquality.SourceQuality = SourceQuality;
                epanetquality.TimePattern = TimePattern;
                epanetquality.SourceType = SourceType;
                // Registering the record makes it visible to later lookups by Element.
                component.addNewObject(epanetquality);
            }
            else
            {
                // On update, a zero InitialQuality is treated as not given: with a stored 0.5, a
                // call with 0 keeps 0.5, while a call with 0.8 replaces it. The other three fields
                // are always overwritten.
                if (InitialQuality != 0)
                    epanetquality.InitialQuality = InitialQuality;
                epanetquality.SourceQuality = SourceQuality;
                epanetquality.TimePattern = TimePattern;
                epanetquality.SourceType = SourceType;
            }
            return epanetquality;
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
        [DisplayName("Initial Quality")]
        [Description("Initial Quality")]
        [Category("A) Generale")]
        public double InitialQuality
        {
            get { return getVarD("InitialQuality"); }
            set { setVar("InitialQuality", value); }
        }
        [DisplayName("Source Quality")]
        [Description("Source Quality")]
        [Category("A) Generale")]
        public double SourceQuality
        {
            get { return getVarD("SourceQuality"); }
            set { setVar("SourceQuality", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Time Pattern")]
        [Description("Time Pattern")]
        [Category("A) Generale")]
        public string TimePattern
        {
            get { return getVarS("TimePattern"); }
            set { setVar("TimePattern", value); }
        }
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Source Type")]
        [Description("Source Type")]
        [Category("A) Generale")]
        public string SourceType
        {
            // The first entry of the solver's source type list is passed to getCheckString as the
            // default for this field.
            get { return getCheckString("SourceType", selviRen.EPANET._ListofSourceTypeQuality[0]); }
            set { setVar("SourceType", value); }
        }
        /// <summary>
        /// Element passes through unchanged. TimePattern opens a selector over type 1111 pattern
        /// records and returns the chosen Name, or the current value when the result is null.
        /// </summary>
        public override string find(System.Object sender, string varname, string value)
        {
            if (varname.Equals("Element"))
            {
                return value;
            }
            else if (varname.Equals("TimePattern"))
            {
                csiEpanetPattern pattern = (csiEpanetPattern)csiActionCommand.SelectByListEditor(component, this, "Seleziona pattern", 1111, "", true);
                if (!Equals(pattern, null))
                    return pattern.Name;
                else
                    return value;
            }
            else
                return value;
        }
        /// <summary>
        /// Backs the SourceType drop-down; because the standard values are exclusive, the grid
        /// accepts only entries from the list.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only SourceType gets a list; for any other property, null means no standard
                // values are offered.
                if (context.PropertyDescriptor.Name.Equals("SourceType"))
                    return new StandardValuesCollection(selviRen.EPANET._ListofSourceTypeQuality);
                else
                    return null;
            }
        }
    }
}
