/*
 * Holds one named time pattern as a Name and a Parameters string edited through edsPatternEditor,
 * with add and getParametersRow working as in the time series class. save empties the pattern list
 * of the given SWMM object, then walks the component's objects of type 1014, splitting each
 * Parameters string on semicolons and parsing the numbers in groups of at most six.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// csIdrico Stand Alone Library
    /// csiSwmmTimePattern Class
    /// </summary>
    public class csiSwmmTimePattern : csiObject
    {

        #region Constructors
        public csiSwmmTimePattern(csiComponent component)
            : base(component, 0)
        {
        }

        public csiSwmmTimePattern(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiSwmmTimePattern(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        #endregion


        #region setDefault
        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion

        #region init
        public override void init()
        {
            base.init();

        }
        #endregion


        #region objectName - objectListName
        public override string objectName()
        {
            return "SwmmTimePattern";
        }
        public override string objectListName()
        {
            return "SwmmTimePattern";
        }
        #endregion

        #region csiType
        public override int csiType()
        {
            return 1014;
        }
        #endregion

        #region getIcon
        public override int getIcon(int mode)
        {
            return 1142;
        }
        #endregion

        #region getCheck
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        #endregion



        /// <summary>
        /// The data row is created before setDefault and the setters, and the object is handed to
        /// the component last; an empty Name keeps the default name.
        /// </summary>
        public static csiSwmmTimePattern add(csiComponent component, string Name, string Parameters)
        {
            csiSwmmTimePattern tp = new csiSwmmTimePattern(component);
            tp.createDataRow();
            tp.setDefault();

            //Set other parameters
            if (!Name.Equals(""))
                tp.Name = Name;
            tp.Parameters = Parameters;
            //Add the new object
            component.addNewObject(tp);
            return tp;
        }
        /// <summary>
        /// Strips every square bracket from Parameters, so "[1;2;3]" becomes "1;2;3".
        /// </summary>
        public string getParametersRow()
        {
            var ret = Parameters;
            ret = ret.Replace("[", "");
            ret = ret.Replace("]", "");
            return ret;
        }

        public static void fill(csiComponent component, List<SWMM.Pattern> patterns)
        {

        }

        /// <summary>
        /// The list is cleared before anything else, so it ends empty when getObjects returns null.
        /// Each returned object is cast to csiSwmmTimePattern, which throws InvalidCastException if
        /// an object of another type comes back.
        /// </summary>
        public static void save(csiComponent component, SWMM swmm)
        {
            swmm.patterns.Clear();
            csiObject[] objs = component.getObjects(1014);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiSwmmTimePattern sw = (csiSwmmTimePattern)obj;
                    //1 2 3 4
                    string[] fields = sw.Parameters.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields != null && fields.Length > 0)
                    {
                        // One pattern per object, its type told by the count of multipliers: 12 monthly,
                        // 7 daily, else hourly
                        SWMM.Pattern p = new SWMM.Pattern(sw.Name, fields.Length == 12 ? "MONTHLY" : fields.Length == 7 ? "DAILY" : "HOURLY");
                        swmm.patterns.Add(p);
                        // Up to six fields fill the array from slot 0; slots with no field stay 0.
                        if (fields.Length <= 6)
                        {
                            double[] f = new double[6];
                            for (var r = 1; r <= fields.Length; r++)
                                f[r - 1] = Convert.ToDouble(fields[r - 1]);
                            p.Multiplier.AddRange(new ArraySegment<double>(f, 0, fields.Length));
                        }
                        else
                        {
                            // With more than six fields, n walks the groups of six and e counts the
                            // fields in each group; the last group may hold fewer than six. For
                            // 14 fields, groups 0 and 1 hold six fields and group 2 holds two.
                            for (var n = 0; n * 6 < fields.Length; n++)
                            {
                                var e = Math.Min(6, fields.Length - n * 6);
                                double[] f = new double[6];
                                for (var r = 1; r <= e; r++)
                                    f[r - 1] = Convert.ToDouble(fields[n * 6 + (r - 1)]);
                                p.Multiplier.AddRange(new ArraySegment<double>(f, 0, e));
                            }
                        }
                    }
                }
            }
        }

        [System.ComponentModel.DisplayName("Name")]
        [System.ComponentModel.Description("Name")]
        [System.ComponentModel.Category("A) Generale")]
        public string Name
        {
            get { return getVarS("Name"); }
            set { setVar("Name", value); }
        }

        [System.ComponentModel.Editor(typeof(edsPatternEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Parameters")]
        [System.ComponentModel.Description("Parameters")]
        [System.ComponentModel.Category("A) Generale")]
        public string Parameters
        {
            get { return getVarS("Parameters"); }
            set { setVar("Parameters", value); }
        }
    }
}
