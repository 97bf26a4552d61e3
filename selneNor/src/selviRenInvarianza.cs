/*
 * Sizes a retention tank and its outlet pipe from a site's land-use areas, and can also check the
 * tank against a design storm. Inputs are stored by name through setVar and read back by the
 * property getters. Computed values have no setter and are written only by recalc, which takes the
 * name of the changed input. A full pass of recalc works in stages. It derives the specific volume
 * Ws and then W and the rounded-up design volume Wo. Next come the allowed outlet flow, area and
 * diameter. When VerificaSign is on, a storm volume balance sets Verificato.
 */
using selneNor.core;
using System;
using System.ComponentModel;
using System.Data.Common;

namespace selneNor
{
    public class selviRenInvarianza : selviRenObject
    {

        /// <summary>
        /// The letter prefixes make the property grid, which sorts categories alphabetically, list
        /// the groups in order from A to G.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catStatoAnte = "B) Stato ante operam";
        public const string catStatoPost = "C) Stato post operam";
        public const string catTrasform = "D) Indici di trasformazione area";
        public const string catLaminazione = "E) Vasca di laminazione";
        public const string catTubo = "F) Tubazione di scarico";
        public const string catPeriodoT = "G) Verifica per trasformazioni significative";

        public selviRenInvarianza(csiComponent component) : base(component,0)
        {
        }

        public selviRenInvarianza(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Only this overload runs init, and only when bInit is true. The other constructors leave
        /// the variables untouched.
        /// </summary>
        public selviRenInvarianza(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Inizializzazione di una nuova variabile
        /// </summary>
        public override void init()
        {
            // Starts from the object component.getObject returns for this type, then takes the
            // next free name. Each listed input still at zero then gets a default, and nonzero
            // copied values are kept. The defaults meet the area rule in recalc (10000 = 5000 +
            // 5000), so the first full pass is not stopped by the message.
            base.init();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (St == 0) setVar("St", 10000);
            if (SupAgr == 0) setVar("SupAgr", 5000);
            if (AreeImp == 0) setVar("AreeImp", 5000);
            if (SupImp == 0) setVar("SupImp", 1000);
            if (SupPerm == 0) setVar("SupPerm", 2000);
            if (SupNT == 0) setVar("SupNT", 4000);
            if (Qamm == 0) setVar("Qamm", 10);
        }

        public override string objectName()
        {
            return "CalcInvarianza";
        }

        public override int csiType()
        {
            return (int)uSdM.utypes.uCalcInvarianza;
        }

        public override int getIcon(int mode)
        {
            return (int)uSdM.uIcon.uCalcInvarianza;
        }

        public override string getDataEditTemplate(int mode)
        {
            // An empty filename is returned unchanged. Otherwise the suffix picks one layout when
            // VerificaSign is off (_1) and another when it is on (_2).
            string s = component.getDataEditTemplateFilename(this, mode);
            if ( !s.Equals("")) 
            {
                if (!VerificaSign) s = s.AppendTo("_1");
                else s = s.AppendTo("_2");
            }
            return s;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert)
            {
                // Name rules apply only on insert: a name already stored for this type, or an
                // empty one, is refused with a message. Every other mode passes.
                if (component.getDataCount(csiType(), "Nome", this.Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiEvents.commands.cmdGridGetRows)
            {
                if (ac.mode == (int)csiActionCommand.confGridRows.modeGridShowLine) ac.columns = "Nome;St;Verificato";
            }
            return ac;
        }

        public override bool recalc(string name)
        {
            // St and Do return early, so a change to either updates only VerificaSign or Qo. Any
            // other name runs the full sizing below.
            if (name.Equals("St"))
            {
                // Turns the check on when St exceeds 10000 m², one hectare, and off otherwise.
                // This overwrites the stored choice each time St changes.
                VerificaSign = (St > (1*10000))?true:false;
                return true;
            }
            else if (name.Equals("Do"))
            {
                // Outlet flow in l/s for the chosen diameter, the inverse of the Dmax step. Do in
                // mm becomes metres, and 600 is the 0.6 factor used for Amax times 1000 for
                // litres. With Do = 69.2 mm and hmax = 1 m, Qo ≈ 10 l/s. The hmax in force when Do
                // changes is the one used.
                setVar("Qo", 600*(3.1415926535897931*Math.Pow(Do/1000, 2)/4)*Math.Sqrt(2*9.81*hmax));
                return true;
            }

            /* 
            Coefficiente adimensionale in funzione della tipologia di zona e del rapporto
            tra le aree di pertinenza impermeabili e le aree di pertinenza permeabili.
            */
            double c = 50;
            /* 
            Coefficiente adimensionale in funzione della tipologia di zona e del rapporto
            tra le aree di pertinenza impermeabili e le aree di pertinenza permeabili.
            */
            double d = 15;
            /* 
            Curva di possibilità pluviometrica 
            h=a*t^n con n=0.48 medio dei valori italiani
            acrescimo unitario di pioggia   1/S * dh/dt = n/t
            * 
            dh=on è espressa in ÒmmÓ relativamente ad un'area campione unitaria strettamente superiore, in mg, a quella oggetto della trasformazione, per le sole aree di pertinenza interessate dalla trasformazione; 
            per lÕagricoltura, lÕurbanizzazione potenzialmente determinata dallÕuso agricolo consentito dallo strumento urbanistico vigente, vdi Durata t in orario di progetto nella rete dei percorsi afferenti allÕinvaso (minimo 30 minuti)
            */
            double nMedio = 0.48;

            // A zero St stops here with false, before any division by St.
            if (St==0) return false;
            // The pre-development areas must add up to St exactly, compared as doubles. Otherwise
            // the message is shown and nothing is recalculated, though true is still returned.
            if (St != SupAgr+AreeImp)
            {
                csiActionCommand.ShowMessage(component,this,"La superficie totale deve essere pari alla somma di quella agricola e di quella permeabile");
                return true;
            }
            // K and D weight impermeable area by 0.9 and permeable area by 0.2, before and after
            // development. Spos and Snon are the transformed and untouched shares of St.
            double K = 0.9 * AreeImp + 0.2 * SupAgr;
            double D = 0.9 * SupImp + 0.2 * SupPerm;
            double Spos = SupT / St;
            double Snon = SupNT / St;
            // The exponent is 1/(1−0.48) ≈ 1.923. Example: SupAgr 10000 and AreeImp 0 give K =
            // 2000, and SupImp 6000 with SupPerm 4000 gives D = 6200. Then 3.1^1.923 ≈ 8.81 and
            // 50·8.81 ≈ 440.4. With SupT 10000 and SupNT 0 on St 10000, Ws ≈ 440.4 − 15 − 0 ≈
            // 425.4.
            double Ws = c * Math.Pow(D / K, 1 / (1 - nMedio)) - d * Spos - c * Snon;
            setVar("Ws", Ws);

            // Ws is per hectare, so it is scaled by St in hectares. In the example, W ≈ 425.4.
            double W = Ws * (St / 10000);
            setVar("W", W);

            // Always rounds up to the next whole cubic metre: 425.4 gives 426, and an exact 425
            // also gives 426.
            double Wo = Math.Truncate(W) + 1;
            setVar("Wo", Wo);

            // calcolo al massimo battente sul tubo
            // hmax
            if ((Qamm > 0) && (hmax > 0))
            {
                // mc/sec = l/sec ad ha
                double Qmax = Qamm * (St / 10000);
                // This block runs only when Qamm and hmax are both positive, so a zero head never
                // reaches the root or the division below. Qmax is the flow per hectare times the
                // hectares: 10 l/s/ha on 10000 m² gives 10 l/s.
                setVar("Qmax", Qmax);
                // Amax
                double Amax = (Qmax * 1000) / (0.6 * Math.Sqrt(2 * 9.81 * hmax));
                // Opening area in mm² that passes Qmax under head hmax. The factor 1000 turns l/s
                // into m³/s and m² into mm² in one step. With Qmax 10 and hmax 1 m,
                // 0.6·sqrt(19.62) ≈ 2.658, so Amax ≈ 3763 mm².
                setVar("Amax", Amax);
                // Dmax
                double Dmax = Math.Sqrt(4 * Amax / Math.PI);
                // Diameter of a circle of area Amax: sqrt(4·3763/π) ≈ 69.2 mm.
                setVar("Dmax",Dmax);
            }

            /* VERIFICA */
            if (VerificaSign)
            {
                // hp = a*t^n
                double hp = a*Math.Pow(tp,n);
                // Rain depth in mm over tp hours. With a = 50, n = 0.5 and tp = 1, hp = 50 mm.
                setVar("hp", hp);

                // vp=hp*St
                double Vp = (hp / 1000) * St;
                // Millimetres become metres over St in m²: 50 mm on 10000 m² is 500 m³.
                setVar("Vp", Vp);

                // phi: mean runoff coefficient of the post operam areas, weighted as in D
                double phi = ((SupImp + SupPerm) > 0) ? D / (SupImp + SupPerm) : 0;
                setVar("phi", phi);

                // ve=vp*phi
                double Ve = Vp * phi;
                // Part of the rain reaches the tank: with phi 0.6, 500 m³ gives 300 m³.
                setVar("Ve", Ve);

                // vs=Qo*tp
                double Vs = ((Qo / 1000) * tp) * 3600;
                // Qo in l/s becomes m³/s, and tp in hours becomes seconds through 3600. So Qo 10
                // and tp 1 give 36 m³.
                setVar("Vs", Vs);

                // vlam=ve-vs
                double Vlam = Ve - Vs;
                // In the example, 300 − 36 = 264 m³. The value is negative when the outlet drains
                // more than flows in.
                setVar("Vlam", Vlam);

                // Written only while VerificaSign is on. With the check off, Verificato keeps its
                // last value.
                setVar("Verificato", (Wo >= Vlam));
            }
            return true;
        }



        // DATI
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Superficie territoriale")]
        [Description("Superficie territoriale pari alla somma del terreno agricolo e delle aree impermeabili ")]
        [Category(catGenerale)]
        public double St { get { return getVarD(); } set { setVar("St", value); } }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree impermeabili")]
        [Description("Aree impermeabili")]
        [Category(catStatoAnte)]
        public double AreeImp { get { return getVarD(); } set { setVar("AreeImp", value); } }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree permeabili")]
        [Description("Aree permeabili")]
        [Category(catStatoAnte)]
        public double SupAgr { get { return getVarD(); } set { setVar("SupAgr", value); } }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree impermeabili")]
        [Description("Superficie impermeabili\n\rstrade,marciapiedi,pascheggi,piste ciclabili,ecc.")]
        [Category(catStatoPost)]
        public double SupImp { get { return getVarD(); } set { setVar("SupImp", value); } }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree permeabili")]
        [Description("Superficie permeabili\n\rverde,aiule,parchi,ecc.")]
        [Category(catStatoPost)]
        public double SupPerm { get { return getVarD(); } set { setVar("SupPerm", value); } }
        /// <summary>
        /// recalc divides SupT and SupNT by St to get the shares in Ws. Nothing requires the two to
        /// add up to St.
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree oggetto di trasformazione")]
        [Description("Terreno oggetto di significative trasformazioni")]
        [Category(catTrasform)]
        public double SupT { get { return getVarD(); } set { setVar("SupT", value); } }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree inalterate")]
        [Description("Terreno non oggetto di significative trasformazioni")]
        [Category(catTrasform)]
        public double SupNT { get { return getVarD(); } set { setVar("SupNT", value); } }
        // CALCOLATE
        [DisplayName("Volume minimo specifico")]
        [Description("Volume minimo specifico calcolato")]
        [Category(catLaminazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ws { get { return getVarD(); } }
         /// <summary>
         /// The computed properties get their values only from the setVar calls in recalc.
         /// </summary>
         [DisplayName("Volume minimo")]
        [Description("Volume minimo calcolato")]
        [Category(catLaminazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double W { get { return getVarD(); } }
        /// <summary>
        /// The setter stores a value, but every full recalc pass overwrites it with Truncate(W)+1.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume di progetto")]
        [Description("Volume di progetto")]
        [Category(catLaminazione)]
        public double Wo { get { return getVarD(); } set { setVar("Wo", value); } }
        // DATI
        
        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Portata ammissibile")]
        [Description("Portata ammissibile")]
        [Category(catTubo)]
        public double Qamm { get { return getVarD(); } set { setVar("Qamm", value); } }
        /// <summary>
        /// Head in metres, read by both the Qmax/Amax/Dmax sizing and the Qo formula.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Battente massimo")]
        [Description("Battente massimo sul tubo di scarico")]
        [Category(catTubo)]
        public double hmax { get { return getVarD(); } set { setVar("hmax", value); } }
        // CALCOLATE
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [Category(catTubo)]
        public double Qmax { get { return getVarD(); } }
        [SdM(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Sezione massima")]
        [Description("Sezione massima")]
        [Category(catTubo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Amax { get { return getVarD(); } }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro massimo")]
        [Description("Diametro massimo da utilizzare per la strozzatura")]
        [Category(catTubo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Dmax { get { return getVarD(); } }
        // DATI
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro di progetto")]
        [Description("Diametro di progetto adottato per la strozzatura")]
        [Category(catTubo)]
        public double Do { get { return getVarD(); } set { setVarD("Do", value); } }
        /// <summary>
        /// Written only by the Do branch of recalc. Vs reads it in the storm check.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        // CALCOLATE
        [DisplayName("Portata di progetto")]
        [Description("Portata massima del diametro di progetto")]
        [Category(catTubo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo { get { return getVarD(); } }
        
        // DATI
        [DisplayName("Effettua la verifica")]
        [Description("Verifica per trasformazioni significative")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificaSign { get { return getVarB(); } set { setVarB("VerificaSign", value); } }
        [SdM(uSdM.anno, uSdM.anno)]
        [DisplayName("Tempo di ritorno")]
        [Description("Tempo di ritorno")]
        [Category(catPeriodoT)]
        public double Tr { get { return getVarD(); } set { setVar("Tr", value); } }
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Legge di pioggia coeff.a")]
        [Description("Legge di pioggia coeff.a")]
        [Category(catPeriodoT)]
        public double a { get { return getVarD(); } set { setVar("a", value); } }
        [DisplayName("Legge di pioggia coeff.n")]
        [Description("Legge di pioggia coeff.n")]
        [Category(catPeriodoT)]
        public double n { get { return getVarD(); } set { setVar("n", value); } }
        /// <summary>
        /// In hours: hp uses tp directly in a·tp^n, while Vs multiplies it by 3600.
        /// </summary>
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata di pioggia")]
        [Description("Durata di pioggia critica per la verifica")]
        [Category(catPeriodoT)]
        public double tp { get { return getVarD(); } set { setVar("tp", value); } }
        // CALCOLATE
        [DisplayName("Coeff.di afflusso medio")]
        [Description("Coeff.di afflusso medio dell'area trasformata")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double phi { get { return getVarD(); } }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza di pioggia h")]
        [Description("Altezza di pioggia h")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hp { get { return getVarD(); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume piovuto")]
        [Description("Volume piovuto durante la pioggia critica")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vp { get { return getVarD(); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume effluente")]
        [Description("Volume che arriva alla vasca")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ve { get { return getVarD(); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume scaricato")]
        [Description("Volume scaricato attraverso il tubo")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vs { get { return getVarD(); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume da laminare")]
        [Description("Volume da laminare")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vlam { get { return getVarD(); } }
        [Description("Verifica Volume da laminare<=Volume minimo della vasca")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Verificato { get { return getVarB(); } }


    }

}
