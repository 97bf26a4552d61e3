/*
 * Computes a channel profile by stepping the depth h from a start depth ho by dh. At each step,
 * sez supplies the energy E and slope J, and the step length is DS = DE/(pend − Jm). Calculate
 * picks the mode from tipocalcolo. Mode 0 runs Init, then calls Next until it returns true. Mode 1
 * runs InitRisalto, then calls NextRisalto while Spinta stays at or above its value at hu. All
 * stepping state lives in shared fields (h, S, E, J and the previous-step Ep, Jp, Sp), and each
 * accepted step appends a DatiProfilo to results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class PrfCor
    {
        /// <summary>
        /// Tolerance used in the zone bounds, in the S ≈ 0 stop and to end a run where Jm nearly
        /// equals pend, which would make DS = DE/(pend − Jm) blow up.
        /// </summary>
        private const double PREC = 0.000001;

        /// <summary>
        /// Next, Stop, getMotoUniforme and the recorded valle progressive use this L field, while
        /// Init and InitRisalto measure the length with getL() from points.
        /// </summary>
        public double L, pend,qfm,Q,ho;
        public bool bRisalto;
        public TipoAlveo alveo;
        public TipoProfilo prf;
        public TipoZona zona;
        public double hu, hc;
        /// <summary>
        /// Init replaces this with ±|dh| according to zona. InitRisalto steps with whatever sign dh
        /// then holds, which is +0.01 on a fresh object.
        /// </summary>
        public double dh = 0.01;

        private DatiProfilo dati;
        public List<DatiProfilo> results;

        public List<point3D> points;
        private double getL()
        {
            double L = 0;

            if (points.Count != 0)
            {
                return geometry.getLung(points.ToArray(), false);
            }
            return L;
        }

        /// <summary>
        /// 0 runs the free-surface profile and 1 the jump search; any other value makes Calculate
        /// do nothing.
        /// </summary>
        public int tipocalcolo;

        #region Calcoli

        public double h, DE, Jm, DS , S;
        /// <summary>
        /// EPS is not assigned anywhere in this class, so it stays 0 and the depth guards in Next
        /// and NextRisalto fire only at h &lt;= 0.
        /// </summary>
        private double E, Ep, J, Jp, sigma, Qp, V, zita, Spinta, Sp, EPS,
        SpintaUnif;

        public PrfCor()
        {
            results = new List<DatiProfilo>();
            points = new List<point3D>();
        }
        public void Calculate()
        {
            switch (tipocalcolo)
            {
                case 0: // Profilo di pelo libero
                    Init(ho);
                    while (!Next()) ;
                    break;
                case 1: // Risalto idraulico
                    bRisalto = true;
                    InitRisalto(ho);
                    // InitRisalto clears bRisalto when the Spinta at ho is already below the value
                    // at hu, leaving results empty.
                    if (bRisalto)
                    {
                        while (!NextRisalto()) ;
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets results and classifies the run. hu &gt; hc gives debole, otherwise forte; ho &gt;
        /// hc gives valle, otherwise monte; zona follows from where ho lies against hu and hc.
        /// Example: hu = 1.2, hc = 0.8 and ho = 1.0 give debole and valle, and since ho is not
        /// above hu but is above hc, zona due.
        /// </summary>
        private void Init(double ho)
        {
            results.Clear();
            hu = sez.gethu(Q, pend);
            hc = sez.gethc(Q);

            if (hu > hc)
            {
                alveo = TipoAlveo.debole;
                if (ho > hc) prf = TipoProfilo.valle;
                else prf = TipoProfilo.monte;
            }
            else
            {
                alveo = TipoAlveo.forte;
                if (ho > hc) prf = TipoProfilo.valle;
                else prf = TipoProfilo.monte;
            }

            switch (alveo)
            {
                case TipoAlveo.debole:
                    // In debole the bounds use PREC, so an ho within PREC of hu counts as zona due
                    // rather than uno; forte compares exactly.
                    if (ho - hu > PREC) zona = TipoZona.uno;
                    else
                    {
                        if (ho - hc > PREC) zona = TipoZona.due;
                        else zona = TipoZona.tre;
                    };
                    break;
                case TipoAlveo.forte:
                    if (ho > hc) zona = TipoZona.uno;
                    else
                    {
                        if (ho >= hu) zona = TipoZona.due;
                        else zona = TipoZona.tre;
                    };
                    break;
            }

            DS = Jm = DE = 0;
            if (prf == TipoProfilo.valle)
            {
                // The enum values feed the exponent. For valle, dh is negative for zona uno and
                // tre and positive for due, so with dh = 0.01 zona due steps +0.01; monte flips
                // each sign. Renumbering TipoZona changes these directions.
                dh = Math.Abs(dh) * Math.Pow(-1, (int)(zona));
                S = getL();
            }
            else if (prf == TipoProfilo.monte)
            {
                dh = Math.Abs(dh) * Math.Pow(-1, (int)(zona) + 1);
                S = 0;
            }

            h = ho;
            // These seed Ep and Jp, which the first Next call differences against.
            Ep = E = Ep = sez.getH(h, Q);
            Jp = Jm = Jp = sez.getJ(h, Q);
            E = Ep;
            J = Jp;
            sigma = sez.getSigma(h);
            Qp = Q;
            V = Qp / sigma;
            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);

            dati = new DatiProfilo();
            dati.h = h;

            dati.sigma = sigma;
            dati.Qp = Qp;
            dati.V = V;

            dati.E = E;
            dati.J = J;
            dati.DE = DE;
            dati.Jm = Jm;
            dati.DS = DS;

            if (prf == TipoProfilo.valle)
                dati.S = L + S;
            else dati.S = S;

            dati.zita = zita;
            dati.Spinta = Spinta;
            results.Add(dati);
        }

        /// <summary>
        /// Advances one depth step and adds DS to S. Example: DE = 0.02, Jm = 0.003 and pend =
        /// 0.001 give DS = 0.02 / −0.002 = −10. Returns true when the run ends, and false after
        /// appending one record.
        /// </summary>
        public bool Next()
        {
            h = h + dh;
            if (h <= EPS)
            {
                return true;
            }

            sigma = sez.getSigma(h);
            Qp = sez.getQu(h, pend);
            V = Q / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);

            DE = E - Ep;
            Jm = (J + Jp) / 2.0;
            // Jm within PREC of pend ends the run instead of dividing by a near-zero denominator.
            if (Math.Abs(Jm - pend) < PREC)
            {
                return true;
            }
            DS = DE / (pend - Jm);
            S = S + DS;
            // Sp, Ep and Jp take the current values here, so the record below carries Sp = S, Ep =
            // E and Jp = J.
            Sp = S;
            Ep = E;
            Jp = J;
            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);
            // Al termine del canale esco
            if (prf == TipoProfilo.valle)
            {
                if (Math.Abs(S) > L)
                {
                    return true;
                }
            }
            // Altrimenti a termine tronco esco
            else if (prf == TipoProfilo.monte)
            {
                if (S > L)
                {
                    return true;
                }
            }

            // A step that triggers Stop is not recorded.
            if (!Stop())
            {
                dati = new DatiProfilo();
                dati.h = h;
                dati.sigma = sigma;
                dati.Qp = Qp;
                dati.V = V;

                dati.E = E;
                dati.J = J;
                dati.DE = DE;
                dati.Jm = Jm;
                dati.DS = DS;
                if (prf == TipoProfilo.valle)
                    dati.S = L + S;
                else dati.S = S;
                dati.Sp = Sp;
                dati.Ep = Ep;
                dati.Jp = Jp;

                dati.zita = zita;
                dati.Spinta = Spinta;
                results.Add(dati);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Decides whether h has crossed the limit for this combination of alveo, prf and zona.
        /// Depending on the case, the limit is hu, hc or |dh|, a depth too small for another step.
        /// A monte S beyond L also ends the run, and valle ends once |S| falls within PREC of zero.
        /// Unmatched combinations return false and keep stepping.
        /// </summary>
        public bool Stop()
        {
            if (prf == TipoProfilo.valle)
            {
                if (Math.Abs(S) < PREC)
                {
                    return true;
                }
            }
            else
                if (prf == TipoProfilo.monte)
                {
                    if (S > L)
                    {
                        return true;
                    }
                }

            switch (prf)
            {
                case TipoProfilo.valle:
                    switch (alveo)
                    {
                        case TipoAlveo.debole:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                    if (h < hu) return true;
                                    return false;
                                case TipoZona.due:
                                    if (h - hu > PREC) return true;
                                    return false;
                                case TipoZona.tre:
                                    if (h < Math.Abs(dh)) return true;
                                    return false;
                            }
                            break;
                        case TipoAlveo.forte:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                    if (h <= hc) return true;
                                    return false;

                                case TipoZona.due:
                                    if (h >= hc) return true;
                                    return false;

                                case TipoZona.tre:
                                    if (h <= Math.Abs(dh)) return true;
                                    return false;
                            }
                            break;
                    }
                    break;

                case TipoProfilo.monte:
                    switch (alveo)
                    {
                        case TipoAlveo.debole:
                            switch (zona)
                        {
                            case TipoZona.uno:
                            case TipoZona.due:
                                if (h <= hc) return true;
                                return false;
                            case TipoZona.tre:
                                if (h >= hc) return true;
                                return false;
                        };
                            break;
                        case TipoAlveo.forte:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                case TipoZona.due:
                                    if (h <= hu) return true;
                                    return false;
                                case TipoZona.tre:
                                    // Reaching hu here appends a uniform-depth record from
                                    // getMotoUniforme, pinned at S = L, before stopping.
                                    if (h >= hu)
                                    {
                                        // Memorizzo il punto sulla retta
                                        dati = getMotoUniforme();
                                        dati.S = L;
                                        results.Add(dati);
                                        return true;
                                    }
                                    else return false;
                            };
                            break;
                    };
                    break;
            }
            return false;

        }

        /// <summary>
        /// Accepts only debole with ho at or below hc and throws otherwise, so prf is always monte
        /// past these checks. SpintaUnif is the Spinta at hu. The point at ho is recorded only when
        /// its Spinta is at least SpintaUnif; otherwise bRisalto becomes false.
        /// </summary>
        private void InitRisalto(double ho)
        {
            results.Clear();
            hu = sez.gethu(Q, pend);
            hc = sez.gethc(Q);

            if (hu > hc)
            {
                alveo = TipoAlveo.debole;
                if (ho > hc)
                    prf = TipoProfilo.valle;
                else
                    prf = TipoProfilo.monte;
            }
            else
            {
                alveo = TipoAlveo.forte;
                if (ho > hc)
                    prf = TipoProfilo.valle;
                else prf = TipoProfilo.monte;
            }
            if (alveo == TipoAlveo.forte) throw new System.Exception("Alveo a forte pendenza");
            if (ho > hc) throw new System.Exception("Corrente di monte lenta");

            zita = sez.getZita(hu);
            SpintaUnif = sez.getSpinta(Q, hu, zita);
            Spinta = SpintaUnif;
            DS = Jm = DE = 0;
            h = ho;
            S = 0;

            if (h <= EPS)
                throw new System.Exception("Errore interno");

            sigma = sez.getSigma(h);
            Qp = sez.getQu(h, pend);
            V = Q / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);

            Sp = S;
            Ep = E;
            Jp = J;
            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);
            if (prf == TipoProfilo.monte)
                if (S > getL()) return;

            if (SpintaUnif <= Spinta)
            {
                dati = new DatiProfilo();
                dati.h = h;
                dati.sigma = sigma;
                dati.Qp = Qp;
                dati.V = V;
                dati.E = E;
                dati.J = J;
                dati.DE = DE;
                dati.Jm = Jm;
                dati.DS = DS;
                dati.S = S;
                dati.Sp = Sp;
                dati.Ep = Ep;
                dati.zita = zita;
                dati.Spinta = Spinta;
                results.Add(dati);
            }
            else
                bRisalto = false;
        }

        /// <summary>
        /// Same depth step as Next but with no zone tests. It stops at the first depth whose Spinta
        /// falls below SpintaUnif, when S passes getL(), or when Jm reaches pend within PREC; a
        /// non-positive depth throws.
        /// </summary>
        private Boolean NextRisalto()
        {
            h = h + dh;
            if (h <= EPS)
                throw new System.Exception("Errore interno");

            sigma = sez.getSigma(h);
            Qp = sez.getQu(h, pend);
            V = Q / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);

            DE = E - Ep;
            Jm = (J + Jp) / 2.0;
            if (Math.Abs(Jm - pend) < PREC)

                return true;

            DS = DE / (pend - Jm);
            S = S + DS;

            Sp = S;
            Ep = E;
            Jp = J;
            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);
            if (prf == TipoProfilo.monte)
                if (S > getL())
                    return true;

            if (SpintaUnif <= Spinta)
            {
                dati = new DatiProfilo();
                dati.h = h;
                dati.sigma = sigma;
                dati.Qp = Qp;
                dati.V = V;
                dati.E = E;
                dati.J = J;
                dati.DE = DE;
                dati.Jm = Jm;
                dati.DS = DS;
                dati.S = S;
                dati.Sp = Sp;
                dati.Ep = Ep;
                dati.Jp = Jp;
                dati.zita = zita;
                dati.Spinta = Spinta;
                results.Add(dati);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Builds a record at depth hu from sez. DE and Jm take the current E and J fields, DS and
        /// S the current step values, and V is Qp/sigma with Qp from getQu.
        /// </summary>
        public DatiProfilo getMotoUniforme()
        {
            DatiProfilo dati = new DatiProfilo();

            dati.h = hu;
            dati.sigma = sez.getSigma(hu);
            dati.Qp = sez.getQu(hu, pend);
            dati.V = dati.Qp / dati.sigma;
            dati.E = sez.getH(hu, Q);
            dati.J = sez.getJ(hu, Q);
            dati.DE = E; /* { Variazione energetica dal punto di valle}*/
            dati.Jm = J; /*{ Pendenza mediata }*/
            dati.DS = DS; /* { Variazione di posizione }*/
            dati.S = S; /* { Progressiva}*/
            dati.zita = sez.getZita(hu);
            dati.Spinta = sez.getSpinta(Q, hu, dati.zita); /*{ Spinta idrodinamica}*/
            dati.Ep = dati.E;
            dati.Sp = Sp;

            return dati;
        }
        #endregion

        /// <summary>
        /// Init and InitRisalto call it straight away, so it has to be assigned before Calculate.
        /// </summary>
        public sezIdr sez;

        #region types
        public enum TipoAlveo { debole = 1, forte = 2 };
        public enum TipoProfilo { monte = 1, valle = 2 };
        public enum TipoZona { uno = 1, due = 2, tre = 3 };
        /// <summary>
        /// Init's first record leaves Sp, Ep and Jp at 0, and InitRisalto's first record leaves Jp
        /// at 0.
        /// </summary>
        public class DatiProfilo
        {
            public double h;
            public double sigma, Qp, V;
            public double E, J, DE, Jm, DS, S;
            public double zita, Spinta;
            public double Sp, Ep, Jp;
        }
        #endregion
    }
}
