/*
 * Holds one rainfall law per instance, with the same formulas as the static LegPio methods but
 * reading its own fields, so several laws can exist at once. A constructor fixes the law type and
 * its main coefficients, and getI calls getCoeffA and getCoeffN for the monomial cases. The second
 * segment here uses a2 and n2. Fields the constructors never set, such as t1, AreaPuppini,
 * bFantoli and the Napoli parameters, keep their defaults unless assigned through the public
 * fields.
 */
using System;
using selbeZa;

namespace selbeZa
{
    public class LeggePioggia
    {
        /// <summary>
        /// Tipo Vapi
        /// </summary>
        public double Io, dc, C, D, z; //napoli
        /// <summary>
        /// Tipo legge di pioggia
        /// </summary>
        public LegPio.tLegPio tLP = LegPio.tLegPio.monomia1;
        public double a = 62.0;
        public double n = 0.65;
        public double to = 0.0;
        /// <summary>
        /// There are no a1 or n1 fields here, so every duration past the first segment reads a2 and
        /// n2.
        /// </summary>
        public double a2 = 0.55;
        public double n2 = 0.55;
        public double t1 = 0.0;
        public double b = 0.1; //treParams
        public double m = 0.4; //treParams		
        public LegPio.tVAPI tV = LegPio.tVAPI.napoli;
        public double AreaPuppini = 0.0;
        public bool bFantoli = false;

        #region Costruttori

        /// <summary>
        /// Costruttore monomia ad un tratto
        /// </summary>
        /// <param name="a"></param>
        /// <param name="n"></param>
        public LeggePioggia(double a, double n)
        {
            this.tLP = LegPio.tLegPio.monomia1;
            this.a = a;
            this.n = n;
        }
        /// <summary>
        /// Two-segment law: t ≤ to uses a1 and n1, t &gt; to uses a2 and n2. For (60, 0.5, 1, 50,
        /// 0.3), t = 0.5 gives 60·0.5^(−0.5) ≈ 84.9 and t = 2 gives 50·2^(−0.7) ≈ 30.8.
        /// </summary>
        public LeggePioggia(double a1, double n1, double to, double a2, double n2)
        {
            this.tLP = LegPio.tLegPio.monomia2;
            this.a = a1;
            this.n = n1;
            this.to = to;
            this.a2 = a2;
            this.n2 = n2;
        }

        /// <summary>
        /// treParams
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="m"></param>
        public LeggePioggia(double a, double b, double m)
        {
            this.tLP = LegPio.tLegPio.treParams;
            this.a = a;
            this.b = b;
            this.m = m;
        }
        /// <summary>
        /// Vapi
        /// </summary>
        /// <param name="tV"></param>
        public LeggePioggia(LegPio.tVAPI tV)
        {
            // Only the type is set. The Napoli case needs Io, dc, C, D and z assigned, and the
            // other regions use a and n, which stay 62 and 0.65 unless changed.
            this.tLP = LegPio.tLegPio.vapi;
            this.tV = tV;
        }

        #endregion


        /// <summary>
        /// Chiamata per abbattimenti
        /// </summary>
        public void setRiduzioneArea()
        {
        }
        /// <summary>
        /// The segment choice reads a2 for any duration past the first segment, and the area factor
        /// applies to every law except vapi; for example, AreaPuppini = 100 gives 1 − 0.052 + 0.002
        /// = 0.95.
        /// </summary>
        public double getCoeffA(double t)
        {
            double a = this.a;
            ///per le stazioni a due tratti con presenza di un terzo tratto con coeff t1
            if (this.to != 0 && this.t1 != 0)
            {
                if (t <= this.t1)
                    a = this.a;
                else if (t > this.to)
                    a = this.a2;
                else
                    a = this.a2;
            }
            else
            {
                ///per le stazioni ad un tratto
                if (this.to == 0)
                    a = this.a;
                else
                {
                    ///per le stazioni a due tratti
                    if (t <= this.to)
                        a = this.a;
                    else
                        a = this.a2;
                }
            }
            if (tLP == LegPio.tLegPio.vapi)
                return a;

            if (AreaPuppini == 0)
                return a;
            else
                return a * (1.0 - 0.052 * (AreaPuppini / 100.0) + 0.002 * (AreaPuppini / 100.0) * (AreaPuppini / 100.0));
        }
        /// <summary>
        /// Same segment rules, reading n2 past the first segment; then, for laws other than vapi,
        /// the 4/3 Fantoli factor and the 0.0175·AreaPuppini/100 term apply.
        /// </summary>
        public double getCoeffN(double t)
        {
            double n = this.n;
            if (tLP == LegPio.tLegPio.monomia2 && t > to)
                n = this.n2;
            #region per le stazioni a due tratti con presenza di un terzo tratto con coeff t1
            if (this.to != 0 && this.t1 != 0)
            {
                if (t <= this.t1)
                    n = this.n;
                else if (t > this.to)
                    n = this.n2;
                else
                    n = this.n2;
            }
            else
            {
                ///per le stazioni ad un tratto
                if (this.to == 0)
                    n = this.n;
                else
                {
                    ///per le stazioni a due tratti
                    if (t <= this.to)
                        n = this.n;
                    else
                        n = this.n2;
                }
            }
            #endregion

            if (tLP == LegPio.tLegPio.vapi)
                return n;
            if (AreaPuppini == 0)
            {
                if (bFantoli == false)
                    return n;
                else
                    return n * 4.0 / 3.0;
            }
            else
            {
                if (bFantoli == false)
                    return n + 0.0175 * (AreaPuppini / 100.0);
                else
                    return n * 4.0 / 3.0 + 0.0175 * (AreaPuppini / 100.0);
            }


        }
        /// <summary>
        /// treParams uses a, b and m directly, with no correction; Napoli gives Io/(1 + t/dc)^(C −
        /// D·z), and a type with no branch returns 0.
        /// </summary>
        public double getI(double t)
        {
            if (tLP == LegPio.tLegPio.monomia1 || tLP == LegPio.tLegPio.monomia2)
                return getCoeffA(t) * Math.Pow(t, getCoeffN(t) - 1); //sinonimo: I=a*(t^(n-1));
            else if (tLP == LegPio.tLegPio.treParams)
                return a / Math.Pow(b + t, m);
            else
            {
                if (tLP == LegPio.tLegPio.vapi)
                {
                    switch (tV)
                    {
                        case LegPio.tVAPI.to_mi_ge:
                        case LegPio.tVAPI.bz_ve:
                        case LegPio.tVAPI.bo_an_pi:
                        case LegPio.tVAPI.rm_pe:
                        case LegPio.tVAPI.bari:
                        case LegPio.tVAPI.basilicata:
                        case LegPio.tVAPI.catanzaro:
                        case LegPio.tVAPI.palermo:
                        case LegPio.tVAPI.cagliari:
                            return getCoeffA(t) * Math.Pow(t, getCoeffN(t) - 1); //sinonimo: I=a*(t^(n-1));
                        case LegPio.tVAPI.napoli:
                            return Io / Math.Pow(1.0 + t / dc, C - D * z);
                    }
                }
            }
            return 0;
        }

    }
}
