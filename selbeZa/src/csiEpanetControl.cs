/*
 * Solver control rules are stored as records of type 1113. Each record holds a type chosen from
 * the solver's list of control types, plus free description text edited in a multi-line editor.
 * add creates and registers a new record on every call, with no check for duplicates.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiEpanetControl : csiObject
    {
        public csiEpanetControl(csiComponent component) : base(component, 0) { }
        public csiEpanetControl(csiComponent component, int index) : base(component, index) { }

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
            return "EpanetControl";
        }

        public override string objectListName()
        {
            return "EpanetControl";
        }

        public override int csiType()
        {
            return 1113;
        }

        public override int getIcon(int mode)
        {
            return 270;
        }
        /// <summary>
        /// Fills defaults first, so the given Type and Description are applied over them.
        /// </summary>
        public static csiEpanetControl add(csiComponent component, string Type, string Description)
        {
            csiEpanetControl epanetControl = new csiEpanetControl(component, 0);
            epanetControl.createDataRow();
            epanetControl.setDefault();
            epanetControl.Type=Type;
            epanetControl.Description=Description;
            component.addNewObject(epanetControl);
            return epanetControl;
        }

        // --------------------- PROPRIETA'
        [DisplayName("Type")]
        [Description("Type")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Type
        {
            // The first control type in the solver's list is passed to getCheckString as the
            // default for this field.
            get { return getCheckString("Type",selbeZa.EPANET._ListofControlTypes[0]); }
            set { setVar("Type", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Description")]
        [Description("Description")]
        [Category("A) Generale")]
        public string Description
        {
            get { return getVarS("Description"); }
            set { setVar("Description", value); }
        }
        /// <summary>
        /// Backs the Type drop-down with the solver's control type list; because the values are
        /// exclusive, the grid accepts only entries from that list.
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
                // Other properties get null, meaning no standard values are offered.
                if (context.PropertyDescriptor.Name.Equals("Type"))
                    return new StandardValuesCollection(selbeZa.EPANET._ListofControlTypes);
                else
                    return null;
            }
        }
    }
}
