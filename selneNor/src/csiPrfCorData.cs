/*
 * Stores one row of a computed flow profile as a component object. The static add factory creates
 * the object, prepares its data row, applies defaults, writes the eight supplied values under
 * string keys and registers the object with the component. The read-only properties read those
 * same keys back through getVarD, and their attributes give the property grid its units,
 * descriptions, category and shown decimals.
 */
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class csiPrfCorData : csiObject
    {

        public csiPrfCorData(csiComponent component) : base(component, 0)
        {
        }

        public csiPrfCorData(csiComponent component, int index) : base(component, index)
        {
        }

        public override bool extendedProperties()
        {
            return (false);
        }
        
        public override string objectName() 
        {
            return("PrfCorData");
        }

        public override int csiType() 
        {
            return(3167);
        }
        
        /// <summary>
        /// Order matters here: the data row is created before anything is written, and setDefault
        /// runs before the setVar calls, so the passed values are the ones left in the row. The
        /// object is handed to component.addNewObject only after every value is set.
        /// </summary>
        public static csiPrfCorData add(csiComponent component, double h, double H, double DH, double J, double Jm, double DS, double S, double M)
        {
            csiPrfCorData obj = new csiPrfCorData(component);
 
            obj.createDataRow();
            obj.setDefault();

            // Keys are case-sensitive strings, so "h" and "H" are separate entries, and each key
            // must match the one its property getter reads.
            obj.setVar("h", h);
            obj.setVar("H", H);
            obj.setVar("DH", DH);
            obj.setVar("J", J);
            obj.setVar("Jm", Jm);
            obj.setVar("DS", DS);
            obj.setVar("S", S);
            obj.setVar("M", M);

            component.addNewObject(obj);
            
            return(obj);            
        }

        /// <summary>
        /// None of these properties has a setter, so within this class the values are written only
        /// by add.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("tirante idrico"), Category("A) Generale"),
            TypeConverterAttribute(typeof(selneNorDoubleConverter)) ]
        public double h
        {
            get { return getVarD("h"); }
        }

        /// <summary>
        /// Decimal(4) here and on DH shows four decimals, J and Jm use six, and the remaining
        /// properties set no Decimal.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("carico totale"), Category("A) Generale"), 
            Decimal(4),     TypeConverterAttribute(typeof(selneNorDoubleConverter)) ]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("variazione del carico totale"), Category("A) Generale"), 
            Decimal(4),     TypeConverterAttribute(typeof(selneNorDoubleConverter)) ]
        public double DH
        {
            get { return getVarD("DH"); }
        }

        [Description("cadente"), Category("A) Generale"), 
            Decimal(6),     TypeConverterAttribute(typeof(selneNorDoubleConverter)) ]
        public double J
        {
            get { return getVarD("J"); }
        }

        [Description("cadente media"), Category("A) Generale"), 
            Decimal(6),     TypeConverterAttribute(typeof(selneNorDoubleConverter)) ]
        public double Jm
        {
            get { return getVarD("Jm"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("variazione di ascissa"), Category("A) Generale"), 
            TypeConverterAttribute(typeof(selneNorDoubleConverter)) ]
        public double DS
        {
            get { return getVarD("DS"); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("ascissa"), Category("A) Generale"), 
            TypeConverterAttribute(typeof(selneNorDoubleConverter)) ]
        public double S
        {
            get { return getVarD("S"); }
        }

        /// <summary>
        /// The same unit is given for both unit systems, so M displays identically in either.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc), Description("quantità di moto"), Category("A) Generale"), 
            TypeConverterAttribute(typeof(selneNorDoubleConverter)) ]
        public double M
        {
            get { return getVarD("M"); }
        }
    }
}
