using System;

namespace selbeZa {
    /// <summary>
    /// Classe sezione a T in c.a.
    /// </summary>
    public class sezTCA : sezRettCA {

        /// <summary>
        /// Altezza dell'ala
        /// </summary>
        public double s_ala;
        /// <summary>
        /// Larghezza della nervatura
        /// </summary>
        public double s_nerv;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="Nome">Descrizione della sezione</param>
        /// <param name="Larg">Larghezza dell'ala</param>
        /// <param name="Alt">Altezza della sezione</param>
        /// <param name="s_ala">Altezza dell'ala</param>
        /// <param name="s_nerv">Larghezza della nervatura</param>
        public sezTCA(string Nome, double Larg, double Alt, double s_ala, double s_nerv) : base(Nome, Larg, Alt) {
            this.s_ala = s_ala;
            this.s_nerv = s_nerv;
            Vertici.vertici.Add(new point3D(Larg / 2 - s_nerv / 2, 0));
            Vertici.vertici.Add(new point3D(Larg / 2 + s_nerv / 2, 0));
            Vertici.vertici.Add(new point3D(Larg / 2 + s_nerv / 2, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg, Alt));
            Vertici.vertici.Add(new point3D(0, Alt));
            Vertici.vertici.Add(new point3D(0, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg / 2 - s_nerv / 2, Alt - s_ala));

        }

        /// <summary>
        /// Costruttore sezione a T in c.a.
        /// </summary>
        /// <param name="sez">Sezione di riferimento</param>
        public sezTCA(sezTCA sez) : base(sez) {
            this.s_ala = sez.s_ala;
            this.s_nerv = sez.s_nerv;
        }
        #region Virtual
        /// <summary>
        /// Legge la base minima del pacco di barre di armatura
        /// </summary>
        /// <returns>Base minima</returns>
        public override double GetBmin() {
            return s_nerv;
        }

        /// <summary>
        /// Setta la base minima del pacco di barre di armatura, quella che deve stare entro l'area resistente
        /// </summary>
        /// <param name="value">Base minima del pacco di barre di armatura</param>
        public override void SetBmin(double value) {
            s_nerv = value;
        }
        /// <summary>
        /// Restituisce vero se l'eccentricità del pacco di barre che compone l'armatura è piccola altrimenti restituisce falso
        /// </summary>
        /// <returns>Eccentricità del pacco di barre che compone l'armatura</returns>
        private bool IsSmallEccentricita() {
            if (Xgo + ex < 5 && Ygo + ey < 5)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Restituisce l'area linda della sezione
        /// </summary>
        /// <returns>Area della sezione</returns>
        public override double GetAreaTot() {
            return s_nerv * (Alt - s_ala) + s_ala * Larg;
        }
        /// <summary>
        /// Trova l'area ideale di calcolo della sezione
        /// </summary>
        /// <returns>Area ideale di calcolo della sezione</returns>
        public override double GetAi() {
            return GetAreaTot() + coeff_n * (Afc + Aft);
        }
        /// <summary>
        /// Trova il momento statico rispetto all'asse X
        /// </summary>
        /// <param name="x">Ordinata dell'asse orizzontale</param>
        /// <returns>Momento statico rispetto all'asse X</returns>
        public override double GetSx(double x) {
            double a = Geth();
            double Sx = Larg * s_ala * (x - s_ala / 2) + s_nerv / 2 * (x - s_ala) * (x - s_ala) + coeff_n * Afc * (x - copriferro2) - coeff_n * Aft * (a - x);
            return Sx;
        }
        /// <summary>
        /// Trova il momento di inerzia rispetto all'asse X
        /// </summary>
        /// <param name="x">Ordinata dell'asse orizzontale</param>
        /// <returns>Momento di inerzia rispetto all'asse X</returns>
        public override double GetJx(double x) {
            double a = Geth();
            double Jx = Larg * x * x * x / 3 - (Larg - s_nerv) * Math.Pow(x - s_ala, 3) / 3 + coeff_n * Afc * (x - copriferro2) * (x - copriferro2) + coeff_n * Aft * (a - x) * (a - x);
            return Jx;
        }
        /// <summary>
        /// Trova l'area della sezione
        /// </summary>
        /// <param name="x">Ordinata dell'asse orizzontale</param>
        /// <returns>Area</returns>
        public override double GetAx(double x) {
            return x <= s_ala ? Larg * x : Larg * s_ala + s_nerv * (x - s_ala);
        }
        /// <summary>
        /// Trova il momento statico dalla parte superiore all'asse X
        /// </summary>
        /// <returns>Momento statico dalla parte superiore all'asse X</returns>
        public override double GetSsup() {
            double a = Geth();
            double Ssup = s_nerv * Alt * Alt / 2 + 2 * (Larg - s_nerv) / 2 * s_ala * s_ala / 2 + coeff_n * Aft * a + coeff_n * Afc * copriferro2;
            return Ssup;
        }
        /// <summary>
        /// Trova il momento di inerzia rispetto all'asse Y
        /// </summary>
        /// <param name="y">Ordinata dell'asse orizzontale</param>
        /// <returns>Momento di inerzia rispetto all'asse Y</returns>
        public override double GetJy(double y) {
            double Jnerv,Jala;
            double a = Geth();
            Jnerv = s_nerv * Alt * Alt * Alt / 12 + s_nerv * Alt * Math.Pow(Alt / 2 - y, 2);
            Jala = (Larg - s_nerv) / 2 * s_ala * s_ala * s_ala / 12 + (Larg - s_nerv) / 2 * s_ala * Math.Pow(y-s_ala/2,2);
            double Jy = Jnerv+2*Jala + coeff_n * Afc * (y - copriferro2) * (y - copriferro2) + coeff_n * Aft *(a-y)*(a-y);
            return Jy;
        }
        /// <summary>
        /// Trova l'ordinata del baricentro in direzione Y
        /// </summary>
        /// <returns>Ordinata del baricentro</returns>
        public override double GetYgo() {
            double A, B, H,h;
            A = Larg - s_nerv;
            B = s_nerv;
            H = Alt;
            h = s_ala;
            double Ygo = 0;
            Ygo = (A * h * h/2 + B * H * H/2) / (A * h + B * H);
            return Ygo;
        }
        /// <summary>
        /// Trova il momento di inerzia al baricentro
        /// </summary>
        /// <returns>Momento di inerzia al baricentro</returns>
        public override double GetJgo() {
            double A, B, H, h;
            A = Larg - s_nerv;
            B = s_nerv;
            H = Alt;
            h = s_ala;
            double Ygo = GetYgo();
            double Jgo = A * ( Ygo * Ygo * Ygo /3 - Math.Pow(Ygo-h,3)/3)
                + B * (Ygo * Ygo * Ygo / 3 + Math.Pow(H-Ygo, 3) / 3 );
            return Jgo;
        }
        /// <summary>
        /// Trova la tensione nel calcestruzzo e nel cavo per sollecitazioni di pressoflessione retta in SLU
        /// </summary>
        /// <param name="x">Punto di rotazione</param>
        /// <param name="sigma_a1">Tensione nell'armatura in alto</param>
        /// <param name="sigma_a2">Tensione nell'armatura in basso</param>
        /// <param name="sigmab_primo">Tensione nel calcestruzzo</param>
        public void getSigmaSLU(double x, out double sigma_a1, out double sigma_a2, out double sigmab_primo) {
            double eps_c = 0.01, h, b, c, d, e;
            h = Geth();
            b = Larg;
            c = Alt;
            d = Alt;
            e = x / h;
            if (x <= s_ala) base.getSigmaSLU(x, out sigma_a1, out sigma_a2, out sigmab_primo);
            else {
                csi_lim = 0.0035 * Ea / (Ra_star + 0.0035 * Ea);
                sigma_a1 = Ra_star;
                sigma_a2 = Ra_star;
                sigmab_primo = Rb_primo;
                if (e < 0) {
                    double xv = (Ra_star * h - eps_c * Ea * copriferro2) / (eps_c * Ea - Ra_star);
                    if (Math.Abs(x) <= xv)
                        sigma_a2 = eps_c * Ea * (Math.Abs(x) + copriferro2) / (Math.Abs(x) + h);
                    else
                        sigma_a2 = Ra_star;
                } else if (e >= 0 && e <= 0.1667) {
                    sigmab_primo = 10 * Rb_primo / Math.Pow(h - x, 2) * (x * h - 3.5f * x * x);
                    sigma_a2 = eps_c * Ea * (x - copriferro2) / (h - x);
                } else if (e > 0.1667 && e <= 0.2593) {
                    double xe = x - (Ra_star / (eps_c * Ea) * (h - x));
                    if (copriferro2 <= xe)
                        sigma_a2 = Ra_star;
                    else
                        sigma_a2 = eps_c * Ea * (x - copriferro2) / (h - x);
                } else if (e > 0.2593 && e <= csi_lim) sigma_a1 = Ra_star;
                else if (e > csi_lim && e <= 1) sigma_a1 = 0.0035 * Ea * (h - x) / x;
                else if (e > 1 && e <= c / h) sigma_a1 = 0.0035 * Ea * (x - h) / x;
                else if (e > c / h) sigma_a1 = 0.002 * Ea * (x - h) / (x - 3 * d / 7);
                if (sigma_a1 > Ra_star) sigma_a1 = Ra_star;
                if (sigma_a2 > Ra_star) sigma_a2 = Ra_star;
                if (sigmab_primo > Rb_primo) sigmab_primo = Rb_primo;
            }
        }
        /// <summary>
        /// Restituisce la forza normale ultima della sezione
        /// </summary>
        /// <param name="x">Punto di rotazione</param>
        /// <param name="sigma_a1">Tensione nell'armatura in alto</param>
        /// <param name="sigma_a2">Tensione nell'armatura in basso</param>
        /// <param name="sigmab_primo">Tensione nel calcestruzzo</param>
        /// <returns>Forza normale ultima della sezione</returns>
        private double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo) {
            double b = Larg;
            double Nu;
            double h = Geth();
            double H = Alt;
            double s = s_ala;
            double bs = s_nerv;
            double Delta = b - bs;
            double e = x / h;
            double xrsup = 0.8 * bs * x + Delta * s;

            if (x <= s_ala) return base.fNu(x, sigma_a1, sigma_a2, sigmab_primo);
            else {
                if (e < 0) //pressoflessione retta per trazione
                    Nu =  - Aft * sigma_a1 - Afc * sigma_a2;
                else if (e >= 0 && e <= 1 )
                    Nu = xrsup * sigmab_primo + Afc * sigma_a2 - Aft * sigma_a1;
                else if (e > 1 && e <= H / h)
                    Nu = xrsup * sigmab_primo + Afc * sigma_a2 + Aft * sigma_a1;
                else if (e >  H / h  && e <= 1.25 * H / h)
                    Nu = xrsup * sigmab_primo + Afc * sigma_a2 + Aft * sigma_a1;
                else
                    Nu = (bs * H + Delta * s) * sigmab_primo + Afc * sigma_a2 + Aft * sigma_a1;
            }
            return Nu;
        }
        /// <summary>
        /// Trova il dominio di pressoflessione retta e pressoflessione deviata dipendente da un parametro di controllo
        /// </summary>
        /// <param name="x">Punto di controllo</param>
        /// <param name="sigma_a1">Tensione armatura in alto</param>
        /// <param name="sigma_a2">Tensione armatura in basso</param>
        /// <param name="sigmab_primo">Tensione nel calcestruzzo</param>
        /// <returns>Dominio di pressoflessione retta e pressoflessione deviata</returns>
        private double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo) {
            double b = Larg;
            double h = Geth();
            double H = Alt;
            double s = s_ala;
            double bs = s_nerv;
            double Delta = b - bs;
            double Mu = 0;
            double e = x / h;
            double Numi;

            if (x <= s_ala) return base.fMu(x, sigma_a1,sigma_a2,sigmab_primo);
            if (e < 0)//pressoflessione retta per trazione
                Mu = Aft * sigma_a1 * (h - H / 2) + Afc * sigma_a2 * (copriferro2 - H / 2);
            else if (e >= 0 && e <= 1 )//1
                Mu = (0.8 * bs * x * (h - 0.4 * x) + Delta * s * (h - s / 2)) * sigmab_primo + Afc * sigma_a2 * (h - copriferro2);
            else if (e > 1 && e <= H / h)//2
                Mu = (0.8 * bs * x * (h - 0.4 * x) + Delta * s * (h - s / 2)) * sigmab_primo + Afc * sigma_a2 * (h - copriferro2);
            else if (e > H / h && e <= 1.25 * H / h)//3
                Mu = (Delta * s * (h - s / 2) + 0.8 * bs * x * (h - 0.4 * x)) * sigmab_primo + Afc * sigma_a2 * (h - copriferro2);
            else//4
                Mu = (Delta * s * (h - s / 2) + bs * H * (h - H / 2)) * sigmab_primo + Afc * sigma_a2 * (h - copriferro2);
            if (e >= 0) {
                Numi = fNu(x, sigma_a1, sigma_a2, sigmab_primo);
                Mu = Mu - Numi * (H / 2 - copriferro);
            }
            return Mu;
        }
        /// <summary>
        /// Restituisce la curve di interazione della sezione
        /// </summary>
        /// <param name="xco">Punto di rotazione</param>
        /// <param name="pNu">Forza normale ultima</param>
        /// <param name="pMx">Momento ultimo rispetto all'asse X</param>
        /// <param name="pMy">Momento ultimo rispetto all'asse Y</param>
        public void getDomainPoint(double xco, out double pNu, out double pMx, out double pMy) {
            double sigma_a1, sigma_a2, sigmab_primo;
            getSigmaSLU(xco, out sigma_a1, out sigma_a2, out sigmab_primo);
            pNu = fNu(xco, sigma_a1, sigma_a2, sigmab_primo);
            pMy = fMu(xco, sigma_a1, sigma_a2, sigmab_primo);
            pMx = 0;
        }
        /// <summary>
        /// Restituisce la forza normale ultima della sezione
        /// </summary>
        /// <returns>Forza normale ultima della sezione</returns>
        private double getNun() {
            double z, Nun;
            z = Rb_primo / 1.25;
            Nun = (s_nerv * Alt + (Larg - s_nerv) * s_ala) * z + (Aft + Afc) * Ra_star;
            return Nun;
        }
        /// <summary>
        /// Trova le tensioni per sezioni con stress ridotti a pressoflessione retta con domini definiti per SLU (5 campi di verifica)
        /// </summary>
        /// <param name="N">Forza normale</param>
        /// <param name="Mx">Momento deviatore</param>
        /// <param name="My">Momento deviatore</param>
        public override void SLU(double N, double Mx, double My) {
            double Nun = getNun();
            SN = N;
            sezStructCA.Mx = Mx;
            sezStructCA.My = My;
            ver_coeffmin = 0;
            Ks[2] = Ks[1] = Ks[0] = 0;
            Nu[2] = Nu[1] = Nu[0] = 0;
            Mu[2] = Mu[1] = Mu[0] = 0;
            xcl[0] = xcl[1] = xcl[2] = 0;
            //trazione semplice
            if (Mx == 0 && My == 0) {
                Nu[0] = (N > 0 ? GetAreaTot() * Rb_primo : 0) + (Afc + Aft) * Ra_star;
                if (N > 0) {
                    xcl[0] = 10000;
                    sigmab_primo = Rb_primo;
                    sigmaa = Ra_star;
                    sigmaa_primo = Ra_star;
                } else {
                    xcl[0] = -10000;
                    sigmab_primo = 0;
                    sigmaa = Ra_star;
                    sigmaa_primo = Ra_star;
                }
                Ks[0] = Math.Abs(Nu[0]) / Math.Abs(N);
            } else {
                double con_inf = 0, con_sup = Alt * 2, xc;
                sezStruct.AddLog("{SezT: B=" + Larg + " H=" + Alt + " ala=" + s_ala + " nerv=" + s_nerv);
                sezStruct.AddLog("My=" + My);
                sezStruct.AddLog("Ra_star=" + Ra_star + " Rb_primo=" + Rb_primo + " Ea=" + Ea);
                sezStruct.AddLog("Aft=" + Aft + " Afc=" + Afc);
                sezStruct.AddLog("copr=" + copriferro + " copr2=" + copriferro2);
                    //Campo 5, cls solo compresso
                    if (BisezioneSLU(1, con_inf, con_sup, out xc)) {
                        sezStruct.AddLog("x=" + xc);
                        fSLU(1, xc);
                        sezStruct.AddLog("Mu=" + Mu[0]);
                        Ks[0] = Math.Abs(Mu[0]) / Math.Abs(My);
                        xcl[0] = xc;
                    }
                    sezStruct.AddLog("}");
                //Campo 1-2, cls in parte teso
                if (N != 0) {
                    if (BisezioneSLU(2,con_inf, con_sup, out xc)) {
                        fSLU(2, xc);
                        if (dominio[1] >= 4 && Nu[1] > Nun) Nu[1] = Nun;
                        Ks[1] = Math.Abs(Nu[1]) / Math.Abs(N);
                        xcl[1] = xc;
                    }
                    //Campo 2-3, asse neutro al di fuori della sezione
                    if (BisezioneSLU(3, con_inf, con_sup, out xc)) {
                        fSLU(3, xc);
                        if (dominio[2] >= 4 && Nu[2] > Nun) Nu[2] = Nun;
                        Ks[2] = Math.Abs(Math.Sqrt(Nu[2] * Nu[2] + Mu[2] * Mu[2])) / Math.Sqrt(N * N + My * My);
                        xcl[2] = xc;
                    }
                }
            }
            sigmac = sigmacmax = sigmab_primo;
            sigmaf = sigmaftmax = sigmaa;
            sigmafcmax = sigmaa_primo;
            CalcKsMin();
        }
        /// <summary>
        /// Trova le tensioni in fase 2 per sezioni non fessurate
        /// </summary>
        /// <param name="N">Forza normale</param>
        /// <param name="Mx">Momento deviatore</param>
        /// <param name="My">Momento deviatore</param>
        public void TA(double N, double Mx, double My) {
            double y1;
            if (N == 0 && Mx == 0 && My != 0) {
                double xc, Jxc;
                double b, H, bs, H1, coeff1, coeff2, a;
                b = Larg;
                H = Geth();
                bs = s_nerv;
                H1 = s_ala;
                a = bs / 2;
                coeff1 = H1 * (b - bs) + coeff_n * (Aft + Afc);
                coeff2 = (b - bs) / 2 * H1 * H1 + coeff_n * (Aft * H + Afc * copriferro2);
                y1 = (-coeff1 + Math.Sqrt(coeff1 * coeff1 + 4 * a * coeff2)) / (2 * a);
                xc = y1;
                Jxc = b * xc * xc * xc / 3 - (b - bs) * (xc - H1) * (xc - H1) * (xc - H1) / 3 + coeff_n * (Aft * (H - xc) * (H - xc) + Afc * (xc - copriferro2) * (xc - copriferro2));
                sc = My * xc / Jxc;
                sa1 = coeff_n * My / Jxc * (H - xc);
                sa2 = coeff_n * My / Jxc * (copriferro2 - xc);
                sezStructCA.xc = xc;
            }
        }
        /// <summary>
        /// Trova l'ordinata del punto di rotazione nel calcolo allo stato limite di fessurazione
        /// </summary>
        /// <returns>Ordinata del punto di rotazione</returns>
        public override double GetFlsRXc() {
            return (Larg * s_ala * s_ala / 2 + coeff_n * (Aft * Geth() + Afc * copriferro2)) / (Larg * s_ala + coeff_n * (Aft + Afc));
        }
        /// <summary>
        /// Trova la tensione massima tangenziale data dal taglio T
        /// </summary>
        /// <param name="T">Forza di taglio</param>
        /// <returns>Tensione tangenziale massima</returns>
        public override double GetTauMax(double T) {
            return T / (s_nerv * (Alt - copriferro - GetFlsRXc() / 3));
        }
        /// <summary>
        /// Restituisce la variabile richiesta della sezione
        /// </summary>
        /// <param name="name">Nome della variabile della sezione</param>
        /// <returns>Valore della variabile richiesta</returns>
        public override double getVar(string name) {
            if (name.Equals("b"))
                return s_nerv;
            else if (name.Equals("s"))
                return s_ala;
            else
                return base.getVar(name);
        }
        #endregion
    }
}
