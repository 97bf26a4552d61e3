/*
 * Sizes a wastewater lifting station as one element of a csiComponent, keeping every input and
 * result as named variables in the base class through setVar, getVarD and getVarI. The properties
 * only read or write those variables, so an edit in a property grid changes a stored value, and
 * recalc turns the stored values into results. Every recalc call first refreshes Qn and Qmax from
 * the plant object returned by getImpianto. It then stops for "Nome", loads defaults and
 * recomputes for "@default", or runs "@calc". Any other name also ends in "@calc".
 */
namespace selbeZa {

    public class
    csiDepSollevamento : csiElementoDep
    {
        public csiDepSollevamento(csiComponent component) : base(component) { }
        public csiDepSollevamento(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Unlike the other two constructors, this one runs init after the base constructor, and
        /// only when bInit is true.
        /// </summary>
        public csiDepSollevamento(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Copies values from the object the component returns for this element's type code.
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DepSollevamento";
        }

        public override int csiType()
        {
            // setDefault also uses this type code to look up the object whose values it copies.
            return 272;
        }

        public override int getIcon(int mode)
        {
            return 300;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string strRet;
            strRet = "Sollevamento";
            return strRet;
        }
        public override bool recalc(string name) { 
            // These two lines run before the name is checked, so Qn and Qmax track the plant's
            // mean flow and its factor k on every call. Qmax is k times Qn, so k of 2 and Qn of
            // 100 give 200.
            setVar("Qn", getImpianto().Qn);
            setVar("Qmax", getImpianto().k * getImpianto().Qn);
            if (name.Equals("Nome"))
                return true;
            else if (name.Equals("@default"))
            {
                // The default layout is two pumps, ten starts per hour, a 2 by 2 tank and a 0.5
                // gap between the start and stop levels. The results are recomputed right after.
                nPompe = 2;
                nAvviamenti = 10;
                Lung = 2.0;
                Larg = 2.0;
                DL = 0.5;
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // Pump head is the lift height raised by the loss percentage: H of 10 and percH of
                // 20 give DH of 12. It must be stored before the power step below, which reads it
                // back through the DH property.
                setVar("DH", H*(1+percH/100));
                double area = Lung*Larg;
                // Volume per start is the peak flow divided by four times the hourly starts: Qmax
                // of 200 with 10 starts gives 5. With nAvviamenti of zero, the double division
                // gives infinity.
                double volu = Qmax / (4 * nAvviamenti);
                double vutil = volu / 1.0;
                
                // Each pump after the first adds one band of area times DL. With the defaults, one
                // extra band of 4 times 0.5, which is 2, takes vutil from 5 to 7.
                for (int iq = 2; iq <= nPompe; iq++)
                    vutil += area * DL;
                
                // Tank height is the useful depth plus the fixed 0.6 and the absolute value of
                // -2.0: 7 / 4 = 1.75 gives an Alt of 4.35. This overwrites any value set through
                // the Alt property.
                double yuti = vutil/area;
                double ybat = 0.6;
                double yfin = -2.0;
                double yy = yuti + ybat + System.Math.Abs(yfin);
                setVar("Alt", yy);
                // Longest detention in minutes is the volume per start over the mean flow, times
                // 60: 5 / 100 * 60 = 3.
                double tmax = volu/Qn*60;
                // Absorbed power is peak flow times head, scaled by 1.3 and divided by 219.6: 1.3
                // * 200 * 12 / 219.6 ≈ 14.21. Installed power is 1.4 times that, about 19.89.
                double Pass = 1.3 * Qmax * DH / 219.6;
                double Pinst = 1.4 * Pass;
                setVar("tmax", tmax);
                setVar("Pass", Pass);
                setVar("Pinst", Pinst);
                double OPQ = 18.43;
                // Yearly energy multiplies the absorbed power by the fixed 18.43 and by 365,
                // giving about 95,575 for a Pass of 14.21. Espec divides that by the plant's ab,
                // about 95.6 for an ab of 1000. An ab of zero gives infinity, or NaN if Etot is
                // also zero.
                double Etot = Pass * OPQ * 365.0;
                double Espec = Etot / getImpianto().ab;
				setVar("Etot", Etot);
                setVar("Espec", Espec);
                
                return true;
            }
            // Any other name, such as that of an edited input property, falls through to a full
            // recalculation.
            return recalc("@calc");
        }

        [selbeZa.SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Portata media")]
        [System.ComponentModel.Description("Portata media")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qn {
            // This property is read-only. recalc overwrites it from the plant's Qn on every call.
            get { return getVarD("Qn"); }
        }
        
        [selbeZa.SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Portata massima")]
        [System.ComponentModel.Description("Portata massima")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            get {
                return getVarD("Qmax");
            }
        }
        
        [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Quota geodetica necessaria")]
        [System.ComponentModel.Description("Quota geodetica necessaria valutata al livello minimo della vasca di aspirazione")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [System.ComponentModel.DisplayName("Perdita di carico %")]
        [System.ComponentModel.Description("Perdita di carico totale in % sulla quota geodetica disponibile")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double percH
        {
            get { return getVarD("percH"); }
            set { setVar("percH", value); }
        }
        
        [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Prevalenza impianto")]
        [System.ComponentModel.Description("Prevalenza impianto")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            get {
                // Output only: "@calc" writes it from H and percH.
                return getVarD("DH");
            }
        }
        
        [System.ComponentModel.DisplayName("Numero di pompe")]
        [System.ComponentModel.Description("Numero di pompe sommerse funzionanti in in parallelo")]
        [System.ComponentModel.Category("P) Pompe")]
        public int nPompe
        {
            // "@calc" loops from 2 up to this value, so a value below 2 adds no extra band to the
            // tank.
            get { return getVarI("nPompe"); }
            set { setVar("nPompe", value); }
        }

        [System.ComponentModel.DisplayName("Numero di avviamenti orari")]
        [System.ComponentModel.Description("Numero massimo di avviamenti orari per ciascuna pompa")]
        [System.ComponentModel.Category("P) Pompe")]
        public int nAvviamenti
        {
            get { return getVarI("nAvviamenti"); }
            // "@calc" divides the peak flow by four times this value, so it sets the volume per
            // start and the detention time.
            set { setVar("nAvviamenti", value); }
        }

        [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Lunghezza")]
        [System.ComponentModel.Description("Lunghezza della vasca")]
        [System.ComponentModel.Category("F) Vasca")]
        public double Lung
        {
            get { return getVarD("Lung"); }
            set { setVar("Lung", value); }
        }

        [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Larghezza")]
        [System.ComponentModel.Description("Larghezza della vasca")]
        [System.ComponentModel.Category("F) Vasca")]
        public double Larg
        {
            get { return getVarD("Larg"); }
            set { setVar("Larg", value); }
        }
        
        [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Altezza")]
        [System.ComponentModel.Description("Altezza della vasca")]
        [System.ComponentModel.Category("F) Vasca")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Alt
        {
            get { return getVarD("Alt"); }
            set { setVar("Alt", value); }
        }
        [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Differenza di livello")]
        [System.ComponentModel.Description("Differenza livello attacco/stacco pompa")]
        [System.ComponentModel.Category("F) Vasca")]
        public double DL
        {
            get { return getVarD("DL"); }
            // This is the depth of the band that each pump after the first adds to the tank
            // height.
            set { setVar("DL", value); }
        }
        [selbeZa.SdMAttribute(uSdM.min, uSdM.min)]
        [System.ComponentModel.DisplayName("tempo massimo di detenzione")]
        [System.ComponentModel.Description("tempo massimo di detenzione")]
        [System.ComponentModel.Category("F) Vasca")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double tmax
        {
            get { return getVarD("tmax"); }
        }
        
        [selbeZa.SdMAttribute(uSdM.kW, uSdM.kW)]
        [System.ComponentModel.DisplayName("Potenza assorbita")]
        [System.ComponentModel.Description("Potenza assorbita dalle pompe")]
        [System.ComponentModel.Category("P) Pompe")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pass
        {
            // Pass, Pinst, Etot and Espec return what the last "@calc" stored. Reading them does
            // not recompute anything.
            get { return getVarD("Pass"); }
        }
        
        [selbeZa.SdMAttribute(uSdM.kW, uSdM.kW)]
        [System.ComponentModel.DisplayName("Potenza installata")]
        [System.ComponentModel.Description("Potenza installata delle pompe")]
        [System.ComponentModel.Category("P) Pompe")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pinst
        {
            get { return getVarD("Pinst"); }
        }
        
        [selbeZa.SdMAttribute(uSdM.kWh, uSdM.kWh)]
        [System.ComponentModel.DisplayName("Energia totale")]
        [System.ComponentModel.Description("Energia totale media annuale")]
        [System.ComponentModel.Category("T) Potenze e consumi")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Etot
        {
            get { return getVarD("Etot"); }
        }
        
        [System.ComponentModel.DisplayName("Consumo specifico")]
        [System.ComponentModel.Description("Consumo specifico kWh/ab/anno")]
        [System.ComponentModel.Category("T) Potenze e consumi")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Espec
        {
            get { return getVarD("Espec"); }
        }

    }
}
