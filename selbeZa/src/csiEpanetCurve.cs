/*
 * Solver curves are stored as records of type 1112, each holding a name and its points flattened
 * into one semicolon-separated string. fill walks the solver's curve rows, which come one point
 * per row, and merges consecutive rows with the same ID into one record, writing each point as X
 * then Y.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiEpanetCurve : csiObject
    {
        public csiEpanetCurve(csiComponent component) : base(component, 0) { }
        public csiEpanetCurve(csiComponent component, int index) : base(component, index) { }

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
            return "EpanetCurve";
        }

        public override string objectListName()
        {
            return "EpanetCurve";
        }

        public override int csiType()
        {
            return 1112;
        }

        public override int getIcon(int mode)
        {
            return 1250;
        }
        /// <summary>
        /// Name is set only when non-empty; otherwise the record keeps what setDefault left.
        /// Parameters is stored as given.
        /// </summary>
        public static csiEpanetCurve add(csiComponent component, string Name, string Parameters)
        {
            csiEpanetCurve epanetcurve = new csiEpanetCurve(component, 0);
            epanetcurve.createDataRow();
            epanetcurve.setDefault();
            if (!Name.Equals(""))
                epanetcurve.Name = Name;
            epanetcurve.Parameters = Parameters;
            component.addNewObject(epanetcurve);
            return epanetcurve;
        }

        public static void fill(csiComponent component, List<selbeZa.EPANET.Curve> curves)
        {
            string prevName = "";
            string lstPatterns = "";
            foreach (selbeZa.EPANET.Curve curve in curves)
            {
                // The empty-buffer test lets the first row open a group. Only adjacent rows with
                // the same ID merge, so rows of one ID that are spread apart produce separate
                // records with the same name.
                if (curve.ID.Equals(prevName) || lstPatterns.Equals(""))
                {
                    if (!lstPatterns.Equals(""))
                        lstPatterns += ";";
                    // Points alternate X and Y, so points (0, 50) and (10, 40) of one curve become
                    // 0;50;10;40.
                    lstPatterns += curve.X + ";" + curve.Y;
                    prevName = curve.ID;
                }
                else
                {
                    // A new ID closes the previous curve, which is saved under the previous ID,
                    // and the buffer then restarts with this point.
                    csiEpanetCurve.add(component, prevName, lstPatterns);
                    lstPatterns = "";
                    lstPatterns += curve.X + ";" + curve.Y;
                    prevName = curve.ID;
                }
            }
            // Saves the last curve; an empty list adds nothing.
            if (!lstPatterns.Equals(""))
                csiEpanetCurve.add(component, prevName, lstPatterns);
        }
        // --------------------- PROPRIETA'
        [DisplayName("Name")]
        [Description("Name")]
        [Category("A) Generale")]
        public string Name
        {
            get { return getVarS("Name"); }
            set { setVar("Name", value); }
        }
        [DisplayName("Parameters")]
        [Description("Parameters")]
        [Category("A) Generale")]
        public string Parameters
        {
            get { return getVarS("Parameters"); }
            set { setVar("Parameters", value); }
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
