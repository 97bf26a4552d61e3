/*
 * Computes the bearing capacity of a shallow footing from the static Input and writes the result
 * into the static Output, so a caller fills Qlim.input, calls calculate() and then reads
 * Qlim.output. calculate first picks the soil layer at the footing depth and reduces c and phi by
 * the partial coefficients. It then corrects the unit weight for the water table and shrinks the
 * footing to its effective area from the eccentric actions. Finally it evaluates the factors of
 * the chosen formula and sums the cohesion, overburden and weight terms.
 * Qlim_BrinchHansen_Vesic_Beer is a separate stateless shortcut with no partial factors, actions
 * or inclinations.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Carico limite di fondazioni superficiali:
    /// qlim = c Nc sc dc ic bc gc + q Nq sq dq iq bq gq + 0.5 gamma B' Ng sg dg ig bg gg
    /// con i fattori di capacità portante e i coefficienti correttivi della formula scelta (Terzaghi, Meyerhof, Vesic, Brinch Hansen).
    /// Il terreno di fondazione è lo strato della colonna stratigrafica alla profondità di posa Z; q è la tensione verticale efficace
    /// alla quota di posa; le azioni eccentriche riducono la fondazione all'area efficace B'L' (Meyerhof).
    /// Parametri di progetto: tan(phi_d) = tan(phi)/coeffs[1], c_d = c/coeffs[0].
    /// Unità: B, L, Z [m], inclinazioni [°], azioni { N [kN], Tb [kN], Tl [kN], Mb [kNm], Ml [kNm] }, qlim [kN/mq], AreaF [mq].
    /// </summary>
    public static class Qlim
    {
        /// <summary>
        /// Same order as tFormula, so index i of this list names the formula of enum value i.
        /// </summary>
        public static string[] _ListFormule = new string[] { "Terzaghi", "Meyerhof", "Vesic", "Brinch Hansen" };

        public enum tFormula { Terzaghi, Meyerhof, Vesic, BrinchHansen }

        public class Input
        {
            public ColonnaStratigrafica terreno;
            public tFormula formula = tFormula.Terzaghi;
            public double B, L, Z;
            /// <summary>
            /// coeffs[0] divides c and coeffs[1] divides tan(phi); calculate treats a missing, zero
            /// or negative entry as 1.
            /// </summary>
            public double[] coeffs = new double[] { 1, 1 };
            /// <summary>
            /// Inclinations in degrees, betaFond of the footing base and betaTerr of the ground;
            /// only the Vesic and Brinch Hansen branches use them.
            /// </summary>
            public double betaFond, betaTerr;
            /// <summary>
            /// Read in the order N, Tb, Tl, Mb, Ml; with a shorter or null array, calculate takes
            /// the missing actions as zero.
            /// </summary>
            public double[] actions = new double[5];
        }

        public class Output
        {
            public double Fatt_g, Fatt_c, Fatt_q;
            public double qlim;
            public double AreaF;
        }

        /// <summary>
        /// calculate reads only this shared instance, so every field must be set before the call.
        /// </summary>
        public static Input input = new Input();
        /// <summary>
        /// Holds Nc, Nq, Ng, qlim and the effective area of the most recent calculate.
        /// </summary>
        public static Output output = new Output();

        /// <summary>
        /// Unit weight of water in kN/mc, subtracted from the layer weight where the soil is
        /// submerged.
        /// </summary>
        private const double gamma_w = 10.0;

        public static void calculate()
        {
            // The output is replaced before any check, so a call that throws leaves zeros in
            // output rather than the previous result.
            output = new Output();
            ColonnaStratigrafica terreno = input.terreno;
            if (terreno == null || terreno.strati.Count == 0) throw new Exception("Terreno senza strati assegnati");
            if (input.B <= 0 || input.L <= 0) throw new Exception("Dimensioni della fondazione non valide");

            // strato di fondazione
            StratoTerreno strato = (StratoTerreno)terreno.strati[terreno.strati.Count - 1];
            // The first layer whose interval [hf, hf+s) contains Z wins; if none contains it, for
            // example with Z below the bottom of the column, the last layer assigned just above is
            // kept.
            foreach (StratoTerreno st in terreno.strati)
                if (input.Z >= st.hf && input.Z < st.hf + st.s) { strato = st; break; }

            double gc = (input.coeffs != null && input.coeffs.Length > 0 && input.coeffs[0] > 0) ? input.coeffs[0] : 1;
            double gphi = (input.coeffs != null && input.coeffs.Length > 1 && input.coeffs[1] > 0) ? input.coeffs[1] : 1;
            // Design friction angle from tan(phi_d) = tan(phi)/gphi: phi = 30° with gphi = 1.25
            // gives 0.577/1.25 = 0.462, so phi_d ≈ 24.8°, in radians from here on.
            double phi = Math.Atan(Math.Tan(strato.fi * Math.PI / 180) / gphi);
            double c = strato.c / gc;

            // sovraccarico efficace alla quota di posa e peso efficace sotto la fondazione
            double q = terreno.getSigmaV(input.Z);
            // With the water table at or above Z the full buoyant reduction applies; between Z and
            // Z+B it is interpolated linearly, e.g. gamma 20 with Zw = Z + B/2 gives 20 − 10·0.5 =
            // 15; a deeper table leaves gamma unchanged.
            double gamma = strato.gamma;
            if (terreno.Falda)
            {
                if (terreno.Zw <= input.Z) gamma = strato.gamma - gamma_w;
                else if (terreno.Zw < input.Z + input.B) gamma = strato.gamma - gamma_w * (1 - (terreno.Zw - input.Z) / input.B);
            }

            // area efficace
            double[] a = input.actions ?? new double[5];
            double N = a.Length > 0 ? a[0] : 0;
            double Tb = a.Length > 1 ? a[1] : 0;
            double Tl = a.Length > 2 ? a[2] : 0;
            double Mb = a.Length > 3 ? a[3] : 0;
            double Ml = a.Length > 4 ? a[4] : 0;
            double B = input.B, L = input.L;
            // Effective dimensions B' = B − 2|Mb/N| and L' = L − 2|Ml/N|: B = 2, N = 100, Mb = 20
            // gives B' = 1.6. With N ≤ 0 no reduction is applied.
            if (N > 0)
            {
                B -= 2 * Math.Abs(Mb / N);
                L -= 2 * Math.Abs(Ml / N);
            }
            // Thrown after output was reset, so the failed call leaves output at zeros.
            if (B <= 0 || L <= 0) throw new Exception("Eccentricità del carico eccessiva: area efficace nulla");
            // Keeps B as the shorter side, so B/L in the shape factors never exceeds 1 and the
            // weight term uses the smaller dimension.
            if (B > L) { double t = B; B = L; L = t; }
            output.AreaF = B * L;
            // The resultant of the two horizontal components drives the inclination factors of the
            // Meyerhof, Vesic and Brinch Hansen branches.
            double H = Math.Sqrt(Tb * Tb + Tl * Tl);

            // Shared Nq and Nc, used by Meyerhof, Vesic and Brinch Hansen and overwritten by
            // Terzaghi. At phi = 30°: Nq ≈ 6.13·3 = 18.40 and Nc ≈ 17.40/0.577 ≈ 30.14. At phi = 0
            // Nc falls back to π + 2.
            double Nq = Math.Exp(Math.PI * Math.Tan(phi)) * Math.Pow(Math.Tan(Math.PI / 4 + phi / 2), 2);
            double Nc = phi > 0 ? (Nq - 1) / Math.Tan(phi) : Math.PI + 2;
            double Ng;
            // Every correction factor starts at 1, so each formula changes only the factors it
            // defines; gcf is the ground-inclination factor of the cohesion term, distinct from
            // the partial coefficient gc.
            double sc = 1, sq = 1, sg = 1, dc = 1, dq = 1, dg = 1, ic = 1, iq = 1, ig = 1, bc = 1, bq = 1, bg = 1, gcf = 1, gq = 1, gg = 1;
            double D = input.Z;
            // Depth term for the d factors: D/B up to 1, atan(D/B) in radians beyond; D = 1, B = 2
            // gives 0.5, while D = 3, B = 1.5 gives atan 2 ≈ 1.107.
            double k = D / B <= 1 ? D / B : Math.Atan(D / B);
            // Converted to radians for Vesic and for Brinch Hansen's bq, bg, gq, gg; Brinch
            // Hansen's bc and gcf use the degree values directly.
            double alfa = input.betaFond * Math.PI / 180;
            double omega = input.betaTerr * Math.PI / 180;
            double tanphi = Math.Tan(phi);

            switch (input.formula)
            {
                case tFormula.Terzaghi:
                    // Terzaghi uses only its own Nq, Nc, Ng and the shape factors of the c and
                    // gamma terms; depth, inclination and tilt factors stay 1.
                    Nq = Math.Exp(2 * (3 * Math.PI / 4 - phi / 2) * tanphi) / (2 * Math.Pow(Math.Cos(Math.PI / 4 + phi / 2), 2));
                    Nc = phi > 0 ? (Nq - 1) / tanphi : 1.5 * Math.PI + 1;
                    Ng = 2 * (Nq + 1) * tanphi / (1 + 0.4 * Math.Sin(4 * phi));
                    sc = 1 + 0.3 * B / L;
                    sg = 1 - 0.2 * B / L;
                    break;
                case tFormula.Meyerhof:
                    {
                        Ng = (Nq - 1) * Math.Tan(1.4 * phi);
                        double Kp = Math.Pow(Math.Tan(Math.PI / 4 + phi / 2), 2);
                        sc = 1 + 0.2 * Kp * B / L;
                        dc = 1 + 0.2 * Math.Sqrt(Kp) * D / B;
                        // At or below 10° the shape and depth factors of the q and gamma terms
                        // stay 1.
                        if (phi > 10 * Math.PI / 180)
                        {
                            sq = sg = 1 + 0.1 * Kp * B / L;
                            dq = dg = 1 + 0.1 * Math.Sqrt(Kp) * D / B;
                        }
                        // Angle of the resultant from the vertical; with N ≤ 0 it is 0, so no
                        // inclination reduction.
                        double teta = N > 0 ? Math.Atan(H / N) : 0;
                        ic = iq = Math.Pow(Math.Max(0, 1 - teta / (Math.PI / 2)), 2);
                        // The Max clamp drives ig to 0 once teta reaches phi instead of letting
                        // the squared term grow again.
                        ig = phi > 0 ? Math.Pow(Math.Max(0, 1 - teta / phi), 2) : 1;
                    }
                    break;
                case tFormula.Vesic:
                    {
                        Ng = 2 * (Nq + 1) * tanphi;
                        sc = 1 + B / L * Nq / Nc;
                        sq = 1 + B / L * tanphi;
                        sg = 1 - 0.4 * B / L;
                        dc = 1 + 0.4 * k;
                        dq = 1 + 2 * tanphi * Math.Pow(1 - Math.Sin(phi), 2) * k;
                        // Exponent from the side ratio: 2 for a strip (B/L → 0), 1.5 for a square.
                        double m = (2 + B / L) / (1 + B / L);
                        // c·cot(phi) adds A'·c·cot(phi) to N in the inclination denominator; for
                        // phi = 0 it is 0 and ic uses the purely cohesive expression.
                        double ca = phi > 0 ? c / tanphi : 0;
                        // With no horizontal load or a non-positive denominator the inclination
                        // factors stay 1; r is clamped at 0, so a very large H gives zero factors
                        // rather than powers of a negative base.
                        if (H > 0 && N + output.AreaF * ca > 0)
                        {
                            double r = Math.Max(0, 1 - H / (N + output.AreaF * ca));
                            iq = Math.Pow(r, m);
                            ig = Math.Pow(r, m + 1);
                            ic = phi > 0 ? iq - (1 - iq) / (Nc * tanphi) : (c > 0 ? 1 - m * H / (output.AreaF * c * Nc) : 1);
                        }
                        // Base-tilt factors from alfa in radians; the clamp keeps the squared term
                        // from rising again when alfa·tan(phi) exceeds 1.
                        bq = bg = Math.Pow(Math.Max(0, 1 - alfa * tanphi), 2);
                        bc = phi > 0 ? bq - (1 - bq) / (Nc * tanphi) : 1 - 2 * alfa / (Math.PI + 2);
                        gq = gg = Math.Pow(Math.Max(0, 1 - Math.Tan(omega)), 2);
                        gcf = phi > 0 ? gq - (1 - gq) / (Nc * tanphi) : 1 - 2 * omega / (Math.PI + 2);
                    }
                    break;
                default: // Brinch Hansen
                    {
                        Ng = 1.5 * (Nq - 1) * tanphi;
                        sc = 1 + B / L * Nq / Nc;
                        sq = 1 + B / L * Math.Sin(phi);
                        // The gamma shape factor is not allowed below 0.6.
                        sg = Math.Max(0.6, 1 - 0.4 * B / L);
                        dc = 1 + 0.4 * k;
                        dq = 1 + 2 * tanphi * Math.Pow(1 - Math.Sin(phi), 2) * k;
                        double ca = phi > 0 ? c / tanphi : 0;
                        if (H > 0 && N + output.AreaF * ca > 0)
                        {
                            // Inclination factors with exponent 5 and coefficients 0.5 for q and
                            // 0.7 for gamma on H/(N + A'·c·cot phi), each clamped at 0.
                            iq = Math.Pow(Math.Max(0, 1 - 0.5 * H / (N + output.AreaF * ca)), 5);
                            ig = Math.Pow(Math.Max(0, 1 - 0.7 * H / (N + output.AreaF * ca)), 5);
                            ic = phi > 0 ? iq - (1 - iq) / (Nq - 1) : (c > 0 ? 0.5 + 0.5 * Math.Sqrt(Math.Max(0, 1 - H / (output.AreaF * c))) : 1);
                        }
                        bq = Math.Exp(-2 * alfa * tanphi);
                        bg = Math.Exp(-2.7 * alfa * tanphi);
                        // Works in degrees: betaFond = 14.7° gives bc = 0.9.
                        bc = 1 - input.betaFond / 147;
                        gq = gg = Math.Pow(Math.Max(0, 1 - 0.5 * Math.Tan(omega)), 5);
                        gcf = 1 - input.betaTerr / 147;
                    }
                    break;
            }

            output.Fatt_c = Nc;
            output.Fatt_q = Nq;
            output.Fatt_g = Ng;
            // Sum of the three terms with the design c, the overburden q and the reduced B'; a
            // factor clamped to 0 removes its whole term.
            output.qlim = c * Nc * sc * dc * ic * bc * gcf
                        + q * Nq * sq * dq * iq * bq * gq
                        + 0.5 * gamma * B * Ng * sg * dg * ig * bg * gg;
        }

        /// <summary>
        /// carico limite [kN/mq] di una fondazione B x L alla profondità D: Brinch Hansen con Ng di Vesic,
        /// fattori di forma di De Beer e di profondità di Brinch Hansen (phi in radianti)
        /// </summary>
        public static double Qlim_BrinchHansen_Vesic_Beer(double gamma, double D, double phi, double c, double B, double L)
        {
            // The swap runs before the check, so B is the smaller side and any non-positive
            // dimension returns 0.
            if (B > L) { double t = B; B = L; L = t; }
            if (B <= 0) return 0;
            double tanphi = Math.Tan(phi);
            double Nq = Math.Exp(Math.PI * tanphi) * Math.Pow(Math.Tan(Math.PI / 4 + phi / 2), 2);
            double Nc = phi > 0 ? (Nq - 1) / tanphi : Math.PI + 2;
            double Ng = 2 * (Nq + 1) * tanphi;
            double sc = 1 + B / L * Nq / Nc;
            double sq = 1 + B / L * tanphi;
            double sg = 1 - 0.4 * B / L;
            // Same depth term as in calculate: D/B up to 1, atan(D/B) beyond.
            double k = D / B <= 1 ? D / B : Math.Atan(D / B);
            double dc = 1 + 0.4 * k;
            double dq = 1 + 2 * tanphi * Math.Pow(1 - Math.Sin(phi), 2) * k;
            // The overburden is gamma·D, with no water table, no partial factors and no
            // inclination factors.
            return c * Nc * sc * dc + gamma * D * Nq * sq * dq + 0.5 * gamma * B * Ng * sg;
        }
    }
}
