/*
 * Holds the inputs of a T-shaped reinforced concrete section check: overall base and height,
 * flange and web thickness, tension and compression bars, and the cover on each face. Values live
 * in the item's variable store through getVarD, setVar and setVarRange. The bar objects are
 * returned as expandable objects so the property grid can edit them.
 */
using System;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class selviRenSezTCA : selviRenVerCA
    {
        public selviRenSezTCA(zenlelixComponent component) : base(component,0) { }
        public selviRenSezTCA(zenlelixComponent component, int index) : base(component, index) {}
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Defaults to a 30 by 60 section with a cover of 3 on the tension and compression
            // faces.
            Base = 30;
            Altezza= 60;
            c= 3.0;
            c2= 3.0;
        }
        public override int getIcon(int mode)
        {
            return 1147;
        }
        /// <summary>
        /// Base and Altezza are limited to 10 through 200 through setVarRange in their setters,
        /// rather than plain setVar.
        /// </summary>
        [SdM(uSdM.cm,uSdM.inch), Range("[10;200]"),
                Description("Base sezione"), Category("D) Geometria")]
        public double Base
        {
            get { return getVarD("Base"); }
            set { setVarRange("Base", value); }
        }
        [SdM(uSdM.cm,uSdM.inch), Range("[10;200]"),
                Description("Altezza sezione"), Category("D) Geometria")]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVarRange("Altezza", value); }
        }
        /// <summary>
        /// Flange and web thickness are stored with plain setVar, so no range applies to them.
        /// </summary>
        [SdM(uSdM.cm,uSdM.inch), DisplayName("Spessore ala"),
                Description("Spessore ala"), Category("D) Geometria")]
        public double s_ala
        {
            get { return getVarD("s_ala"); }
            set { setVar("s_ala", value); }
        }
        [SdM(uSdM.cm,uSdM.inch), DisplayName("Spessore nervatura"),
                Description("Spessore nervatura"), Category("D) Geometria")]
        public double s_nervatura
        {
            get { return getVarD("s_nervatura"); }
            set { setVar("s_nervatura", value); }
        }
        [SdM(uSdM.cmq,uSdM.cmq), TypeConverter(typeof(ExpandableObjectConverter)),
                DisplayName("Area di ferro tesa"),
                Description("Area di ferro tesa"), Category("E) Armature")]
        public zenlelixFerriCA Aft
        {
            // Always returns iAft; the empty setter keeps the grid from replacing the object, so
            // edits go to the bar object itself.
            get
            {
                if (!iAft._ferri.Equals(""))
                    return iAft;
                string ss = getVarS("Aft");
                if (ss.Equals("0"))
                    ss = "";
                return iAft;
            }
            set { }
        }
        [SdM(uSdM.cmq,uSdM.cmq), TypeConverter(typeof(ExpandableObjectConverter)),
                DisplayName("Area di ferro compressa"),
                Description("Area di ferro compressa"), Category("E) Armature")]
        public zenlelixFerriCA Afc
        {
            // Same as Aft, for the compression bars held in iAfc.
            get
            {
                if (!iAfc._ferri.Equals(""))
                    return iAfc;
                string ss = getVarS("Afc");
                if (ss.Equals("0"))
                    ss = "";
                return iAfc;
            }
            set { }
        }
        /// <summary>
        /// Both covers are stored without range checks; c applies to the tension face and c2 to the
        /// compression face.
        /// </summary>
        [SdM(uSdM.cm,uSdM.inch), DisplayName("copriferro in zona tesa"),
                Description("Copriferro in zona tesa"), Category("D) Geometria")]
        public double c
        {
            get { return getVarD("c"); }
            set { setVar("c", value); }
        }
        [SdM(uSdM.cm,uSdM.inch), DisplayName("copriferro in zona compressa"),
                Description("Copriferro in zona compressa"), Category("D) Geometria")]
        public double c2
        {
            get { return getVarD("c2"); }
            set { setVar("c2", value); }
        }
    }
}
