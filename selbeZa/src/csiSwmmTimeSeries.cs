/*
 * Holds one named time series as two stored variables: Name, and a Parameters string edited
 * through edsTimeSeriesEditor. The static add builds and registers a new object in a fixed order,
 * and getParametersRow gives back Parameters without square brackets.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// csIdrico Stand Alone Library
    /// csiSwmmTimeSeries Class
    /// </summary>
    public class csiSwmmTimeSeries : csiObject
    {

        #region Constructors
        public csiSwmmTimeSeries(csiComponent component)
            : base(component, 0)
        {
        }

        public csiSwmmTimeSeries(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Unlike the three-argument constructor of csiCalcSollevamentoFogna, this one never calls
        /// init, whatever bInit holds.
        /// </summary>
        public csiSwmmTimeSeries(csiComponent component, int index, bool bInit)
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
            return "SwmmTimeSeries";
        }
        public override string objectListName()
        {
            return "SwmmTimeSeries";
        }
        #endregion

        #region csiType
        public override int csiType()
        {
            return 1015;
        }
        #endregion

        #region getIcon
        public override int getIcon(int mode)
        {
            return 85;
        }
        #endregion

        #region getCheck
        /// <summary>
        /// Every mode passes, so neither an empty nor a repeated Name is rejected.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        #endregion



        /// <summary>
        /// createDataRow runs before setDefault and the setters, and addNewObject comes last, so
        /// the component receives the object with its values already written. An empty Name keeps
        /// whatever name setDefault left.
        /// </summary>
        public static csiSwmmTimeSeries add(csiComponent component, string Name, string Parameters)
        {
            csiSwmmTimeSeries ts = new csiSwmmTimeSeries(component);
            ts.createDataRow();
            ts.setDefault();

            //Set other parameters
            if (!Name.Equals(""))
                ts.Name = Name;
            ts.Parameters = Parameters;
            //Add the new object
            component.addNewObject(ts);
            return ts;
        }
        /// <summary>
        /// Removes every '[' and ']' wherever they occur and keeps all other characters, so "[1;2]"
        /// becomes "1;2".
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

        public static void save(csiComponent component, SWMM swmm)
        {
        }

        [System.ComponentModel.DisplayName("Name")]
        [System.ComponentModel.Description("Name")]
        [System.ComponentModel.Category("A) Generale")]
        public string Name
        {
            get { return getVarS("Name"); }
            set { setVar("Name", value); }
        }

        [System.ComponentModel.Editor(typeof(edsTimeSeriesEditor), typeof(UITypeEditor))]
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
