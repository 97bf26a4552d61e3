/*
 * Records one computed point of a free-surface flow profile and reads depth back along the
 * profile. The static add builds a row, applies defaults, stores the eight values under matching
 * keys and registers the point with the component. geth later fetches every object of this type
 * from that same component and interpolates linearly between consecutive ones, so the order in
 * which points were added defines the segments.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class csiPrfCorData : csiObject
	{
	/// <summary>
	/// The index defaults to 0 here; the other overloads pass the caller's index to the base.
	/// </summary>
	public csiPrfCorData(csiComponent component) : base(component, 0)
	{
	}

	public csiPrfCorData(csiComponent component, int index) : base(component, index)
	{
	}

	public csiPrfCorData(csiComponent component, int index, bool bInit) : base(component, index)
	{
	}

	public override bool extendedProperties()
	{
		return false;
		}

	public override string objectName()
	{
		return "PrfCorData";
		}

	public override int csiType()
	{
		return iTypes.PrfCorData;
		}

        public static csiPrfCorData add(csiComponent component,double h, double H, double DH, double J, double Jm, double DS, double S, double M)
        {
            csiPrfCorData prfCorData = new csiPrfCorData(component);
            prfCorData.createDataRow();
            // setDefault runs before the setVar calls, so the passed values are the ones left
            // under these eight keys; the object is added to the component only after it is
            // filled.
            prfCorData.setDefault();
            prfCorData.setVar("h", h);
            prfCorData.setVar("H", H);
            prfCorData.setVar("DH", DH);
            prfCorData.setVar("J", J);
            prfCorData.setVar("Jm", Jm);
            prfCorData.setVar("DS", DS);
            prfCorData.setVar("S", S);
            prfCorData.setVar("M", M);
            component.addNewObject(prfCorData);
            return prfCorData;
        }


        /// <summary>
        /// Returns 0 when the component holds fewer than two points or when S lies outside every
        /// segment; if S falls in several segments, the last one in list order wins because each
        /// match overwrites h.
        /// </summary>
        public static double geth(csiComponent component, double S)
        {
            double h = 0;
            csiObject[] objects = component.getObjects(iTypes.PrfCorData);
            if ((objects != null) && (objects.Length > 1))
            {
                csiPrfCorData pp0 = objects[0] as csiPrfCorData;
                // i runs from 2 to Length, so pp1 walks indices 1 to Length-1 while pp0 trails one
                // behind, covering each adjacent pair once.
                for (int i = 2; i <= objects.Length; i++)
                {
                    csiPrfCorData pp1 = objects[i - 1] as csiPrfCorData;
                    double Dh = pp1.h - pp0.h;
                    double DS = pp1.S - pp0.S;
                    // Segments are accepted whichever way the abscissa runs. Example: points (S=0,
                    // h=1) then (S=10, h=2) give, for S=4, h = 1 + 1/10*4 = 1.4; listed in
                    // reverse, Dh=-1 and DS=-10 give 1 + (-1)/(-10)*4 = 1.4, measured from the
                    // other end.
                    if (DS > 0)
                    {
                        if ((S >= pp0.S) && (S <= pp1.S))
                        { h = pp0.h + Dh / DS * (S - pp0.S); }
                    }
                    else if (DS < 0)
                    {
                        if ((S >= pp1.S) && (S <= pp0.S))
                        { h = pp1.h + Dh / DS * (S - pp1.S); }
                    }
                    pp0 = pp1;
                }
            }
            return h;
        }


        /// <summary>
        /// Each property returns the value stored by add under the key of the same name; none has a
        /// setter, so a point's values do not change through these properties once it is added.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)] 
        [Description("tirante idrico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double h
        {
            get
            { return getVarD("h"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("carico totale")]
        [Category("A) Generale")]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get
            { return getVarD("H"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("variazione del carico totale")]
        [Category("A) Generale")]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            get
            { return getVarD("DH"); }
        }

        [Description("cadente")]
        [Category("A) Generale")]
        [Decimal(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double J
		{
			get
            { return getVarD("J"); }
		}

        [Description("cadente media")]
        [Category("A) Generale")]
        [Decimal(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Jm
        {
            get
            { return getVarD("Jm"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("variazione di ascissa")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DS
        {
            get
            { return getVarD("DS"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("ascissa")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double S
        {
            get
            { return getVarD("S"); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Description("quantità di moto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double M
        {
            get
            { return getVarD("M"); }
        }
    }
}
