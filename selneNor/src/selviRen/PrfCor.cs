/*
 * Computes a water surface profile along a channel reach by stepping the depth h by dh and
 * deriving each distance step from the energy change, with every section quantity supplied by sez.
 * Calculate picks the run from tipocalcolo: run 0 calls Init and then Next until it returns true,
 * and run 1 calls InitRisalto and then NextRisalto while the getSpinta value stays at or above its
 * value at hu. All working values sit in shared fields that each step overwrites. Every accepted
 * step appends a DatiProfilo snapshot to results, so the calls must happen in that order on one
 * instance.
 */
using System;
using System.Collections.Generic;

namespace selviRen
{
    public class PrfCor
    {
        /// <summary>
        /// Set from the two reference depths: debole when hu &gt; hc, forte otherwise, including hu
        /// == hc.
        /// </summary>
        public enum TipoAlveo { debole = 1, forte }
        /// <summary>
        /// valle when ho &gt; hc, otherwise monte. It decides whether S starts at L or at 0, and
        /// which end of the reach stops the run.
        /// </summary>
        public enum TipoProfilo { monte = 1, valle }
        /// <summary>
        /// The integer values 1 to 3 are used as the exponent that sets the sign of dh, so the
        /// numbering matters.
        /// </summary>
        public enum TipoZona { uno = 1, due, tre }
        //
        private const double PREC = 0.000001;
        //
        public double dh = 0.01;
        /// <summary>
        /// Reach length. S runs down from L toward 0 for valle profiles and up from 0 to L for
        /// monte ones.
        /// </summary>
        public double L;
        public double pend;
        public sezIdr sez;
        public double qfm;
        public double Q;
        public double ho;
        public bool bRisalto;
        public TipoAlveo alveo;
        public TipoProfilo prf;
        public TipoZona zona;
        public double hu;
        public double hc;
        /// <summary>
        /// 0 runs the Init/Next profile and 1 runs the InitRisalto/NextRisalto one. Any other value
        /// leaves results untouched.
        /// </summary>
        public int tipocalcolo=0;
        //
        private DatiProfilo dati;
        /// <summary>
        /// Cleared at the start of each run, so it holds only the latest Calculate output.
        /// </summary>
        public List<DatiProfilo> results;
        public double h;
        public double DE;
        public double Jm;
        public double DS;
        public double S;
        /// <summary>
        /// E and J hold the current step; Ep and Jp keep the previous step's values so the next
        /// step can form DE and Jm.
        /// </summary>
        private double E;
        private double Ep;
        private double J;
        private double Jp;
        private double sigma;
        private double Qp;
        private double V;
        private double zita;
        private double Spinta;
        private double Sp;
        //
        private double EPS;
        /// <summary>
        /// getSpinta evaluated at hu. It is the threshold each step of run 1 is compared with.
        /// </summary>
        private double SpintaUnif;

        public PrfCor()
        {
            results = new List<DatiProfilo>();
        }

        /// <summary>
        /// One row per accepted step, copied from the shared fields. The row written by Init leaves
        /// Sp, Ep and Jp at 0.
        /// </summary>
        public class DatiProfilo
        {
            public double h;
            public double sigma;
            public double Qp;
            public double V;
            public double E;
            public double J;
            public double DE;
            public double Jm;
            public double DS;
            public double S;
            public double zita;
            public double Spinta;
            public double Sp;
            public double Ep;
            public double Jp;
        }

        /// <summary>
        /// sez, Q, pend, ho and L must be set first. bRisalto is forced true beforehand, so only
        /// the Spinta test inside InitRisalto can turn it false and skip the stepping. InitRisalto
        /// throws for the cases it rejects.
        /// </summary>
        public void Calculate()
        {
            if (tipocalcolo == 0)
            {
                Init(ho);
                while (Next() == false) ;
            }
            else if (tipocalcolo == 1)
            {
                bRisalto = true;
                InitRisalto(ho);
                if (bRisalto == true)
                {
                    while (NextRisalto() == false) ;
                }
            }
        }

        /// <summary>
        /// Classifies the case from ho, hu and hc, then fixes the sign of dh and the starting S and
        /// records the starting row. Example: hu=1.2, hc=0.8, ho=1.5 gives debole, valle and zona
        /// uno.
        /// </summary>
        private void Init(double ho)
        {
            results.Clear();
            //
            hu = sez.gethu(Q, pend);
            hc = sez.gethc(Q);
            //
            if (hu > hc)
            {
                alveo = TipoAlveo.debole;
                if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;
            }
            else
            {
                alveo = TipoAlveo.forte;
                if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;
            }
            //
            switch (alveo)
            {
                case TipoAlveo.debole:
                    // The PREC margins keep a start depth equal to hu, within tolerance, out of
                    // zone uno.
                    if (ho - hu > PREC) zona = TipoZona.uno; else if (ho - hc > PREC) zona = TipoZona.due; else zona = TipoZona.tre;
                    break;
                case TipoAlveo.forte:
                    if (ho > hc) zona = TipoZona.uno; else if (ho >= hu) zona = TipoZona.due; else zona = TipoZona.tre;
                    break;
            }
            //
            DS = Jm = DE = 0;
            if (prf == TipoProfilo.valle)
            {
                // (-1)^zona makes dh negative for zone uno and tre and positive for zone due.
                // Example: dh=0.01 with zona uno gives -0.01, so depth falls from ho toward hu.
                // The monte branch uses the opposite signs.
                dh = Math.Abs(dh) * Math.Pow(-1, (int)zona);
                S = L;
            }
            else if (prf == TipoProfilo.monte)
            {
                dh = Math.Abs(dh) * Math.Pow(-1, (int)zona + 1);
                S = 0;
            }

            h = ho;
            // Ep and Jp seed the first Next call. Without them DE and Jm of the first step would
            // use stale values.
            Ep = E = sez.getH(h, Q);
            Jp = Jm = sez.getJ(h, Q);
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
            dati.S = S;
            dati.zita = zita;
            dati.Spinta = Spinta;
            results.Add(dati);
        }

        /// <summary>
        /// One step forward; it returns true to end the run. The depth changes by dh, DE is the
        /// change in getH, Jm is the mean of the old and new getJ, and DS = DE/(pend − Jm) is added
        /// to S.
        /// </summary>
        public bool Next()
        {
            h = h+dh;
            //
            if (h <= EPS)
            {
                return true;
            }
            //
            sigma = sez.getSigma(h);
            Qp = sez.getQu(h, pend);
            V = Q / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);
            DE = E - Ep;
            Jm = (J + Jp) / 2;
            // When Jm is within PREC of pend, DS would divide by almost zero, so the run ends
            // instead.
            if (Math.Abs(Jm - pend) < PREC) return true;
            // Example: DE=-0.02, pend=0.001, Jm=0.003 gives DS=-0.02/-0.002=10, so S grows by 10.
            DS = DE / (pend - Jm);
            S += DS;
            Sp = S;
            Ep = E;
            Jp = J;
            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);
            if (prf == TipoProfilo.valle)
            {
                if (S < PREC) return true;
            }
            else if (prf == TipoProfilo.monte)
            {
                if (S > L) return true;
            }

            // A step that crosses the stopping depth or the reach end is not recorded, so the last
            // row is the final depth still inside the limits.
            if (Stop() == false)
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
            else return true;
        }

        /// <summary>
        /// Returns true when S has left the reach or h has passed the limiting depth for the
        /// current profile, slope class and zone. Example: valle, debole, zona uno stops as soon as
        /// h drops below hu.
        /// </summary>
        public bool Stop()
        {
            //
            // CONTROLLI GENERALI
            //
            if (prf==TipoProfilo.valle)
            {
                if (S < PREC) return true;
            }
            else if (prf==TipoProfilo.monte)
            {
                if (S > L) return true;
            }
            //
            switch (prf)
            {
                case TipoProfilo.valle:
                    switch (alveo)
                    {
                        case TipoAlveo.debole:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                    if (h < hu) return true; else return false;
                                case TipoZona.due:
                                    if (h - hu > PREC) return true; else return false;
                                case TipoZona.tre:
                                    // Zone tre stops once the depth is smaller than one step,
                                    // before the next step could reach zero.
                                    if (h < Math.Abs(dh)) return true; else return false;
                            }
                            break;
                        case TipoAlveo.forte:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                    if (h <= hc) return true; else return false;
                                case TipoZona.due:
                                    if (h >= hc) return true; else return false;
                                case TipoZona.tre:
                                    if (h <= Math.Abs(dh)) return true; else return false;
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
                                    if (h <= hc) return true; else return false;
                                case TipoZona.tre:
                                    if (h >= hc) return true; else return false;
                            }
                            break;
                        case TipoAlveo.forte:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                case TipoZona.due:
                                    if (h <= hu) return true; else return false;
                                case TipoZona.tre:
                                    if (h >= hu) return true; else return false;
                            }
                            break;
                    }
                    break;
            }
            //
            return false;
        }
        //
        private void InitRisalto(double ho)
        {
            results.Clear();
            //
            hu = sez.gethu(Q, pend);
            hc = sez.gethc(Q);
            //
            if (hu > hc)
            {
                alveo = TipoAlveo.debole;
                if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;
            }
            else
            {
                alveo = TipoAlveo.forte;
                if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;
            }
            //
            // GENERO LE ANOMALIE
            //
            if (alveo == TipoAlveo.forte) throw new Exception("Alveo a forte pendenza");
            if (ho > hc) throw new Exception("Corrente di monte lenta");
            //
            zita = sez.getZita(hu);
            SpintaUnif = sez.getSpinta(Q, hu, zita);
            //
            Spinta = SpintaUnif;

            DS = Jm = DE = 0;
            //
            h = ho;
            S = 0;
            if (h <= EPS) throw new Exception("Errore interno");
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
            {
                if (S > L) return;
            }
            // The start row is kept only if Spinta at ho is at least SpintaUnif. Otherwise
            // bRisalto becomes false and Calculate does no stepping.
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
            {
                bRisalto = false;
            }
        }
        //
        private bool NextRisalto()
        {
            h = h + dh;
            //
            if (h <= EPS) throw new Exception("Errore interno");
            sigma = sez.getSigma(h);
            Qp = sez.getQu(h, pend);
            V = Q / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);
            DE = E - Ep;
            Jm = (J + Jp) / 2;
            if (Math.Abs(Jm - pend) < PREC) return true;
            DS = DE / (pend - Jm);
            S += DS;
            Sp = S;
            Ep = E;
            Jp = J;
            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);
            //
            if (prf == TipoProfilo.monte)
            {
                if (S > L) return true;
            }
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
                //
                return false;
            }
            else return true;
        }
    }
}
