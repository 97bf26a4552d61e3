/*
 * Models a steel gusset-plate joint as named values edited in a property grid. Each input is read
 * and written under a string key equal to its property name, while the result properties have
 * getters only. recalc copies every input into a UnioneAcciaioNodoPiastra, runs its bolt, plate
 * and weld checks, then writes the results under the keys those read-only properties read. In this
 * class the result keys are written only by recalc, so edited inputs leave the shown results stale
 * until it runs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiUnioneNodoFazzolettoFE : csiCalcObject
    {
        /// <summary>
        /// The letter prefixes fix the order of the groups, since a property grid sorts categories
        /// alphabetically: inputs fall under B to E and results under F.1 to F.3.
        /// </summary>
        public const string catBulloni = "B) Bulloni";
        public const string catPiastra = "C) Piastra";
        public const string catSaldatura = "D) Saldatura";
        public const string catSollecitazioni = "E) Sollecitazioni";
        public const string catVerificaBulloni = "F.1) Verifica bulloni";
        public const string catVerificaPiastra = "F.2) Verifica piastra";
        public const string catVerificaSaldatura = "F.3) Verifica saldatura";
        /// <summary>
        /// Every constructor passes the component and an index to the base class; the
        /// single-argument form uses index 0.
        /// </summary>
        public csiUnioneNodoFazzolettoFE(csiComponent component) : base(component, 0) { }
        public csiUnioneNodoFazzolettoFE(csiComponent component, int index) : base(component, index) { }
        public csiUnioneNodoFazzolettoFE(csiComponent component, int index, bool bInit) : base(component, index) { }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName() { return "UnioneNodoFazzolettoFE"; }
        public override int csiType() { return 3306; }
        public override int getIcon(int mode) { return 1259; }

        /// <summary>
        /// Each input property stores its value under a key identical to its own name, and recalc
        /// reads it back through the property, so the getter and setter keys must stay the same
        /// string.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza")]
        [Description("Resistenza dei bulloni")]
        [Category(catBulloni)]
        public double ftb_bull
        {
            get { return getVarD("ftb_bull"); }
            set { setVar("ftb_bull", value); }
        }

        /// <summary>
        /// Bolt diameter and count are integers, so grid entries are held as whole numbers before
        /// recalc passes them on as diam_bull and num_bull.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro")]
        [Description("Diametro dei bulloni")]
        [Category(catBulloni)]
        public int diametro_bull
        {
            get { return getVarI("diametro_bull"); }
            set { setVar("diametro_bull", value); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Numero")]
        [Description("Numero di bulloni")]
        [Category(catBulloni)]
        public int Num_bull
        {
            get { return getVarI("Num_bull"); }
            set { setVar("Num_bull", value); }
        }
        /// <summary>
        /// Read-only: it shows whatever recalc last stored under this key from the calculation's
        /// resistant area.
        /// </summary>
        [SdM(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Area resistente")]
        [Description("Area resistente")]
        [Category(catBulloni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double areaRes_bull
        {
            get { return getVarD("areaRes_bull"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza")]
        [Description("Resistenza della piastra")]
        [Category(catPiastra)]
        public double ftk_piastra
        {
            get { return getVarD("ftk_piastra"); }
            set { setVar("ftk_piastra", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore")]
        [Description("Spessore della lamiera")]
        [Category(catPiastra)]
        public double spess_piastra
        {
            get { return getVarD("spess_piastra"); }
            set { setVar("spess_piastra", value); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro fori")]
        [Description("Diametro dei fori della lamiera")]
        [Category(catPiastra)]
        public int dfori_piastra
        {
            get { return getVarI("dfori_piastra"); }
            set { setVar("dfori_piastra", value); }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza")]
        [Description("Resistenza minore tra gli elementi collegati")]
        [Category(catSaldatura)]
        public double fyk_sald
        {
            get { return getVarD("fyk_sald"); }
            set { setVar("fyk_sald", value); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catSaldatura)]
        public double len_sald
        {
            get { return getVarD("len_sald"); }
            set { setVar("len_sald", value); }
        }
        /// <summary>
        /// The weld inputs reach the calculation under other names: spess_sald becomes spess_gola
        /// and len_sald becomes len_cordone, while fyk_sald and alfa_sald keep theirs.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore gola")]
        [Description("Spessore gola")]

        [Category(catSaldatura)]
        public double spess_sald
        {
            get { return getVarD("spess_sald"); }
            set { setVar("spess_sald", value); }
        }
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Inclinazione")]
        [Description("Inclinazione della saldatura rispetto all'orizzontale")]
        [Category(catSaldatura)]
        public double alfa_sald
        {
            get { return getVarD("alfa_sald"); }
            set { setVar("alfa_sald", value); }
        }

        /// <summary>
        /// N, T and M are the applied actions shared by all three checks; recalc copies each once
        /// into the calculation object.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Sforzo normale applicato")]
        [Category(catSollecitazioni)]
        public double N
        {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio applicato")]
        [Category(catSollecitazioni)]
        public double T
        {
            get { return getVarD("T"); }
            set { setVar("T", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento applicato")]
        [Category(catSollecitazioni)]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }


        /// <summary>
        /// Result properties have getters only and read keys that recalc writes: slot 0 of FvRd and
        /// FvEd feeds the bolt results and slot 1 the plate results.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza")]
        [Description("Resistenza al taglio bulloni")]
        [Category(catVerificaBulloni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvRd_bull
        {
            get { return getVarD("FvRd_bull"); }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Azione")]
        [Description("Azione di taglio sui bulloni")]
        [Category(catVerificaBulloni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvEd_bull
        {
            get { return getVarD("FvEd_bull"); }
        }


        [DisplayName("Verifica")]
        [Description("Verifica a taglio dei bulloni")]
        [Category(catVerificaBulloni)]
        public string Ver_bull
        {
            get { return getVarS("Ver_bull"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Resistenza")]
        [Description("Resistenza della piastra")]
        [Category(catVerificaPiastra)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvRd_piastra
        {
            get { return getVarD("FvRd_piastra"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione")]
        [Description("Azione sulla piastra")]
        [Category(catVerificaPiastra)]
        [TypeConverter(typeof(selneNorDoubleConverter))]

        public double FvEd_piastra
        {
            get { return getVarD("FvEd_piastra"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica della piastra")]
        [Category(catVerificaPiastra)]
        public string Ver_piastra
        {
            get { return getVarS("Ver_piastra"); }
        }

        /// <summary>
        /// The weld has two resistances and two stresses. Slots 2 and 3 of FvEd give to_sald and
        /// tp_sald, and slots 2 and 3 of FvRd give FvRd1_sald and FvRd2_sald, so index 2 always
        /// means orthogonal and index 3 parallel.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza ortogonale")]
        [Description("Resistenza alla tensione tangenziale ortogonale al cordone(to)")]
        [Category(catVerificaSaldatura)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvRd1_sald
        {
            get { return getVarD("FvRd1_sald"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza parallela")]
        [Description("Resistenza alla tensione tangenziale parallela al cordone(tp)")]
        [Category(catVerificaSaldatura)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvRd2_sald
        {
            get { return getVarD("FvRd2_sald"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tensione ortogonale")]
        [Description("Tensione tangenziale ortogonale all'asse del cordone d'angolo")]
        [Category(catVerificaSaldatura)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double to_sald
        {
            get { return getVarD("to_sald"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tensione parallela")]
        [Description("Tensione tangenziale parallela all'asse del cordone d'angolo")]
        [Category(catVerificaSaldatura)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tp_sald
        {
            get { return getVarD("tp_sald"); }
        }

        /// <summary>
        /// Unlike the bolt and plate verdicts, this one is assembled in recalc from two separate
        /// weld verdicts.
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Verifica della saldatura")]
        [Category(catVerificaSaldatura)]
        public string Ver_sald
        {
            get { return getVarS("Ver_sald"); }
        }


        /// <summary>
        /// Builds a fresh calculation object on every call, so no result from an earlier run
        /// carries into the next; the method always returns true.
        /// </summary>
        public override bool recalc(String name)
        {
            UnioneAcciaioNodoPiastra acciaio = new UnioneAcciaioNodoPiastra()
            {
                ftb_bull = this.ftb_bull,
                num_bull = this.Num_bull,
                diam_bull = this.diametro_bull,

                ftk_piastra = this.ftk_piastra,
                spess_piastra = this.spess_piastra,
                dfori_piastra = this.dfori_piastra,

                fyk_sald = this.fyk_sald,
                alfa_sald = this.alfa_sald,
                spess_gola = this.spess_sald,
                len_cordone= this.len_sald,

                N = this.N,T=this.T, M = this.M
            };

            // All three checks run before any result array is read, because the setVar calls below
            // take their values from FvRd, FvEd and Ver.
            acciaio.verifica_bulloni();
            acciaio.verifica_piastra();
            acciaio.verifica_saldatura();
            //inserisco i valori in output nella scheda
            setVar("areaRes_bull", acciaio.Ares_bull);

            // The indexes used here must line up with how the calculation object fills its arrays:
            // 0 for bolts, 1 for the plate.
            setVar("FvRd_bull", acciaio.FvRd[0]);
            setVar("FvEd_bull", acciaio.FvEd[0]);
            setVar("Ver_bull", acciaio.Ver[0]);

            setVar("FvRd_piastra", acciaio.FvRd[1]);
            setVar("FvEd_piastra", acciaio.FvEd[1]);
            setVar("Ver_piastra", acciaio.Ver[1]);

            // Weld stresses and resistances are stored as four separate values, so the grid shows
            // the orthogonal and parallel pairs side by side.
            setVar("to_sald", acciaio.FvEd[2]);
            setVar("tp_sald", acciaio.FvEd[3]);
            setVar("FvRd1_sald", acciaio.FvRd[2]);
            setVar("FvRd2_sald", acciaio.FvRd[3]);
            

            // Merges the two weld verdicts. Both "OK" gives "OK"; both failing gives the two
            // messages joined by a space; otherwise the single failing message is stored. For
            // example, Ver[2] = "OK" and Ver[3] = "NO" fail the first three tests and store "NO".
            // The comparison is exact and case-sensitive, so "ok" counts as a failure.
            if (acciaio.Ver[2].Equals("OK") && acciaio.Ver[3].Equals("OK"))
                setVar("Ver_sald", "OK");
            else if (!acciaio.Ver[2].Equals("OK") && !acciaio.Ver[3].Equals("OK"))
                setVar("Ver_sald", acciaio.Ver[2] + " " + acciaio.Ver[3]);
            else if (!acciaio.Ver[2].Equals("OK"))
                setVar("Ver_sald", acciaio.Ver[2]);
            else if (!acciaio.Ver[3].Equals("OK"))
                setVar("Ver_sald", acciaio.Ver[3]);

            return true;
        }


    }
}
