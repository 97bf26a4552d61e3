/*
 * Converts a point between WGS84 latitude and longitude and UTM northing, easting and zone,
 * keeping every value in the base object's named variables. Trasformazione chooses the direction,
 * and setting it writes sample starting values into that direction's input fields. ExecuteAction
 * passes action 99 to recalc with the edited property's name, and recalc converts only when that
 * name is "@calc". It calls GIS.LLtoUTM or GIS.UTMtoLL and writes the outputs back through the
 * properties, where E and N pass through checkRange.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using static selbeZa.core.GIS;




namespace selbeZa
{
    public class csiCalcConversioniGeo : csiObject
    {
        /// <summary>
        /// The order matters: the first entry is the fallback that the Trasformazione getter passes
        /// to getCheckString.
        /// </summary>
        private static string[] _ListofTipoTrasformazione = { "WGS84.LatLon->UTM", "WGS84.UTM->LatLon" };
        const string catGenerale = "A) Generale";
        const string catLatLon = "B) Latitudine e longitudine";
        const string catUTM = "C) UTM N,E";
        ConversioneWGS84 conv;
        geoPoint3D geoP;

        /// <summary>
        /// This constructor uses index 0 and, unlike the other two, does not call init.
        /// </summary>
        public csiCalcConversioniGeo(csiComponent component) : base(component,0)
        {

        }

        public csiCalcConversioniGeo(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcConversioniGeo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {

        }

        public override string objectName()
        {
            return "CalcConversioniGeo";
        }


        public override int csiType()
        {
            return 3319;
        }

        public override int getIcon(int mode)
        {
            return 457;
        }

        public override bool isSingle() { return true; }

        public override bool isCalcObj() { return true; }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string callerView = component.getCommandKey(getCommands(), action);
            // param3 is passed on unchanged, so only a caller that sends "@calc" makes recalc
            // convert anything.
            if (action == 99)
            {
                //la variabile param3 è la proprietà modificata nel PropertyGrid. Il suo valore può dire cosa ricalcolare.
                recalc(param3);
                return true;
            }
           return base.ExecuteAction(sender, action, param1, param2, param3);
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only a property named "Trasformazione" gets the list of directions; any other
                // property using this converter gets null.
                if (context.PropertyDescriptor.Name == "Trasformazione")
                    return new TypeConverter.StandardValuesCollection(_ListofTipoTrasformazione);

                return null;
            }
        }

        /// <summary>
        /// Only the chosen direction's input fields are overwritten; the other direction's values
        /// and WGS84_Zone keep what they held. The N and E samples go through the range-checked
        /// setters, so they are stored only if checkRange accepts them.
        /// </summary>
        void onChangeTrasformazione()
        {
            switch (Trasformazione)
            {
                case "WGS84.LatLon->UTM":
                    {
                        WGS84_Lat = 40.86;
                        WGS84_Lon = 19.33;
                        break;
                    }
                case "WGS84.UTM->LatLon":
                    {
                        WGS84_N = 100000;
                        WGS84_E = 900000;
                        break;
                    }
            }
        }
        public override bool recalc(string name)
        {
            // Any other name, such as that of a single edited field, leaves every value unchanged.
            if(name.Equals("@calc"))
            {
                if (Trasformazione.Equals("WGS84.LatLon->UTM"))
                {
                    double N = 0, E = 0;
                    string zone = "";

                    // The zone comes back as a string and is stored as given, so the reverse
                    // conversion can read it again from WGS84_Zone.
                    GIS.LLtoUTM(WGS84_Lat, WGS84_Lon,  out N, out E, out zone);
                    WGS84_N = N;
                    WGS84_E = E;
                    WGS84_Zone = zone;
                }
                else if(Trasformazione.Equals("WGS84.UTM->LatLon"))
                {
                    double lat = 0, lon = 0;

                    // The zone string is read exactly as stored or typed, together with the
                    // current N and E.
                    GIS.UTMtoLL(WGS84_N, WGS84_E, WGS84_Zone, out lat, out lon);
                    WGS84_Lat = lat;
                    WGS84_Lon = lon;
                }
            }
            return true;
        }
        [DisplayName("Trasformazione")]
        [Description("Tipo di conversione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Trasformazione
        {
            get { return getCheckString("Trasformazione", _ListofTipoTrasformazione[0]); }
            // Every assignment, even of the same direction, calls onChangeTrasformazione and
            // overwrites any input typed before it.
            set { setVar("Trasformazione", value); onChangeTrasformazione(); }
        }
        [DisplayName("Latitudine")]
        [Description("WGS84 Latitudine")]
        [Category(catLatLon)]
        public double WGS84_Lat
        {
            set { setVar("WGS84_Lat", value); }
            get { return getVarD("WGS84_Lat"); }
        }
        [DisplayName("Longitudine")]
        [Description("WGS84 Longitudine")]
        [Category(catLatLon)]
        public double WGS84_Lon
        {
            set { setVar("WGS84_Lon", value); }
            get { return getVarD("WGS84_Lon"); }
        }
        [DisplayName("Zona")]
        [Description("WGS84 Zona")]
        [Category(catUTM)]
        public string WGS84_Zone
        {
            set { setVar("WGS84_Zone", value); }
            get { return getVarS("WGS84_Zone"); }
        }
        [DisplayName("E")]
        [Description("WGS84 E")]
        [Category(catUTM)]
        public double WGS84_E
        {
            get { return getVarD("WGS84_E"); }
            // When checkRange rejects the value, the previous E stays stored and showRange is
            // called instead, so a conversion result can be silently left out.
            set { if (checkRange("WGS84_E", value)) setVar("WGS84_E", value); else showRange("WGS84_E"); }
        }
        [DisplayName("N")]
        [Description("WGS84 N")]
        [Category(catUTM)]
        public double WGS84_N
        {
            get { return getVarD("WGS84_N"); }
            // Same rule as E: a rejected N keeps the old value and only triggers showRange.
            set { if (checkRange("WGS84_N", value)) setVar("WGS84_N", value); else showRange("WGS84_N"); }
        }

    }
}
