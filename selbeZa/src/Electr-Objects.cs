/*
 * Three property-sheet calculators share one pattern: each input property reads and writes a named
 * variable through the base class (`getVar*`/`setVar`), and `recalc` turns the current inputs into
 * read-only result variables shown on the same sheet. `csiCalcCorrugato` and `csiCalcDVLinea`
 * recompute on every call by passing their inputs to `libf_Electr`. `csiCalcFotovoltaico` clears
 * its results on most edits and fills them only on the `@calc` request, from the yearly and
 * monthly figures returned by `PVCalc.Service`. Nested `StringConverter` classes turn string
 * properties into fixed drop-down lists. Defaults are applied in `init`, which only some
 * constructors call.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Computes a minimum corrugated conduit diameter from the number of cables, the cable
    /// cross-section and a flag for bends or longer runs, and stores it in `Dmin`.
    /// </summary>
    public class csiCalcCorrugato : csiCalcObject
    {
        public const string catGenerale = "A) Generale";

        /// <summary>
        /// This constructor does not call `init`, so `NumCavi` keeps whatever is stored, possibly
        /// 0, until `init` is called separately.
        /// </summary>
        public csiCalcCorrugato(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcCorrugato(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With `bInit` false the object is built without defaults, for example when the stored
        /// values are to be loaded afterwards.
        /// </summary>
        public csiCalcCorrugato(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Only a zero count is replaced, so calling `init` again never overwrites a count the
            // user has chosen.
            if (NumCavi == 0) NumCavi = 3;
        }

        public override string objectName()
        {
            return "CalcCorrugato";
        }

        public override int csiType()
        {
            return fmArch.type.CalcCorrugato;
        }

        public override int getIcon(int mode)
        {
            return fmArch.icons.menu_telvatia;
        }

        public override bool recalc(string name)
        {
            // `Sezione` is held as a list string such as "2.5" and is converted to a number here;
            // the result is written to `Dmin` every time, whichever property changed.
            double dmin = libf_Electr.DiamMinCorrugato(NumCavi, ExtConvert.ToDouble(Sezione), Maggiorazione);
            // `Math.Round` defaults to banker's rounding, so 20.5 becomes 20 and 21.5 becomes 22
            // before storage as an integer in millimetres.
            setVar("Dmin", (int)Math.Round(dmin));
            return true;
        }

        [DisplayName("Numero di cavi"),
        Description("Numero di cavi unipolari in rame"),
        Category(catGenerale)]
        public int NumCavi
        {
            get { return getVarI("NumCavi"); }
            set { setVar("NumCavi", value); }
        }

        [SdMAttribute(uSdM.mmq, uSdM.mmq),
        DisplayName("Sezione cavo"),
        Description("Sezione del cavo: 1.5,2.5,4,6 mmq"),
        Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string Sezione
        {
            get { return getCheckString("Sezione", _ListofSezione[0]); }
            set { setVar("Sezione", value); }
        }
        public static string[] _ListofSezione = { "1.5", "2.5", "4", "6" };
        
        /// <summary>
        /// Makes the property grid show `_ListofSezione` as a closed drop-down: supported and
        /// exclusive both return true, so free text cannot be typed.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            //Overriding GetStandardValuesSupported to indicate that a drop down should be shown
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            //Overriding GetStandardValuesExclusive because we dont wish the value to be inputed by the user
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            //Providing a standard list of values for the propery in the drop down
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The match is on the property name, so this converter only supplies values to a
                // property called `Sezione`; any other property gets null and no list.
                if (context.PropertyDescriptor.Name.Equals("Sezione")) return new StandardValuesCollection(_ListofSezione);
                return null;
            }
        }

        [TypeConverter(typeof(edsBooleanConverter)),
        DisplayName("Maggiorazione curve"),
        Description("Considera la maggiorazione per curve e/o lunghezze superiori a 10 metri"),
        Category(catGenerale)]
        public bool Maggiorazione
        {
            get { return getVarB("Maggiorazione"); }
            set { setVar("Maggiorazione", value); }
        }

        /// <summary>
        /// No setter: the value is only written by `recalc`, so the grid shows it read-only.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm),
        DisplayName("Diametro minimo corrugato"),
        Description("Diametro minimo del corrugato"),
        Category(catGenerale)]
        public int Dmin
        {
            get { return getVarI("Dmin"); }
        }
    }

    /// <summary>
    /// Estimates photovoltaic output for a location, tilt, orientation, peak power and loss
    /// percentage by querying `PVCalc.Service`, then exposes the yearly total and twelve monthly
    /// values in the Produzione category.
    /// </summary>
    public class csiCalcFotovoltaico : csiCalcObject
    {
        public const string catCalcolo = "C) Calcolo";
        public const string catProduzione = "P) Produzione";

        public csiCalcFotovoltaico(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcFotovoltaico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcFotovoltaico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Peak power is in kW, so the default is a 3 kW system, set only when the stored value
            // is zero.
            if (Potenza == 0) Potenza = 3;
        }

        public override string objectName()
        {
            return "CalcFotovoltaico";
        }

        public override int csiType()
        {
            return fmArch.type.CalcFotovoltaico;
        }

        public override int getIcon(int mode)
        {
            return fmArch.icons.inspector;
        }

        public override bool isCalcObj()
        {
            return true;
        }

        [Editor(typeof(edsLatLonEditor),typeof(UITypeEditor)),
        DisplayName("Latitudine e longitudine"),
        Description("Latitudine e longitudine"),
        Category(catGenerale)]
        public LatLon PosizioneGeo
        {
            // Each get builds a new `LatLon` from the stored string, so changing fields on the
            // returned object does not persist; the whole value must be assigned back, which
            // stores its `ToString` form.
            get { return new LatLon(getVarS("PosizioneGeo")); }
            set { setVar("PosizioneGeo", value.ToString()); }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW),
        DisplayName("Potenza di picco"),
        Description("Potenza di picco"),
        Category(catGenerale)]
        public double Potenza
        {
            get { return getVarD("Potenza"); }
            set { setVar("Potenza", value); }
        }
        /// <summary>
        /// Zone names are matched in `getESHinvernale` and `getESHestiva` by substring, so renaming
        /// an entry changes which hours value it gets.
        /// </summary>
        public static string[] _ListofPosizione = { "Centro Italia", "Centro Sud Italia", "Sud Italia", "Centro Nord Italia", "Nord Italia" };

        private class objStringConverter : StringConverter
        {
            //Overriding GetStandardValuesSupported to indicate that a drop down should be shown
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            //Overriding GetStandardValuesExclusive because we dont wish the value to be inputed by the user
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            //Providing a standard list of values for the propery in the drop down
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Chooses the list by property name: `Orientamento` gets `_ListofOrientamento`;
                // any name without a branch gets null.
                if (context.PropertyDescriptor.Name.Equals("Posizione")) return new StandardValuesCollection(_ListofPosizione);
                else if (context.PropertyDescriptor.Name.Equals("Orientamento")) return new StandardValuesCollection(_ListofOrientamento);
                return null;
            }
        }

        [TypeConverter(typeof(objStringConverter)),
        DisplayName("Orientamento"),
        Description("Orientamento"),
        Category(catGenerale)]
        public string Orientamento
        {
            get { return getCheckString("Orientamento", "Sud"); }
            set { setVar("Orientamento", value); }
        }
        public static string[] _ListofOrientamento = { "Sud-Est", "Sud-Ovest", "Sud", "Est", "Ovest" };

        /// <summary>
        /// Converts the orientation label into the azimuth passed to the service: South is 0, East
        /// is negative and West is positive, so "Sud-Ovest" gives 45 and "Est" gives -90; any other
        /// label falls back to 0, the same as South.
        /// </summary>
        private double getAzimuth()
        {
            if (Orientamento.Equals("Sud")) return 0;
            else if (Orientamento.Equals("Est")) return -90;
            else if (Orientamento.Equals("Ovest")) return 90;
            else if (Orientamento.Equals("Sud-Est")) return -45;
            else if (Orientamento.Equals("Sud-Ovest")) return 45;
            else return 0;
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c),
        DisplayName("Inclinazione pannelli"),
        Description("Tilt 0°=pannello orizzontale"),
        Category(catGenerale)]
        public double Inclinazione
        {
            get { return getVarD("Inclinazione"); }
            set { setVar("Inclinazione", value); }
        }

        /// <summary>
        /// Looks up an efficiency factor from the orientation and the tilt band: up to 15° always
        /// 0.90, above 15° up to 45° a best-case table, above 45° a lower table; for example, 30°
        /// "Ovest" gives 0.85 and 60° "Ovest" gives 0.80.
        /// </summary>
        private double getRendimentoPannello(string orientation, double tilt)
        {
            // Near-flat panels get the same factor for every orientation, so the orientation is
            // not checked in this band.
            if (tilt <= 15) return 0.90;
            if (tilt <= 45)
            {
                if (orientation.Equals("Sud")) return 1.00;
                if (orientation.Equals("Est")) return 0.75;
                if (orientation.Equals("Ovest")) return 0.85;
                if (orientation.Equals("Sud-Est")) return 0.95;
                if (orientation.Equals("Sud-Ovest")) return 0.99;
            }
            else
            {
                if (orientation.Equals("Sud")) return 0.70;
                if (orientation.Equals("Est")) return 0.50;
                if (orientation.Equals("Ovest")) return 0.80;
                if (orientation.Equals("Sud-Est")) return 0.65;
                if (orientation.Equals("Sud-Ovest")) return 0.70;
            }
            // Reached only when the label matches none of the five orientations, giving a factor
            // of 0.
            return 0;
        }

        [DisplayName("% Perdite"),
        Description("Perdite di efficienza in %"),
        Category(catGenerale)]
        public double Perdite
        {
            get { return getVarD("Perdite"); }
            set { setVar("Perdite", value); }
        }

        /// <summary>
        /// Returns a fixed winter value per zone, matched by substring against the zone label; an
        /// unmatched label gives 0.
        /// </summary>
        private double getESHinvernale(string zone)
        {
            // "Centro Sud" and "Centro Nord" must be tested before "Centro", "Sud" and "Nord",
            // because `Contains` would otherwise match the shorter word first; "Centro Nord
            // Italia" would get the "Centro" value of 2.5 instead of 2.0.
            if (zone.Contains("Centro Sud")) return 2.5;
            else if (zone.Contains("Centro Nord")) return 2.0;
            else if (zone.Contains("Centro")) return 2.5;
            else if (zone.Contains("Sud")) return 3.0;
            else if (zone.Contains("Nord")) return 2.0;
            return 0;
        }

        /// <summary>
        /// Same substring order and zero fallback as the winter table, with summer values.
        /// </summary>
        private double getESHestiva(string zone)
        {
            if (zone.Contains("Centro Sud")) return 4.5;
            else if (zone.Contains("Centro Nord")) return 4.0;
            else if (zone.Contains("Centro")) return 4.5;
            else if (zone.Contains("Sud")) return 5.0;
            else if (zone.Contains("Nord")) return 4.0;
            return 0;
        }

        /// <summary>
        /// Zeroes the yearly and all twelve monthly results so the sheet never shows figures from
        /// earlier inputs.
        /// </summary>
        public override void initResult()
        {
            setVar("Produzione", 0);
            setVar("ProduzioneGen", 0);
            setVar("ProduzioneFeb", 0);
            setVar("ProduzioneMar", 0);
            setVar("ProduzioneApr", 0);
            setVar("ProduzioneMag", 0);
            setVar("ProduzioneGiu", 0);
            setVar("ProduzioneLug", 0);
            setVar("ProduzioneAgo", 0);
            setVar("ProduzioneSet", 0);
            setVar("ProduzioneOtt", 0);
            setVar("ProduzioneNov", 0);
            setVar("ProduzioneDic", 0);
        }

        [DisplayName("Annuale"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double Produzione
        {
            get { return getVarD("Produzione"); }
        }

        [DisplayName("Gennaio"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneGen
        {
            get { return getVarD("ProduzioneGen"); }
        }
        [DisplayName("Febbraio"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneFeb
        {
            get { return getVarD("ProduzioneFeb"); }
        }
        [DisplayName("Marzo"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneMar
        {
            get { return getVarD("ProduzioneMar"); }
        }
        [DisplayName("Aprile"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneApr
        {
            get { return getVarD("ProduzioneApr"); }
        }
        [DisplayName("Maggio"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneMag
        {
            get { return getVarD("ProduzioneMag"); }
        }
        [DisplayName("Giugno"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneGiu
        {
            get { return getVarD("ProduzioneGiu"); }
        }
        [DisplayName("Luglio"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneLug
        {
            get { return getVarD("ProduzioneLug"); }
        }
        [DisplayName("Agosto"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneAgo
        {
            get { return getVarD("ProduzioneAgo"); }
        }
        [DisplayName("Settembre"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneSet
        {
            get { return getVarD("ProduzioneSet"); }
        }
        [DisplayName("Ottobre"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneOtt
        {
            get { return getVarD("ProduzioneOtt"); }
        }
        [DisplayName("Novembre"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneNov
        {
            get { return getVarD("ProduzioneNov"); }
        }
        [DisplayName("Dicembre"),
        Description("Produzione annuale"),
        Category(catProduzione),
        SdMAttribute(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneDic
        {
            get { return getVarD("ProduzioneDic"); }
        }

        public override bool recalc(string name)
        {
            // Any edit other than the name or description invalidates the output, so results are
            // cleared before anything else, including on the `@calc` request itself.
            if (!ExtStrings.existsString(name, new string[] {"Nome","Descrizione"})) initResult();
            // Only the explicit `@calc` request contacts the service; ordinary property edits
            // leave the results at zero until then.
            if (name.Equals("@calc"))
            {
                PVCalc res = null;
                try
                {
                    // All inputs are read at call time: latitude and longitude from the stored
                    // string, tilt, kW peak, the azimuth derived from `Orientamento` and the loss
                    // percentage.
                    res = PVCalc.Service(PosizioneGeo.lat, PosizioneGeo.lon, Inclinazione, Potenza, getAzimuth(), Perdite);
                }
                catch
                {
                    // Any exception from the request is caught here; the results stay at the zeros
                    // set above and false is returned to signal that the calculation did not
                    // complete.
                    csiActionCommand.ShowMessage(component, this, "Impossibile contattare il server");
                    return false;
                }
                // A null result is not treated as an error: nothing is written, no message is
                // shown and true is still returned, leaving all results at zero.
                if (res != null)
                {
                    // Indexes 0 to 11 of the monthly array are copied to the January to December
                    // properties in that order, so the array is expected to hold twelve months in
                    // calendar order.
                    setVar("Produzione", res.outputs.totals.@fixed.E_y);
                    setVar("ProduzioneGen", res.outputs.monthly.@fixed[0].E_m);
                    setVar("ProduzioneFeb", res.outputs.monthly.@fixed[1].E_m);
                    setVar("ProduzioneMar", res.outputs.monthly.@fixed[2].E_m);
                    setVar("ProduzioneApr", res.outputs.monthly.@fixed[3].E_m);
                    setVar("ProduzioneMag", res.outputs.monthly.@fixed[4].E_m);
                    setVar("ProduzioneGiu", res.outputs.monthly.@fixed[5].E_m);
                    setVar("ProduzioneLug", res.outputs.monthly.@fixed[6].E_m);
                    setVar("ProduzioneAgo", res.outputs.monthly.@fixed[7].E_m);
                    setVar("ProduzioneSet", res.outputs.monthly.@fixed[8].E_m);
                    setVar("ProduzioneOtt", res.outputs.monthly.@fixed[9].E_m);
                    setVar("ProduzioneNov", res.outputs.monthly.@fixed[10].E_m);
                    setVar("ProduzioneDic", res.outputs.monthly.@fixed[11].E_m);
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Computes the voltage drop along a single-phase line from load power, nominal voltage, cable
    /// cross-section, length, frequency and power factor, and gives it both in volts and as a
    /// percentage of the nominal voltage.
    /// </summary>
    public class csiCalcDVLinea : csiCalcObject
    {
        public const string catGenerale = "A) Generale";
        public const string catCalcolo = "C) Calcolo";

        public csiCalcDVLinea(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcDVLinea(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcDVLinea(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Defaults are a 1000 W load, power factor 0.95, 50 Hz, 10 m and 230 V; each is
            // applied only when its stored value is zero.
            if (Potenza == 0) Potenza = 1000;
            if (cosfi == 0) cosfi = 0.95;
            if (freq == 0) freq = 50;
            if (Lunghezza == 0) Lunghezza = 10;
            if (Vn == 0) Vn = 230;
        }

        public override string objectName()
        {
            return "CalcDVLinea";
        }

        public override int csiType()
        {
            return fmArch.type.CalcDVLinea;
        }

        public override int getIcon(int mode)
        {
            return fmArch.icons.menu_dv;
        }

        public override bool recalc(string name)
        {
            // Recomputed on every call regardless of which property changed; the `Sezione` string
            // is converted to square millimetres before the call.
            double dv = libf_Electr.calcDV(Potenza, Vn, ExtConvert.ToDouble(Sezione), Lunghezza, freq, cosfi);
            setVar("DV", dv);
            // Despite its name, `DVmax` holds the drop as a percentage of `Vn`: 4.6 V on 230 V
            // gives 4.6 × 100 / 230 = 2.0. With `Vn` at 0 the double division yields infinity or
            // NaN rather than throwing.
            setVar("DVmax", dv*100 / Vn);
            return true;
        }

        [SdMAttribute(uSdM.W, uSdM.W),
        DisplayName("Potenza"),
        Description("Potenza"),
        Category(catGenerale)]
        public double Potenza
        {
            get { return getVarD("Potenza"); }
            set { setVar("Potenza", value); }
        }

        [SdMAttribute(uSdM.mmq, uSdM.mmq),
        DisplayName("Sezione cavo"),
        Description("Sezione del cavo: 1.5,2.5,4,6 mmq"),
        Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string Sezione
        {
            get { return getCheckString("Sezione", _ListofSezione[0]); }
            set { setVar("Sezione", value); }
        }
        public static string[] _ListofSezione = { "1.5", "2.5", "4", "6" };

        private class objStringConverter : StringConverter
        {
            //Overriding GetStandardValuesSupported to indicate that a drop down should be shown
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            //Overriding GetStandardValuesExclusive because we dont wish the value to be inputed by the user
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            //Providing a standard list of values for the propery in the drop down
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Sezione")) return new StandardValuesCollection(_ListofSezione);
                return null;
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m),
        DisplayName("Lunghezza cavo"),
        Description("Lunghezza del cavo"),
        Category(catGenerale)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdMAttribute(uSdM.V, uSdM.V),
        DisplayName("Tensione nominale"),
        Description("Valore nominale della tensione della linea elettrica monofase"),
        Category(catGenerale)]
        public double Vn
        {
            get { return getVarD("Vn"); }
            set { setVar("Vn", value); }
        }

        [SdMAttribute(uSdM.Hz, uSdM.Hz),
        DisplayName("Frequenza nominale"),
        Description("Valore nominale della frequenza della linea elettrica monofase"),
        Category(catGenerale)]
        public double freq
        {
            get { return getVarD("freq"); }
            set { setVar("freq", value); }
        }

        [DisplayName("Cosfi"),
        Description("Valore nominale Cosfi"),
        Category(catGenerale)]
        public double cosfi
        {
            get { return getVarD("cosfi"); }
            set { setVar("cosfi", value); }
        }

        /// <summary>
        /// Read-only result in volts, written only by `recalc`.
        /// </summary>
        [SdMAttribute(uSdM.V, uSdM.V),
        TypeConverter(typeof(selneNorDoubleConverter)),
        DisplayName("Caduta di tensione"),
        Description("Caduta di tensione massima nella linea"),
        Category(catCalcolo)]
        public double DV
        {
            get { return getVarD("DV"); }
        }

        [TypeConverter(typeof(selneNorDoubleConverter)),
        DisplayName("%Caduta di tensione"),
        Description("% Caduta di tensione nella linea: deve essere inferiore al 4%"),
        Category(catCalcolo)]
        public double DVmax
        {
            get { return getVarD("DVmax"); }
        }
    }
}
