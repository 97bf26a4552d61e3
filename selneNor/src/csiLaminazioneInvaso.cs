/*
 * Simulates, one second at a time, how a storage basin fills and empties, and checks whether it is
 * big enough. recalc clears old results through changeData, then runs from 1 s to Ts hours using
 * the basin's plan area from getAreaInvaso. At each step calcQin gives the inflow: either a
 * constant Qe cut off after Te hours, or the hydrograph of a Bacini object that initCalc prepares.
 * calcQu gives the outflow from the head that getCaricoEfflusso derived at the previous step, and
 * the level is cumulative inflow minus outflow over the area. storeResult writes
 * csiAfflussoDeflusso rows, and the peak stored volume is compared with VolMax to set Verifica.
 * getHideProperties and the nested converter limit the property grid to the inputs of the chosen
 * outlet and plan shape, and every input setter except FormaInvaso's clears earlier results.
 */
using System;
using System.ComponentModel.Design;
using System.Design;
using System.ComponentModel;
using selviRen;
using System.Xml.XPath;
using Microsoft.Win32;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Collections.Generic;
using System.Linq;
using selneNor.core;
using static selneNor.csiAfflussoDeflusso;

namespace selneNor
{
    /// <summary>
    /// Laminazione di un Invaso
    /// </summary>
    public class csiLaminazioneInvaso : csiLaminazione
    {
        /// <summary>
        /// dichiarazione dei prarametri in categoria Progetto
        /// </summary>
        public const String catProgettoInvaso = "P) Progetto invaso";

        /// <summary>
        /// Dichiara un istanza bacino di pioggia
        /// </summary>
        Bacini bacino = null;

        /// <summary>
        /// Current water level of the run. recalc rewrites it each step, and storeResult writes it
        /// as Htot and uses it for W, so it only means something during or after recalc.
        /// </summary>
        double H = 0;

        /// <summary>
        /// Unlike the indexed overload, this constructor does not call init.
        /// </summary>
        public csiLaminazioneInvaso(csiComponent component)
            : base(component, 0)
        {
        }

        public csiLaminazioneInvaso(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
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
            return "LaminazioneInvaso";
        }

        public override int csiType()
        {
            return (int)csiDef.csiCompType.csiCT_CalcLaminazioneInvaso;
        }
        public override int getIcon(int mode)
        {
            return 1166;
        }

        /// <summary>
        /// lista delle tipologie di stramazzo
        /// </summary>
        public static String[] _ListofTipoSvuotamento = { "stramazzo di tipo Thompson", "stramazzo di tipo Bazin", "stramazzo larga soglia", "luce a battente", "luce a battente sotto paratoia" };

        /// <summary>
        /// lista delle forme Invaso
        /// </summary>
        public static String[] _ListofFormaInvaso = { "rettangolare", "circolare" };

        /// <summary>
        /// Adds to the base list the names of inputs that the chosen outlet formula and plan shape
        /// do not use. Svuotamento is matched by substring, and the last entry of
        /// _ListofTipoSvuotamento contains both "luce a battente" and "paratoia", so the
        /// free-orifice branch excludes "paratoia" to leave that entry to the gate branch alone.
        /// Renaming a list entry changes which fields are hidden. Example: "stramazzo di tipo
        /// Bazin" with "circolare" hides mu, Alfa, Area, ap, b, zLuce, LungInvaso and LargInvaso.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> items = new List<string>(base.getHideProperties());
            if (Svuotamento.Contains("Thompson"))
            {
                items.AddRange(new[] { "mu_bazin", "H", "b", "Area", "ap", "L", "zLuce" });
            }
            if (Svuotamento.Contains("Bazin"))
            {
                items.AddRange(new[] { "mu", "Alfa", "Area", "ap", "b", "zLuce" });
            }
            if (Svuotamento.Contains("larga soglia"))
            {
                items.AddRange(new[] { "mu_bazin", "L", "Area", "ap", "zLuce", "Alfa" });
            }
            if (Svuotamento.Contains("luce a battente") && !Svuotamento.Contains("paratoia"))
            {
                items.AddRange(new[] { "mu_bazin", "Alfa", "L", "zSoglia", "b" });
            }
            if (Svuotamento.Contains("paratoia"))
            {
                items.AddRange(new[] { "mu_bazin", "Alfa", "Area", "zLuce", "zSoglia", "b" });
            }
            if (FormaInvaso.Contains("rettangolare"))
            {
                items.AddRange(new[] { "Dinvaso" });
            }
            else if (FormaInvaso.Contains("circolare"))
            {
                items.AddRange(new[] { "LungInvaso", "LargInvaso" });
            }
            return items.ToArray();
        }


        /// <summary>
        /// classe di conversione per la gestione di oggetti Stringa
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true makes the drop-down exclusive, so the grid accepts only values from
            /// the list.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Chooses the list by the name of the property being edited: FormaInvaso gets the
            /// shape list, Svuotamento gets the outlet list, and any other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("FormaInvaso"))
                    return new StandardValuesCollection(_ListofFormaInvaso);
                else if (context.PropertyDescriptor.Name.Equals("Svuotamento"))
                    return new StandardValuesCollection(_ListofTipoSvuotamento);
                else
                    return null;
            }
        }


        /// <summary>
        /// forza il Recalc per i cambi valore
        /// </summary>
        public void initCalc()
        {
            // The flags are reset on every call: rainfall off, bTirante and bVolume on. Only the
            // "Legge" inflow mode turns bPioggia back on below.
            bPioggia = false;
            bTirante = true;
            bVolume = true;
            if (TipoQe.Contains("Legge"))
            {
                // A new Bacini object is built for each run, so the hydrograph reflects the
                // current a or aT, n, Stot, Phi, Tc and Tp. calcQin and storeResult read bacino in
                // this mode, so initCalc must run before them. With constant inflow it is left as
                // it was, which is null on a new object. If TipoLP contains neither "Monomia" nor
                // "Arpa", setLeggePioggia is not called. Tp is divided by 60 before setDurata.
                bacino = new Bacini();
                if (TipoLP.Contains("Monomia")) bacino.setLeggePioggia(this.a, this.n);
                else if (TipoLP.Contains("Arpa")) bacino.setLeggePioggia(aT, this.n);
                bacino.setArea(this.Stot, this.Phi, this.Tc);
                bacino.setDurata(Tp / 60, 0);
                bPioggia = true;
            }
        }


        /// <summary>
        /// parametro richiamato per la modifica di un dato
        /// </summary>
        public override void changeData()
        {
            // Clears the component's csiCT_Bacino data and resets the peak volume and the check
            // text. Stale results therefore disappear whenever an input setter runs, and recalc
            // calls this first for the same reason.
            component.clearData((int)csiDef.csiCompType.csiCT_Bacino);
            this.setVar("Vmax_inv", 0);
            this.setVar("Verifica", "-");
        }

        /// <summary>
        /// Turns the level H into the head that drives the outlet. Weir entries ("stramazzo") use
        /// the height above zSoglia, the gate entry uses the whole level, and the remaining orifice
        /// entry uses the height above zLuce. At or below the reference the head is 0, which calcQu
        /// reads as no outflow. Example: H = 1.2 and zSoglia = 0.8 give 0.4. The gate test comes
        /// before the orifice test because the gate entry contains both substrings.
        /// </summary>
        public double getCaricoEfflusso(double H)
        {
            if (Svuotamento.Contains("stramazzo"))
            {
                if (H <= zSoglia) return 0;
                else return H - zSoglia;
            }
            else if (Svuotamento.Contains("paratoia"))
            {
                return H;
            }
            else if (Svuotamento.Contains("luce a battente"))
            {
                if (H <= zLuce) return 0;
                else return H - zLuce;
            }
            else return 0;
        }
        /// <summary>
        /// Plan area: length × width for "rettangolare", π·D²/4 for "circolare", and 0 for any
        /// other value, which makes recalc return false. Example: Dinvaso = 2 gives about 3.1416.
        /// </summary>
        public double getAreaInvaso()
        {
            if (FormaInvaso.Contains("rettangolare"))
                return LungInvaso * LargInvaso;
            else if (FormaInvaso.Contains("circolare"))
                return Math.PI * Math.Pow(Dinvaso, 2) / 4d;
            else return 0;
        }
        public override bool recalc(string name)
        {
            changeData();
            // The level starts at HiniInvaso, but the head hin starts at 0, so the first step has
            // no outflow whatever the initial level.
            H = HiniInvaso;
            double hin = 0;
            // Area_hmax holds the maximum level HmaxInvaso, which is used as the cap in the loop
            // below.
            double Area_hmax = HmaxInvaso;
            double Qin = 0;
            double Qout = 0;
            double Vin = 0;
            double Vout = 0;
            double SVin = 0;
            double SVout = 0;
            double Vmax = 0;
            // Fixed one-second step. tmax converts Ts hours to seconds, e.g. Ts = 2 gives 7200
            // iterations.
            double passo = 1;
            double tmax = Ts * 3600;
            double Area = getAreaInvaso();
            // Returns before initCalc when the plan area is 0, so the division by Area in the loop
            // never sees zero.
            if (Area == 0) return (false);
            initCalc();
            for (int t = 1; t <= tmax; t += (int)passo)
            {
                double trif = t * passo;
                // Outflow uses the head from the previous step (hin), so the outlet reacts to a
                // level change one step later.
                Qin = calcQin(trif);
                Qout = calcQu(hin);
                Vin = Qin * passo;
                Vout = Qout * passo;
                SVin += Vin;
                SVout += Vout;
                // The level is rebuilt from the cumulative volumes on each step, not incremented.
                // Example: Area = 100, HiniInvaso = 0, Qin = 0.05 and no outflow give H = 0.0005
                // after 1 s and 0.03 after 60 s.
                H = HiniInvaso + (SVin - SVout) / Area;
                // Negative levels are clamped to 0. Once the previous step's head hin exceeds
                // HmaxInvaso, the level is held at HmaxInvaso.
                if (H < 0) H = 0;
                if (hin > Area_hmax) H = Area_hmax;
                hin = getCaricoEfflusso(H);
                // this.passo is the class member, not the local step, so rows are stored only at
                // times that are whole multiples of it.
                if (trif % this.passo == 0)
                    storeResult(trif, hin, Qin, Qout, Vin, Vout, SVin, SVout);
                // The peak volume is plan area × H, so it includes the volume of the initial
                // level.
                if (Area * H > Vmax) Vmax = Area * H;
            }
            this.setVar("Vmax_inv", Vmax);
            // Vmax_inv reads back the value just stored and is compared with VolMax, which is plan
            // area × HmaxInvaso.
            if (Vmax_inv <= VolMax)
                this.setVar("Verifica", "Volume sufficiente");
            else this.setVar("Verifica", "Volume insufficiente");
            return (true);
        }

        /// <summary>
        /// Outflow for head h, from the Foronomia formula of the selected outlet, divided by 1000
        /// (l/s to m³/s, per the inline note). A zero head returns 0 without calling a formula, and
        /// an unmatched entry also gives 0. Here this.Area is the outlet-area property, not the
        /// plan area that recalc and storeResult hold in locals of the same name. Example: a
        /// formula result of 250 returns 0.25.
        /// </summary>
        public double calcQu(double h)
        {
            double Qe = 0;
            if (h == 0) return (Qe);
            if (Svuotamento.Contains("Thompson"))
                Qe = Foronomia.calcQStramazzoThompson(this.mu, this.Alfa, h);
            else if (Svuotamento.Contains("Bazin"))
                Qe = Foronomia.calcQStramazzoBazin(this.mu_bazin, this.L, h);
            else if (Svuotamento.Contains("larga soglia"))
                Qe = Foronomia.calcQStramazzoLargaSoglia(this.mu, this.b, h);
            else if (Svuotamento.Contains("luce a battente") && !Svuotamento.Contains("paratoia"))
                Qe = Foronomia.calcQBattenteLuce(this.mu, this.Area, h);
            else if (Svuotamento.Contains("paratoia"))
                Qe = Foronomia.calcQBattenteParatoia(this.mu, ap, L, h);
            return (Qe / 1000);//l/s->m3/s
        }

        /// <summary>
        /// Inflow at time t in seconds. The constant mode returns Qe until Te hours have passed (Te
        /// = 1 stops it after t = 3600). The "Legge" mode reads the Bacini hydrograph at t/3600 and
        /// needs bacino built by initCalc. Any other TipoQe gives 0.
        /// </summary>
        public double calcQin(double t)
        {
            double Qi = 0;
            if (TipoQe.Contains("costante"))
            {
                Qi = this.Qe;
                if (t > Te * 3600) Qi = 0;
            }
            else if (TipoQe.Contains("Legge"))
            {
                Qi = bacino.idrogrammaQ(t / 3600);
            }
            return (Qi);
        }
        /// <summary>
        /// Writes one csiAfflussoDeflusso row for time t. The constant mode passes head, flows and
        /// volumes. The "Legge" mode also passes the Chicago-hyetograph rainfall at t/3600 and that
        /// value times Phi. Any other TipoQe writes no row. Htot receives the level field H rather
        /// than the head h, and W receives plan area times that level.
        /// </summary>
        public void storeResult(double t, double h, double Qin, double Qout, double VolIn, double VolOut,
                                    double SumVolIn, double SumVolOut)
        {
            double Area = getAreaInvaso();
            csiAfflussoDeflusso d = null;
            if (TipoQe.Contains("costante"))
                d = csiAfflussoDeflusso.add(component, t, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            else if (TipoQe.Contains("Legge"))
            {
                double pioggia = bacino.ietogrammaChicago(t / 3600);
                d = csiAfflussoDeflusso.add(component, t, pioggia, pioggia * this.Phi, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            }
            
            if (d != null)
            {
                d.setVar("Htot", this.H);
                d.setVar("W", Area * H);
            }
        }


        #region proprietà generali

        /// <summary>
        /// Computed, not entered: plan area × HmaxInvaso, stored through setVarD on every read.
        /// Example: a 10 × 5 rectangle with HmaxInvaso = 2 gives 100.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume di progetto")]
        [Description("Volume di progetto")]
        [Category(catProgettoInvaso)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double VolMax
        {
            get { return setVarD("VolMax", ((this.getAreaInvaso() * this.HmaxInvaso))); }
        }

        [DisplayName("Forma dell'invaso")]
        [Description("Forma dell'invaso")]
        [Category(catProgettoInvaso)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string FormaInvaso
        {
            // The first list entry is the default. Unlike every other input here, the setter does
            // not call changeData, so existing results stay until the next recalc.
            get { return getCheckString("FormaInvaso", _ListofFormaInvaso[0]); }
            set { setVar("FormaInvaso", value); }
        }
        
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'invaso rettangolare")]
        [Category(catProgettoInvaso)]
        public double LungInvaso
        {
            get { return getVarD("LungInvaso"); }
            set { setVar("LungInvaso", value); changeData(); }
        }

        [DisplayName("Larghezza")]
        [Description("Larghezza dell'invaso rettangolare")]
        [Category(catProgettoInvaso)]
        public double LargInvaso
        {
            get { return getVarD("LargInvaso"); }
            set { setVar("LargInvaso", value); changeData(); }
        }

        [DisplayName("Diametro")]
        [Description("Diametro dell'invaso")]
        [Category(catProgettoInvaso)]
        public double Dinvaso
        {
            get { return getVarD("Dinvaso"); }
            set { setVar("Dinvaso", value); changeData(); }
        }

        [DisplayName("Altezza iniziale")]
        [Description("Altezza iniziale dell'invaso")]
        [Category(catProgettoInvaso)]
        public double HiniInvaso
        {
            get { return getVarD("HiniInvaso"); }
            set { setVar("HiniInvaso", value); changeData(); }
        }
        
        [DisplayName("Altezza massima")]
        [Description("Altezza massima dell'invaso")]
        [Category(catProgettoInvaso)]
        public double HmaxInvaso
        {
            get { return getVarD("HmaxInvaso"); }
            set { setVar("HmaxInvaso", value); changeData(); }
        }



        /// <summary>
        /// The getter defaults to the first outlet entry. getHideProperties, getCaricoEfflusso and
        /// calcQu all branch on substrings of this value.
        /// </summary>
        [DisplayName("Tipologia di svuotamento")]
        [Description("Tipologia di svuotamento")]
        [Category(catProgettoInvaso)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Svuotamento
        {
            get { return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]); }
            set { setVar("Svuotamento", value); changeData(); }
        }

        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente di efflusso")]
        [Category(catProgettoInvaso)]
        public double mu
        {
            get { return getVarD("mu"); }
            set { setVar("mu", value); changeData(); }
        }


        /// <summary>
        /// Read only by the Bazin formula; the other outlets use mu.
        /// </summary>
        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente di efflusso")]
        [Category(catProgettoInvaso)]
        public double mu_bazin
        {
            get { return getVarD("mu_bazin"); }
            set { setVar("mu_bazin", value); changeData(); }
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Inclinazione sponde")]
        [Description("Angolo di inclinazione sponde")]
        [Category(catProgettoInvaso)]
        public double Alfa
        {
            get { return getVarD("Alfa"); }
            set { setVar("Alfa", value); changeData(); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Apertura paratoia")]
        [Description("Apertura paratoia rispetto al fondo")]
        [Category(catProgettoInvaso)]
        public double ap
        {
            get { return getVarD("ap"); }
            set { setVar("ap", value); changeData(); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza soglia")]
        [Description("Larghezza della soglia")]
        [Category(catProgettoInvaso)]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); changeData(); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza della soglia")]
        [Description("Lunghezza della soglia")]
        [Category(catProgettoInvaso)]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); changeData(); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area bocca di uscita")]
        [Description("Area della bocca di uscita")]
        [Category(catProgettoInvaso)]
        public double Area
        {
            get { return getVarD("Area"); }
            set { setVar("Area", value); changeData(); }
        }


        /// <summary>
        /// Reference height for the orifice head in getCaricoEfflusso; the gate entry ignores it.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Posizione luce")]
        [Description("Quota z baricentro luce a battente\nZfondo invaso=0")]
        [Category(catProgettoInvaso)]
        public double zLuce
        {
            get { return getVarD("zLuce"); }
            set { setVar("zLuce", value); changeData(); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza soglia")]
        [Description("Altezza soglia z stramazzo dal fondo invaso\nZfondo invaso=0")]
        [Category(catProgettoInvaso)]
        public double zSoglia
        {
            get { return getVarD("zSoglia"); }
            set { setVar("zSoglia", value); changeData(); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume max invasato")]
        [Description("Volume max invasato")]
        [Category(catProgettoInvaso)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmax_inv
        {
            // Read-only: written by recalc and reset to 0 by changeData.
            get { return getVarD("Vmax_inv"); }
        }

        #endregion proprietà generali
    }
}
