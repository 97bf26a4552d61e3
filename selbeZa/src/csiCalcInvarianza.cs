/*
 * Sizes a detention tank and its outlet pipe from areas entered before and after development, and
 * optionally checks that tank against a design rainfall. The properties only read and write named
 * variables through getVarD/setVar, so every result lives in the same variable store as the
 * inputs. recalc is the single place where results are derived: it fills Ws, W and Wo, then Qmax,
 * Amax and Dmax, then the rainfall volumes and Verificato. init seeds consistent default areas,
 * and recalc("St") switches the rainfall check on for areas above 10000, which also changes the
 * edit template that getDataEditTemplate returns.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Web.UI.Design;

namespace selbeZa
{
    public class csiCalcInvarianza : csiCalcObject
    {
        /// <summary>
        /// The letter prefixes of these category labels follow the order in which recalc works
        /// through the sections, from the inputs (A to D) to the tank, the pipe and the rainfall
        /// check.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catStatoAnte = "B) Stato ante operam";
        public const string catStatoPost = "C) Stato post operam";
        public const string catTrasform = "D) Indici di trasformazione area";
        public const string catLaminazione = "E) Vasca di laminazione";
        public const string catTubo = "F) Tubazione di scarico";
        public const string catPeriodoT = "G) Verifica per trasformazioni significative";

        public csiCalcInvarianza(csiComponent component) : base(component, 0) { }
        public csiCalcInvarianza(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload runs init, and only when bInit is true; the other two leave the
        /// object with the base construction alone.
        /// </summary>
        public csiCalcInvarianza(csiComponent component, int index, bool bInit) : base(component, index)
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
            // Values are first taken from the object the component returns for this type, then a
            // fresh name replaces the copied one, so two objects never start with the same Nome.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            // Defaults apply only to fields still at zero; they satisfy St = SupAgr + AreeImp
            // (10000 = 5000 + 5000), so the first recalc passes its area check.
            if (St == 0) setVar("St", 10000);
            if (SupAgr == 0) setVar("SupAgr", 5000);
            if (AreeImp == 0) setVar("AreeImp", 5000);
            if (SupImp == 0) setVar("SupImp", 1000);
            if (SupPerm == 0) setVar("SupPerm", 2000);
            if (SupNT == 0) setVar("SupNT", 4000);
            if (Qamm == 0) setVar("Qamm", 10);
        }
        public override string objectName() { return "CalcInvarianza"; }

        public override int csiType() { return 3270; }

        public override int getIcon(int mode)
        {
            return 1166;
        }
        /// <summary>
        /// The template name gets a "_1" suffix while the rainfall check is off and "_2" while it
        /// is on, so the edit layout follows VerificaSign; an empty name is returned unchanged.
        /// </summary>
        public override string getDataEditTemplate(int mode) 
        {
            string fileXml = component.getDataEditTemplateFilename(this, mode);
            if (!fileXml.Equals(""))
            {
                if (!VerificaSign)
                    fileXml = ExtPath.AppendTo(fileXml, "_1");
                else
                    fileXml = ExtPath.AppendTo(fileXml, "_2");
            }
            return fileXml;
        }

        /// <summary>
        /// Only insert mode is checked: a name already used by another object of this type fails
        /// first, then an empty name; every other mode passes.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the columns are set to a semicolon-separated list of
            // property names.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;St;Verificato";
            }
            return ac;
        }

        /// <summary>
        /// The name selects how much is recomputed: "St" and "Do" update one derived value and
        /// return at once, and any other name runs the full volume, pipe and rainfall calculation.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("St"))
            {
                // Only the flag changes here; the tank volume is not recomputed for the new St
                // until recalc runs with another name.
                VerificaSign = (St > 10000);
                return true;
            }
            else if (name.Equals("Do"))
            {
                // Pipe discharge in l/s from Do in mm: area pi*D^2/4 in m^2 times
                // sqrt(2*9.81*hmax); 600 is 1000 l per m^3 times the 0.6 coefficient also used for
                // Amax. Example: Do = 60, hmax = 1 gives 0.002827 * 4.429 * 600 = 7.51 l/s.
                setVar("Qo", 600 * (Math.PI * Math.Pow(Do/1000, 2) / 4) * Math.Sqrt(19.62 * hmax));
                return true;
            }

            // Fixed coefficients of the specific-volume formula below, local to this method.
            double Shing = 50;
            double Skp = 15;
            double m = 0.48;
            // A zero total area would divide by zero in xT and xNT, so nothing is computed and
            // false is returned.
            if (St == 0) return false;
            // When the two pre-development areas do not add up to St the message is shown and true
            // is returned without recomputing, so earlier results stay in place.
            if (St != SupAgr + AreeImp)
            {
                csiActionCommand.ShowMessage(component, this, "La superficie totale deve essere pari alla somma di quella agricola e di quella permeabile");
                return true;
            }
            // Area-weighted sums with weight 0.9 for impermeable and 0.2 for permeable surface,
            // before and after development.
            double phiAnte = 0.9 * AreeImp + 0.2 * SupAgr;
            double phiPost = 0.9 * SupImp + 0.2 * SupPerm;
            // Shares of the total area that are and are not significantly transformed.
            double xT = SupT / St;
            double xNT = SupNT / St;
            // Example: AreeImp 2000, SupAgr 8000, SupImp 6000, SupPerm 4000, SupT 6000, SupNT
            // 4000, St 10000 give phiAnte 3400, phiPost 6200 and ratio 1.824; raised to 1/0.52 it
            // is 3.175, so Ws = 158.8 - 9 - 20 = 129.8.
            setVar("Ws", Shing * Math.Pow(phiPost / phiAnte, 1 / (1 - m)) - Skp * xT - Shing * xNT);
            // Ws is per 10000 m^2 of St, so it is scaled by St / 10000; in the example W = 129.8.
            setVar("W", Ws * St / 10000);
            // The design volume is the whole part of W plus one, so 129.8 gives 130, and a whole W
            // such as 129 also moves up, to 130; this overwrites any Wo entered through its
            // setter.
            setVar("Wo", Math.Truncate(W) + 1.0);

            // Both inputs must be positive: hmax = 0 would divide by zero in Amax, and the whole
            // pipe block is skipped otherwise.
            if (Qamm > 0 && hmax > 0)
            {
                // Qamm is per hectare, so St in m^2 is divided by 10000; Qamm 10 on 10000 m^2
                // gives 10 l/s.
                setVar("Qmax", Qamm * St / 10000);
                // Orifice area with coefficient 0.6; the factor 1000 turns l/s into m^3/s (/1000)
                // and m^2 into mm^2 (*1e6). Example: 10 l/s at hmax 1 gives 10000 / (0.6 * 4.429)
                // = 3763 mm^2.
                setVar("Amax", 1000 * Qmax / (0.6 * Math.Sqrt(19.62 * hmax)));
                // Diameter of a circle of area Amax, in mm: 3763 mm^2 gives sqrt(4 * 3763 / pi) =
                // 69.2 mm.
                setVar("Dmax", Math.Sqrt(4 * Amax / Math.PI));
            }
            // Runs only when the rainfall check is on, and uses the Qo last stored by
            // recalc("Do").
            if (VerificaSign)
            {
                // Rainfall depth in mm from the law a * tp^n, with tp in hours; a = 60, n = 0.3,
                // tp = 2 gives 73.9 mm.
                setVar("hp", a * Math.Pow(tp, n));
                // Depth in m times St in m^2 gives the rain volume in m^3: 73.9 mm on 10000 m^2 is
                // 739 m^3.
                setVar("Vp", hp/1000 * St);
                setVar("phi", (SupImp + SupPerm) > 0 ? phiPost / (SupImp + SupPerm) : 0);
                setVar("Ve", Vp * phi);
                // Pipe flow in l/s converted to m^3/s and run for tp hours: 7.51 l/s for 2 h gives
                // 54.1 m^3.
                setVar("Vs", Qo/1000 * tp * 3600);
                setVar("Vlam", Ve - Vs);

                // The check passes when the design volume Wo is at least the volume still to be
                // held back, Ve - Vs.
                setVar("Verificato", Wo >= Vlam);

            }
            return true;
        }

        #region public Property

        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Superficie territoriale")]
        [Description("Superficie territoriale pari alla somma del terreno agricolo e delle aree impermeabili ")]
        [Category(catGenerale)]
        public double St
        {
            get { return getVarD("St"); }
            set { setVar("St", value); }
        }
        #endregion

        #region ante operam
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree impermeabili")]
        [Description("Aree impermeabili")]
        [Category(catStatoAnte)]
        public double AreeImp
        {
            get { return getVarD("AreeImp"); }
            set { setVar("AreeImp", value); }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree permeabili")]
        [Description("Aree permeabili")]
        [Category(catStatoAnte)]
        public double SupAgr
        {
            get { return getVarD("SupAgr"); }
            set { setVar("SupAgr", value); }
        }
        #endregion

        #region post quantalonga
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree impermeabili")]
        [Description("Superficie impermeabili\n\rstrade,marciapiedi,pascheggi,piste ciclabili,ecc.")]
        [Category(catStatoPost)]
        public double SupImp
        {
            get { return getVarD("SupImp"); }
            set { setVar("SupImp", value); }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree permeabili")]
        [Description("Superficie permeabili\n\rverde,aiule,parchi,ecc.")]
        [Category(catStatoPost)]
        public double SupPerm
        {
            get { return getVarD("SupPerm"); }
            set { setVar("SupPerm", value); }
        }
        #endregion

        #region Indici di trasformazione
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree oggetto di trasformazione")]
        [Description("Terreno oggetto di significative trasformazioni")]
        [Category(catTrasform)]
        public double SupT
        {
            get { return getVarD("SupT"); }
            set { setVar("SupT", value); }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree inalterate")]
        [Description("Terreno non oggetto di significative trasformazioni")]
        [Category(catTrasform)]
        public double SupNT
        {
            get { return getVarD("SupNT"); }
            set { setVar("SupNT", value); }
        }
        #endregion

        #region Calcoli
        [DisplayName("Volume minimo specifico")]
        [Description("Volume minimo specifico calcolato")]
        [Category(catLaminazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ws
        {
            get { return getVarD("Ws"); }
        }
        [DisplayName("Volume minimo")]
        [Description("Volume minimo calcolato")]
        [Category(catLaminazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double W
        {
            get { return getVarD("W"); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume di progetto")]
        [Description("Volume di progetto")]
        [Category(catLaminazione)]
        public double Wo
        {
            get { return getVarD("Wo"); }
            set { setVar("Wo", value); }
        }
        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Portata ammissibile")]
        [Description("Portata ammissibile")]
        [Category(catTubo)]
        public double Qamm
        {
            get { return getVarD("Qamm"); }
            set { setVar("Qamm", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Battente massimo")]
        [Description("Battente massimo sul tubo di scarico")]
        [Category(catTubo)]
        public double hmax
        {
            get { return getVarD("hmax"); }
            set { setVar("hmax", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [Category(catTubo)]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }
        [SdM(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Sezione massima")]
        [Description("Sezione massima")]
        [Category(catTubo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Amax
        {
            get { return getVarD("Amax"); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro massimo")]
        [Description("Diametro massimo da utilizzare per la strozzatura")]
        [Category(catTubo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Dmax 
        {
            get { return getVarD("Dmax"); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro di progetto")]
        [Description("Diametro di progetto adottato per la strozzatura")]
        [Category(catTubo)]
        public double Do 
        {
            // A change here takes effect in Qo only once recalc("Do") runs.
            get { return getVarD("Do"); }
            set { setVarD("Do", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata di progetto")]
        [Description("Portata massima del diametro di progetto")]
        [Category(catTubo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
        }

        /// <summary>
        /// recalc("St") overwrites this flag with St &gt; 10000, so a value set by hand lasts only
        /// until St changes.
        /// </summary>
        [DisplayName("Effettua la verifica")]
        [Description("Verifica per trasformazioni significative")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificaSign
        {
            get { return getVarB("VerificaSign"); }
            set { setVarB("VerificaSign", value); }
        }
        [SdM(uSdM.anno, uSdM.anno)]
        [DisplayName("Tempo di ritorno")]
        [Description("Tempo di ritorno")]
        [Category(catPeriodoT)]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set { setVar("Tr", value); }
        }
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Legge di pioggia coeff.a")]
        [Description("Legge di pioggia coeff.a")]
        [Category(catPeriodoT)]
        public double a
        {
            get { return getVarD("a"); }
            set { setVar("a", value); }
        }
        [DisplayName("Legge di pioggia coeff.n")]
        [Description("Legge di pioggia coeff.n")]
        [Category(catPeriodoT)]
        public double n
        {
            get { return getVarD("n"); }
            set { setVar("n", value); }
        }
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata di pioggia")]
        [Description("Durata di pioggia critica per la verifica")]
        [Category(catPeriodoT)]
        public double tp
        {
            get { return getVarD("tp"); }
            set { setVar("tp", value); }
        }
        [DisplayName("Coeff.di afflusso medio")]
        [Description("Coeff.di afflusso medio dell'area trasformata")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double phi
        {
            get { return getVarD("phi"); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza di pioggia h")]
        [Description("Altezza di pioggia h")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hp
        {
            get { return getVarD("hp"); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume piovuto")]
        [Description("Volume piovuto durante la pioggia critica")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vp
        {
            get { return getVarD("Vp"); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume effluente")]
        [Description("Volume che arriva alla vasca")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ve
        {
            get { return getVarD("Ve"); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume scaricato")]
        [Description("Volume scaricato attraverso il tubo")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vs
        {
            get { return getVarD("Vs"); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume da laminare")]
        [Description("Volume da laminare")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vlam
        {
            get { return getVarD("Vlam"); }
        }
        [Description("Verifica Volume da laminare<=Volume minimo della vasca")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Verificato
        {
            get { return getVarB("Verificato"); }
        }

        #endregion

    }
}
