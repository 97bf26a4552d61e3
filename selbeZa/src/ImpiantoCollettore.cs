/*
 * Sizes the circuits of a manifold-fed hot-water plant. Circuits are added as radiator or
 * radiant-panel entries, then one of the two calcola overloads fills each circuit's flow G,
 * specific loss r, head H and valve loss Hvalv, and sums the plant totals Q, G and H. The
 * two-argument overload takes the largest circuit head as the plant head and gives every other
 * circuit the difference as valve loss. The three-argument overload starts from a fixed head,
 * picks each diameter from diametri_comm_interni through calcD and pdC, and balances against that
 * head. Results stay in the shared fields until the next call.
 */
using System;
using System.Collections.Generic;
using selbeZa;

namespace selbeZa
{
    public class ImpiantoCollettore
    {
        public enum circuito { radiatore, pannello_radiante };
        public enum rugosità { bassa, media, alta };
        public List<Circuito> circuiti;
        public double Q;    // potenza termica trasportata
        public double G;    // portata d'acqua
        public double H;    // prevalenza circuito sfavorito
        /// <summary>
        /// Kept in ascending order: calcD walks the array from the first entry and returns the
        /// first diameter that passes, so the order decides the result.
        /// </summary>
        public double[] diametri_comm_interni = { 8.0, 10.0, 12.0, 13.0, 14.0, 16.0, 19.0, 25.0, 32.0, 39.0, 51.0, 72.1, 84.9, 103.0 };

        /// <summary>
        /// Q, L and d are inputs for both kinds; S, Interasse, di, Rt and Rs matter only for
        /// panels. G, r, H and Hvalv are overwritten by each calcola call, while Hloc stays 0
        /// unless a caller assigns it.
        /// </summary>
        public class Circuito
        {
            public circuito tipo;
            public double Q;
            public double L;
            public double d;
            public double G;
            public double r;
            public double Hloc;
            public double Hvalv;
            public double H;
            public double S;
            public double Interasse;
            public double di;
            public double Ta = 20.0;
            public double Ts = 20.0;
            public double Rt;
            public double Rs;
            public int index;

            public Circuito(circuito tipo, double Q, double L, double d)
            {
                this.tipo = tipo;
                this.Q = Q;
                this.L = L;
                this.d = d;
            }
        }

        public ImpiantoCollettore()
        {
            circuiti = new List<Circuito>();
        }

        public void clear()
        {
            circuiti.Clear();
        }

        public Circuito addCircuitoRadiatore(double Q, double L, double d)
        {
            Circuito circ = new Circuito(circuito.radiatore, Q, L, d);
            circuiti.Add(circ);
            return circ;
        }

        /// <summary>
        /// The panel supply length La is stored in L. S / Interasse is later used as the coil
        /// length, so Interasse must be nonzero.
        /// </summary>
        public Circuito addCircuitoPannelloRadiante(double Q, double La, double d, double S, double Interasse, double di, double Rt, double Rs)
        {
            Circuito circ = new Circuito(circuito.pannello_radiante, Q, La, d);
            circ.S = S;
            circ.Interasse = Interasse;
            circ.di = di;
            circ.Rt = Rt;
            circ.Rs = Rs;
            circuiti.Add(circ);
            return circ;
        }

        /// <summary>
        /// The result scales with G and with the inverse square of the diameter: doubling the
        /// diameter divides it by four.
        /// </summary>
        public static double calcV(double G, double diametro)
        {
            return 1.112*G/(Math.PI*diametro*diametro);
        }

        /// <summary>
        /// pdC = [m*c^(0,25)*ro*G^(1,75)*D^(-4,75)]/100		Dpl espresso in metri c.a (steel pipes)
        /// </summary>
        /// <param name="rg"></param>
        /// <param name="t"></param>
        /// <param name="D"></param>
        /// <param name="G"></param>
        /// <returns></returns>
        public static double pdC(rugosità rg, double t, double D, double G)
        {
            // For rugosità.bassa the loss grows as G^1.75 and falls as D^-4.75, so doubling G
            // multiplies it by about 3.36. The media case uses other exponents, alta leaves res at
            // 0, and every case is divided by 100.
            double res = 0.0;
            double c = H2O.vc(t);
            double ro = H2O.ro(t);
            switch (rg)
            {
                case rugosità.bassa:
                    res = 14.7 * Math.Pow(c, 0.25) * ro * Math.Pow(G, 1.75) * Math.Pow(D, -4.75);
                    break;
                case rugosità.media:
                    res = 3.3 * Math.Pow(c, 0.13) * ro * Math.Pow(G, 1.87) * Math.Pow(D, -5.01);
                    break;
                case rugosità.alta:
                    break;
            }
            res = res / 100;
            return res;
        }

        public double calcD(rugosità rg, double t, double r, double G, double[] di)
        {
            // d is a tolerance, not a diameter. The search stops at the first entry whose loss
            // exceeds r by no more than 1.0, or at the last entry. Example: a loss of r+3 at 8.0
            // and r+0.5 at 10.0 returns 10.0.
            double d = 1.0;
            int i = 1;
            double var = pdC(rg, t, di[i - 1], G) - r;
            while (var > d && i < di.Length)
            {
                i++;
                var = pdC(rg, t, di[i - 1], G) - r;
            }
            return di[i - 1];
        }

        /// <summary>
        /// pernetto calcolare un impianto
        /// </summary>
        /// <param name="Tm"> Temperatura di Mandata </param>
        /// <param name="Tr"> Temperatura di Ritorno</param>
        public void calcola(double Tm, double Tr)
        {
            // Totals restart at zero so that they sum only the current circuits. hcf keeps the
            // largest circuit head found.
            Q = 0.0;
            G = 0.0;
            double hcf = 0; // circuito più sfavorito
            foreach (Circuito c in circuiti)
            {
                c.Hvalv = 0.0;
                if (c.tipo == circuito.radiatore)
                {
                    // Example: with Q = 1163 and Tm − Tr = 10 the flow is 100. When Tm equals Tr
                    // the division gives an infinite flow.
                    c.G = c.Q / 1.163 / (Tm - Tr);
                    // Both circuit kinds are evaluated at the mean water temperature (Tm + Tr) /
                    // 2.
                    c.r = ImpiantoCollettore.pdC(rugosità.bassa, (Tm + Tr) / 2.0, c.d, c.G);
                    c.H = c.r * c.L + c.Hloc;
                }
                else
                    if (c.tipo == circuito.pannello_radiante)
                {
                    // The panel head is the supply-pipe loss over L plus the coil loss over S /
                    // Interasse at diameter di. Example: S = 20 and Interasse = 0.2 give 100 of
                    // coil. r is the head divided by the total length, and it is taken before Hloc
                    // is added.
                    c.G = PannelloRadiante.calcG(c.Q, c.S, Tm - Tr, c.Rt, c.Rs, c.Ta, c.Ts);
                    c.H = PannelloRadiante.calcPdC(c.L, rugosità.bassa, (Tm + Tr) / 2, c.d, c.G);
                    c.H += PannelloRadiante.calcPdC((c.S / c.Interasse), rugosità.bassa, (Tm + Tr) / 2, c.di, c.G);
                    c.r = c.H / (c.L + c.S / c.Interasse);
                    c.H += c.Hloc;
                }

                if (c.H > hcf)
                    hcf = c.H;

                Q += c.Q;
                G += c.G;
            }

            // viene applicato il bilanciaentop tramite perdite di carico sulle valvole tarabili
            foreach(Circuito c in circuiti)
                c.Hvalv = hcf - c.H;

            // The loop just above runs only after every head is known. It sets each valve loss to
            // hcf − H, so the most demanding circuit gets 0.
            H = hcf;
        }

        /// <summary>
        /// procedura per calcolare un impianto con prevalenza fissa.
        /// il diametro del circuito viene adeguato ai diametri commerciali.
        /// </summary>
        /// <param name="Tm"> temperatura di mandata </param>
        /// <param name="Tr"> temperatura di ritorno </param>
        /// <param name="Dh"> prevalenza minimale da utilizzare per il progetto </param>
        public void calcola(double Tm, double Tr, double Dh)
        {
            // Every circuit is sized against the same head Dh, which also becomes the plant head
            // H.
            Q = G = 0.0;
            H = Dh; // prevalenza fissa da dover utilizzare per i circuiti
            foreach (Circuito c in circuiti)
            {
                c.Hvalv = 0.0;
                c.G = c.Q / 1.16 / (Tm - Tr);
                // r first holds the head available per unit length. The Hloc / L share is removed
                // before calcD, so only the distributed part is matched. Example: Dh = 5, L = 50
                // and Hloc = 1 give 0.1 − 0.02 = 0.08.
                c.r = Dh / c.L;
                c.d = this.calcD(rugosità.bassa, (Tm + Tr) / 2.0, c.r - c.Hloc / c.L, c.G, diametri_comm_interni);
                // r and H are recomputed at the chosen commercial diameter, so H is the real head
                // of that pipe. The following loop sets Hvalv to Dh − H rounded to whole units.
                c.r = ImpiantoCollettore.pdC(rugosità.bassa, (Tm + Tr) / 2.0, c.d, c.G);
                c.H = c.r * c.L + c.Hloc;
                Q += c.Q;
                G += c.G;
            }

            // viene applicato il bilanciaentop tramite perdite di carico sulle valvole tarabili
            foreach (Circuito c in circuiti)
                c.Hvalv = Math.Round((Dh - c.H),0);
        }
    }
}
