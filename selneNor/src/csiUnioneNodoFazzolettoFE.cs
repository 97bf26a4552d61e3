/*
 * Checks a steel gusset-plate joint by copying the bolt, plate, weld and load inputs into a
 * UnioneAcciaioNodoPiastra calculator, running its bolt, plate and weld checks, and writing the
 * results back into the named-variable store under fixed keys. Inputs are read and written through
 * getVar and setVar, using the property name as the key. The result properties have getters only,
 * so they change only when recalc runs. Result arrays are read by position: 0 for the bolts, 1 for
 * the plate, and 2 and 3 for the two weld stress components.
 */
using selviRen;
using selneNor.core;
using System;
using System.ComponentModel;

namespace selneNor
{
    public class csiUnioneNodoFazzolettoFE : selviRenObject
    {
        #region costanti
        /// <summary>
        /// The letter-number prefixes order the grid so the input groups B to E come first,
        /// followed by the three check groups F.1 to F.3.
        /// </summary>
        public const string catBulloni = "B) Bulloni";
        public const string catPiastra = "C) Piastra";
        public const string catSaldatura = "D) Saldatura";
        public const string catSollecitazioni = "E) Sollecitazioni";
        public const string catVerificaBulloni = "F.1) Verifica bulloni";
        public const string catVerificaPiastra = "F.2) Verifica piastra";
        public const string catVerificaSaldatura = "F.3) Verifica saldatura";
        #endregion

        public csiUnioneNodoFazzolettoFE(csiComponent component) : base(component, 0) { }
        public csiUnioneNodoFazzolettoFE(csiComponent component, int index) : base(component, index) { }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// No joint-specific defaults are set, so the inputs keep whatever base.setDefault leaves
        /// in the store.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "UnioneNodoFazzolettoFE";
        }

        public override int csiType()
        {
            return 3306;
        }

        public override int getIcon(int mode)
        {
            return 1259;
        }

        public override bool recalc(string name)
        {
            // Several names differ between the two sides: Num_bull becomes num_bull, diametro_bull
            // becomes diam_bull, spess_sald becomes spess_gola and len_sald becomes len_cordone. A
            // fresh calculator is built on every call, so no state carries over from one
            // recalculation to the next.
            UnioneAcciaioNodoPiastra nodoPiastra = new UnioneAcciaioNodoPiastra()
            {
                ftb_bull = ftb_bull,
                num_bull = Num_bull,
                diam_bull = diametro_bull,
                ftk_piastra = ftk_piastra,
                spess_piastra = spess_piastra,
                dfori_piastra = dfori_piastra,
                fyk_sald = fyk_sald,
                alfa_sald = alfa_sald,
                spess_gola = spess_sald,
                len_cordone = len_sald,

                N = N,
                M = M,
                T = T
            };

            // All three checks run before any result is read, and the results are then read by
            // index from FvRd, FvEd and Ver.
            nodoPiastra.verifica_bulloni();
            nodoPiastra.verifica_piastra();
            nodoPiastra.verifica_saldatura();
            // Each key must match the one read by the matching getter below, such as areaRes_bull
            // or FvRd_bull, or that property keeps showing its previous value.
            setVar("areaRes_bull", nodoPiastra.Ares_bull);
            setVar("FvRd_bull", nodoPiastra.FvRd[0]);
            setVar("FvEd_bull", nodoPiastra.FvEd[0]);
            setVar("Ver_bull", nodoPiastra.Ver[0]);
            setVar("FvRd_piastra", nodoPiastra.FvRd[1]);
            setVar("FvEd_piastra", nodoPiastra.FvEd[1]);
            setVar("Ver_piastra", nodoPiastra.Ver[1]);
            // For the weld, FvEd slots 2 and 3 hold the orthogonal and parallel stresses, and FvRd
            // slots 2 and 3 hold the matching resistances.
            setVar("to_sald", nodoPiastra.FvEd[2]);
            setVar("tp_sald", nodoPiastra.FvEd[3]);
            setVar("FvRd1_sald", nodoPiastra.FvRd[2]);
            setVar("FvRd2_sald", nodoPiastra.FvRd[3]);
            // The two weld verdicts are merged into one. If both are "OK" the result is "OK". If
            // both fail, their texts are joined with a space, so "A" and "B" become "A B". If only
            // one fails, the result is just its text. The four branches cover every case, so
            // Ver_sald is always rewritten. Ver[2] and Ver[3] must be non-null, or Equals throws.
            if (nodoPiastra.Ver[2].Equals("OK") && nodoPiastra.Ver[3].Equals("OK"))
                setVar("Ver_sald", "OK");
            else if (!nodoPiastra.Ver[2].Equals("OK") && !nodoPiastra.Ver[3].Equals("OK"))
                setVar("Ver_sald", (nodoPiastra.Ver[2] + " " + nodoPiastra.Ver[3]));
            else if (!nodoPiastra.Ver[2].Equals("OK")) 
                setVar("Ver_sald", nodoPiastra.Ver[2]);
            else if (!nodoPiastra.Ver[3].Equals("OK"))
                setVar("Ver_sald", nodoPiastra.Ver[3]);

            // This always returns true; a failed check shows only in the Ver_* strings, not in the
            // return value.
            return true;
        }



        #region proprietà

        #region bulloni
        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza")]
        [Description("Resistenza dei bulloni"), Category(catBulloni)]
        public double ftb_bull { get => getVarD("ftb_bull"); set => setVar("ftb_bull", value); }


        /// <summary>
        /// The value is stored as an int via getVarI, so this diameter and dfori_piastra hold whole
        /// millimetres only.
        /// </summary>
        [SdM(uSdM.mm)]
        [DisplayName("Diametro")]
        [Description("Diametro dei bulloni"), Category(catBulloni)]
        public int diametro_bull { get => getVarI("diametro_bull"); set => setVar("diametro_bull", value); }

        /// <summary>
        /// There is no range check here, so the count goes straight to the calculator as num_bull.
        /// </summary>
        [SdM(uSdM.mm)]
        [DisplayName("Numero")]
        [Description("Numero di bulloni"), Category(catBulloni)]
        public int Num_bull { get => getVarI("Num_bull"); set => setVar("Num_bull", value); }

        /// <summary>
        /// This is filled only by recalc from the calculator's Ares_bull; a read before the first
        /// recalc returns whatever the store already holds for the key.
        /// </summary>
        [SdM(uSdM.mmq)]
        [DisplayName("Area resistente")]
        [Description("Area resistente")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category(catBulloni)]
        public double areaRes_bull { get => getVarD("areaRes_bull"); }
        #endregion

        #region piastra
        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza")]
        [Description("Resistenza della piastra"), Category(catPiastra)]
        public double ftk_piastra { get => getVarD("ftk_piastra"); set => setVar("ftk_piastra", value); }

        [SdM(uSdM.mm)]
        [DisplayName("Spessore")]
        [Description("Spessore della lamiera"), Category(catPiastra)]
        public double spess_piastra { get => getVarD("spess_piastra"); set => setVar("spess_piastra", value); }

        [SdM(uSdM.mm)]
        [DisplayName("Diametro fori")]
        [Description("Diametro dei fori della lamiera"), Category(catPiastra)]
        public int dfori_piastra { get => getVarI("dfori_piastra"); set => setVar("dfori_piastra", value); }
        #endregion

        #region saldature
        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza")]
        [Description("Resistenza minore tra gli elementi collegati"), Category(catSaldatura)]
        public double fyk_sald { get => getVarD("fyk_sald"); set => setVar("fyk_sald", value); }

        [SdM(uSdM.mm)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza"), Category(catSaldatura)]
        public double len_sald { get => getVarD("len_sald"); set => setVar("len_sald", value); }

        [SdM(uSdM.mm)]
        [DisplayName("Spessore gola")]
        [Description("Spessore gola"), Category(catSaldatura)]
        public double spess_sald { get => getVarD("spess_sald"); set => setVar("spess_sald", value); }

        /// <summary>
        /// The angle is passed unchanged as alfa_sald to the calculator.
        /// </summary>
        [SdM(uSdM.gradoc)]
        [DisplayName("Inclinazione")]
        [Description("Inclinazione della saldatura rispetto all'orizzontale"), Category(catSaldatura)]
        public double alfa_sald { get => getVarD("alfa_sald"); set => setVar("alfa_sald", value); }
        #endregion

        #region forze
        /// <summary>
        /// The loads are handed to the calculator unchanged, with N and T in kN and M in kNm as
        /// declared on these properties.
        /// </summary>
        [SdM(uSdM.kN)]
        [Description("Sforzo normale applicato"), Category(catSollecitazioni)]
        public double N { get => getVarD("N"); set => setVar("N", value); }

        [SdM(uSdM.kN)]
        [Description("Taglio applicato"), Category(catSollecitazioni)]
        public double T { get => getVarD("T"); set => setVar("T", value); }

        [SdM(uSdM.kNm)]
        [Description("Momento applicato"), Category(catSollecitazioni)]
        public double M { get => getVarD("M"); set => setVar("M", value); }
        #endregion

        #region bulloni
        /// <summary>
        /// This is read from slot 0 of FvRd, and FvEd_bull and Ver_bull come from slot 0 of their
        /// arrays; all three are written by recalc.
        /// </summary>
        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza")]
        [Description("Resistenza al taglio bulloni"), Category(catVerificaBulloni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvRd_bull { get => getVarD("FvRd_bull"); }

        [SdM(uSdM.N_mmq)]
        [DisplayName("Azione")]
        [Description("Azione di taglio sui bulloni"), Category(catVerificaBulloni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvEd_bull { get => getVarD("FvEd_bull"); }

        [DisplayName("Verifica")]
        [Description("Verifica a taglio dei bulloni"), Category(catVerificaBulloni)]
        public string Ver_bull { get => getVarS("Ver_bull"); }
        #endregion

        #region piastra
        /// <summary>
        /// The plate results come from slot 1 of FvRd, FvEd and Ver.
        /// </summary>
        [SdM(uSdM.kN)]
        [DisplayName("Resistenza")]
        [Description("Resistenza della piastra"), Category(catVerificaPiastra)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvRd_piastra { get => getVarD("FvRd_piastra"); }

        [SdM(uSdM.kN)]
        [DisplayName("Azione")]
        [Description("Azione sulla piastra"), Category(catVerificaPiastra)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvEd_piastra { get => getVarD("FvEd_piastra"); }

        [DisplayName("Verifica")]
        [Description("Verifica della piastra"), Category(catVerificaPiastra)]
        public string Ver_piastra { get => getVarS("Ver_piastra"); }
        #endregion

        #region saldatura
        /// <summary>
        /// The weld resistances come from FvRd slot 2 for the orthogonal direction and slot 3 for
        /// the parallel direction.
        /// </summary>
        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza ortogonale")]
        [Description("Resistenza alla tensione tangenziale ortogonale al cordone(to)"), Category(catVerificaSaldatura)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvRd1_sald { get => getVarD("FvRd1_sald"); }

        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza parallela")]
        [Description("Resistenza alla tensione tangenziale parallela al cordone(tp)"), Category(catVerificaSaldatura)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double FvRd2_sald { get => getVarD("FvRd2_sald"); }

        /// <summary>
        /// The weld stresses come from FvEd slots 2 and 3, and each is compared with the resistance
        /// above for the same direction.
        /// </summary>
        [SdM(uSdM.N_mmq)]
        [DisplayName("Tensione ortogonale")]
        [Description("Tensione tangenziale ortogonale all'asse del cordone d'angolo"), Category(catVerificaSaldatura)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double to_sald { get => getVarD("to_sald"); }

        [SdM(uSdM.N_mmq)]
        [DisplayName("Tensione parallela")]
        [Description("Tensione tangenziale parallela all'asse del cordone d'angolo"), Category(catVerificaSaldatura)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tp_sald { get => getVarD("tp_sald"); }


        /// <summary>
        /// This combined verdict is built in recalc from both weld checks.
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Verifica della saldatura"), Category(catVerificaSaldatura)]
        public string Ver_sald { get => getVarS("Ver_sald"); }
        #endregion

        #endregion
    }
}
