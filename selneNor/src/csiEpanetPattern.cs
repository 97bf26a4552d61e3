/*
 * Named solver time patterns are stored as records of type 1111, and each record's Parameters
 * field holds all of its multipliers as one semicolon-separated string. fill turns the solver's
 * pattern rows into these records and merges consecutive rows that share an ID. save clears the
 * solver's pattern list and rebuilds it from the records in rows of six multipliers. Demand, head
 * and quality records refer to a pattern by its Name, which is chosen through a list selector over
 * type 1111. Because save discards the rows the solver already held, every pattern must exist as a
 * record before save runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    public class csiEpanetPattern : csiObject
    {
        public csiEpanetPattern(csiComponent component) : base(component, 0) { }
        public csiEpanetPattern(csiComponent component, int index) : base(component, index) { }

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
            return "EpanetPattern";
        }

        public override string objectListName()
        {
            return "EpanetPattern";
        }

        public override int csiType()
        {
            return 1111;
        }

        public override int getIcon(int mode)
        {
            return 1142;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Creates one record, fills its data row with defaults and overwrites Name only when a
        /// non-empty name is given. It then stores Parameters as given and registers the record
        /// with the component.
        /// </summary>
        public static csiEpanetPattern add(csiComponent component, string Name, string Parameters)
        {
            csiEpanetPattern epanetpattern = new csiEpanetPattern(component, 0);
            epanetpattern.createDataRow();
            epanetpattern.setDefault();
            if (!Name.Equals(""))
                epanetpattern.Name = Name;
            epanetpattern.Parameters = Parameters;
            component.addNewObject(epanetpattern);
            return epanetpattern;
        }

        public static void fill(csiComponent component, List<selviRen.EPANET.Pattern> patterns)
        {
            string prevName = "";
            string lstPatterns = "";
            foreach (selviRen.EPANET.Pattern pattern in patterns)
            {
                // The empty-buffer test lets the first row start a group whatever its ID. Only
                // consecutive rows merge, so IDs A, A, B, A yield three records, two of them named
                // A.
                if (pattern.ID.Equals(prevName) || lstPatterns.Equals(""))
                {
                    if (!lstPatterns.Equals(""))
                        lstPatterns += ";";
                    lstPatterns += pattern.getParameters();
                    prevName = pattern.ID;
                }
                else
                {
                    // A new ID closes the current group: the joined parameters become a record
                    // under the previous ID, and the buffer then restarts with this row.
                    csiEpanetPattern.add(component, prevName, lstPatterns);
                    lstPatterns = "";
                    lstPatterns += pattern.getParameters();
                    prevName = pattern.ID;
                }
            }
            // Flushes the last group; an empty input list leaves the buffer empty and adds
            // nothing.
            if (!lstPatterns.Equals(""))
                csiEpanetPattern.add(component, prevName, lstPatterns);
        }

        public static void save(csiComponent component, selviRen.EPANET epanet)
        {
            epanet.patterns.Clear();
            csiObject[] objs = component.getObjects(1111);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiEpanetPattern epanetpattern = (csiEpanetPattern)obj;
                    string[] parameters = epanetpattern.Parameters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parameters != null && parameters.Length > 0)
                    {
                        // Up to six values fill one row, and the fixed array of six leaves the
                        // missing slots at zero, so 1;2;3 becomes 1, 2, 3, 0, 0, 0.
                        if (parameters.Length <= 6)
                        {
                            double[] lstMoltiplicatori = new double[6];
                            for (int i = 1; i <= parameters.Length; i++)
                                lstMoltiplicatori[i - 1] = Convert.ToDouble(parameters[i - 1]);
                            epanet.patterns.Add(new selviRen.EPANET.Pattern(epanetpattern.Name, lstMoltiplicatori[0], lstMoltiplicatori[1], lstMoltiplicatori[2], lstMoltiplicatori[3], lstMoltiplicatori[4], lstMoltiplicatori[5]));
                        }
                        else
                        {
                            // Longer lists split into full rows of six plus a remainder. For
                            // example, 14 values give intero 2 and resto 2, so the first two rows
                            // hold values 1-6 and 7-12.
                            int intero = parameters.Length / 6;
                            int resto = parameters.Length % 6;
                            for (int itr = 1; itr <= intero; itr++)
                                epanet.patterns.Add(new selviRen.EPANET.Pattern(epanetpattern.Name, Convert.ToDouble(parameters[(itr - 1) * 6]), Convert.ToDouble(parameters[(itr - 1) * 6 + 1]), Convert.ToDouble(parameters[(itr - 1) * 6 + 2]), Convert.ToDouble(parameters[(itr - 1) * 6 + 3]), Convert.ToDouble(parameters[(itr - 1) * 6 + 4]), Convert.ToDouble(parameters[(itr - 1) * 6 + 5])));
                            // The remainder becomes one last row padded with zeros, so values 13
                            // and 14 yield 13, 14, 0, 0, 0, 0 under the same pattern name.
                            if (resto > 0)
                            {
                                double[] lstMoltiplicatori = new double[6];
                                for (int i = 1; i <= resto; i++)
                                    lstMoltiplicatori[i - 1] = Convert.ToDouble(parameters[intero * 6 + (i - 1)]);
                                epanet.patterns.Add(new selviRen.EPANET.Pattern(epanetpattern.Name, lstMoltiplicatori[0], lstMoltiplicatori[1], lstMoltiplicatori[2], lstMoltiplicatori[3], lstMoltiplicatori[4], lstMoltiplicatori[5]));
                            }
                        }
                    }
                }
            }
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
