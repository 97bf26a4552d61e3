using System;
using selneNor.core;

namespace selviRen
{
    public class sezIdr
    {
        public enum tiposez { circ = 1, ovoid, swiss, ribas, rett, trap, banc, scat, gen, cunettaT, cunettaT2 };

        /// <summary>
        /// Tipo degli errori
        /// </summary>
        public enum Err { None = 0, Internal, DivideByZero, Formula, Scabrezza, D, MaxIteQuMax, Bisezione, Altezza, PendFondo, Scarpa, TipoScatolare, Base, Fondello, Banchina, PendBanchina, HSavanella, NumPunti, XPunti, PassoXPunti, PassoYPunti, XDecrescente,PuntiCoincidenti, MaxAltezzaSezione, AltezzaSezione }

        /// <summary>
        /// Formule per la Portata Limite
        /// </summary>
        public enum TipoFormulaPL { GS = 0, CW, CB, CK, MS };

        /// <summary>
        /// Formule per le Perdite di Carico
        /// </summary>
        public enum TipoFormulaPR { GS = 0, CW, MON, HW/*Hazen - Williams*/ };

        /// <summary>
        /// Funzioni in input a Bisezione
        /// </summary>
        public enum fnz { GetQu, GetQc };

        public TipoFormulaPL formula_pl;
        public TipoFormulaPR formula_pr;
        public int code;
        public int nZone;
        public tiposez tipo;
        public const double TOLLERANZA = 0.001;
        public double Alpha;
        public double[] S = new double[3];
        public double h;
        public string Name;
        public double[] coeff_formula = new double[3];
        public int subformula_pr;
        public double scabrezza_pr;

        /// <summary>
        /// costruttore
        /// </summary>
        public sezIdr() { Alpha = nZone = 1; }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="Name">nome</param>
        /// <param name="formula_pl">formula per portata limite</param>
        /// <param name="S1">Scabrezza</param>
        public sezIdr(string Name, TipoFormulaPL formula_pl, double S1)
        {
            this.code = (int)0;
            this.Name = Name;
            this.tipo = (tiposez)0;
            this.formula_pl = formula_pl;
            this.Alpha = this.nZone = 1;
            this.S[0] = S1; this.S[1] = S1;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="Name">nome</param>
        /// <param name="formula_pr">formula per perdite di carico</param>
        /// <param name="scabrezza_pr">Scabrezza</param>
        public sezIdr(string Name, TipoFormulaPR formula_pr, double scabrezza_pr) 
        {
            this.code = (int)0;
            this.Name = Name;
            this.tipo = (tiposez)0;
            this.Alpha = this.nZone = 1;
            this.formula_pr = formula_pr;
            this.scabrezza_pr = scabrezza_pr;
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="Name">nome</param>
        /// <param name="formula_pr">formula per perdite di carico</param>
        public sezIdr(string Name, TipoFormulaPR formula_pr, double coeff_a, double coeff_b, double coeff_c)
        {
            this.code = (int)0;
            this.Name = Name;
            this.tipo = (tiposez)0;
            this.Alpha = this.nZone = 1;
            this.formula_pr = formula_pr;
            this.coeff_formula[0] = coeff_a;
            this.coeff_formula[1] = coeff_b;
            this.coeff_formula[2] = coeff_c;
            this.scabrezza_pr = coeff_c;
        }

        /// <summary>
        /// Restituisce il tipo di formula da una stringa
        /// </summary>
        /// <param name="Nome">nome</param>
        public static TipoFormulaPL getFormulaPL(string Nome)
        {
            if (Nome.Equals("Gauckler-Strickler") || Nome.Equals("GS"))
                return TipoFormulaPL.GS;
            else if (Nome.Equals("Manning-Strickler") || Nome.Equals("MS"))
                return TipoFormulaPL.MS;
            else if (Nome.Equals("Chezy-Bazin") || Nome.Equals("CB"))
                return TipoFormulaPL.CB;
            else if (Nome.Equals("Chezy-Kutter") || Nome.Equals("CK"))
                return TipoFormulaPL.CK;
            else if (Nome.Equals("Colebrook-White") || Nome.Equals("CW"))
                return TipoFormulaPL.CW;
            else
                return TipoFormulaPL.GS;
        }

        /// <summary>
        /// Restituisce il tipo di formula da una stringa
        /// </summary>
        /// <param name="Nome">nome</param>
        public static TipoFormulaPR getFormulaPR(string Nome)
        {
            if (Nome.Equals("Gauckler-Strickler") || Nome.Equals("GS"))
                return TipoFormulaPR.GS;
            else if (Nome.Equals("Colebrook-White") || Nome.Equals("CW"))
                return TipoFormulaPR.CW;
            else if (Nome.Equals("Monomia"))
                return TipoFormulaPR.MON;
            else
                return TipoFormulaPR.GS;
        }

        /// <summary>
        /// Coefficiente di scabrezza di Chezy
        /// </summary>
        /// <returns>double</returns>
        public double GetC()
        {
            return 722.6666 * this.Alpha + 1445.3333;
        }

        /// <summary>
        /// Determina l'eccezione generata
        /// </summary>
        /// <param name="errno">Codice dell'Errore</param>
        public void SetError(Err errno)
        {
            switch (errno)
            {
                case Err.DivideByZero:
                    throw new DivideByZeroException("Sezioni Idrauliche");
                case Err.Altezza:
                    throw new IndexOutOfRangeException ("Sezioni Idrauliche: Altezza non corretta");
                case Err.D:
                    throw new IndexOutOfRangeException("Sezioni Idrauliche: Diametro non corretto");
                default:
                    throw new System.Exception("Sezioni Idrauliche");
            }
        }

        /// <summary>
        /// restituisce i punti del contorno della sezione
        /// </summary>
        /// <returns></returns>
        public virtual point2D[] getPoints() { return null; }

        /// <summary>
        /// restituisce gli estremi della corda all'altezza idrica h
        /// </summary>
        /// <returns></returns>
        public virtual point2D[] getCordaPoints(double h)
        {
            if (Object.Equals (this.getPoints(),null))
                return null;
            point3D[] points = point3D.getList3D(this.getPoints());
            retta r = new retta(new point2D(points[0].x - 1, h), new point2D(points[points.Length - 1].x + 1, h), true);
            point3D[] pts = geometry.intersecaPoly(points, r);
            if (pts != null && pts.Length == 2)
            {
                return new point2D[] { new point2D(pts[0].x, pts[0].y), new point2D(pts[1].x, pts[1].y) };
            }
            return null;
        }

        public virtual double getHTot() { return 0; } 

        /// <summary>
        /// Coefficiente di scabrezza di Chezy
        /// </summary>
        /// <returns>double</returns>
        public double getC() { return  722.6666 * this.Alpha + 1445.33330; }

        /// <summary>
        /// Scabrezza della i-esima zona
        /// </summary>
        /// <param name="h">Altezza</param>
        /// <param name="i">zona</param>
        public virtual double getKs(double h, int i) 
        {
            double C;
            switch (this.formula_pl)
            {
                case TipoFormulaPL.GS:
                    return getS(i);
                case TipoFormulaPL.CB:
                    if (sigma(h, i) == 0) SetError(Err.Internal);
                    else
                    {
                        C = 87 / (1 + getS(i) / Math.Sqrt(sigma(h, i) / chi(h, i)));
                        return C / Math.Pow(sigma(h, i) / chi(h, i), 1.0 / 6);
                    }
                    break;
                case TipoFormulaPL.CK:
                    if (sigma(h, i) == 0) SetError(Err.Internal);
                    else
                    {
                        C = 100 / (1 + getS(i) / Math.Sqrt(sigma(h, i) / chi(h, i)));
                        return C / Math.Pow(sigma(h, i) / chi(h, i), 1.0 / 6);
                    }
                    break;
                case TipoFormulaPL.MS:
                    return 1 / getS(i);
                default:
                    SetError(Err.Formula);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Scabrezza media di tutta la sezione
        /// </summary>
        /// <param name="i">zona</param>
        public virtual double getKm(int i)
        {
            double C;
            double h = getHTot();

            switch (this.formula_pl)
            {
                case TipoFormulaPL.GS:
                    return getS(i);
                case TipoFormulaPL.CB:
                    if (sigma(h, i) == 0) SetError(Err.Internal);
                    else
                    {
                        C = 87 / (1 + getS(i) / Math.Sqrt(sigma(h, i) / chi(h, i)));
                        return C / Math.Pow(sigma(h, i) / chi(h, i), 1.0 / 6);
                    }
                    break;
                case TipoFormulaPL.CK:
                    if (sigma(h, i) == 0) SetError(Err.Internal);
                    else
                    {
                        C = 100 / (1 + getS(i) / Math.Sqrt(sigma(h, i) / chi(h, i)));
                        return C / Math.Pow(sigma(h, i) / chi(h, i), 1.0 / 6);
                    }
                    break;
                case TipoFormulaPL.MS:
                    return 1 / getS(i);
                default:
                    SetError(Err.Formula);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Iterazione impicita per il calcolo di sh e sQ (risolve l'equazione data r = f [Q(h), h])
        /// </summary>
        /// <param name="f">Funzione: Quyz, K2yz,etc..</param>
        /// <param name="r">Parametro della funzione</param>
        /// <param name="x1">Estremo inferiore</param>
        /// <param name="x2">Estremo superiore</param>
        /// <param name="eps">Precisione</param>
        double bisezione(fnz f, double r, double p2, double x1, double x2, double eps)
        {
            int k = 0;
            double x;
            double y = 0;
            switch (f)
            {
                case fnz.GetQu:
                    y = getQu(x1, p2) - r;
                    break;
                case fnz.GetQc:
                    y = getQc(x1) - r;
                    break;
                default:
                    SetError(Err.Bisezione);
                    break;
            }
            while ((Math.Abs(x2 - x1) / x1) > (2 * eps))
            {
                if (k > 1000)
                    SetError(Err.Bisezione);

                x = (x1 + x2) / 2;
                switch (f)
                {
                    case fnz.GetQu:
                        y = getQu(x, p2) - r;
                        break;
                    case fnz.GetQc:
                        y = getQc(x) - r;
                        break;
                }
                if (y >= 0)
                    x2 = x;
                else
                    x1 = x;
                k++;
            }
            return (x1 + x2) / 2;
        }

        /// <summary>
        ///  Restituisce l'altezza idrica.
        /// </summary>
        /// <returns></returns>
        public double geth() { return h; }

        /// <summary>
        /// restituisce il numero di zone
        /// </summary>
        /// <returns></returns>
        public virtual int getNZone() { return nZone; }

        public virtual double chi(double h, int i) { return 0; }
        public virtual double sigma(double h, int i) { return 0; }

        /// <summary>
        /// calcola la corda
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public virtual double getCorda(double h) { return 0; }

        /// <summary>
        /// numero di punti del perimetro
        /// </summary>
        /// <returns></returns>
        public virtual int getNumPunti(){return 0;}

        /// <summary>
        /// determina il contorno bagnato
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public virtual double getChi(double h)
        {
            double chi = 0;
            for (int numbers = this.getNZone(), i = 0; i < numbers; i++)
                chi = chi + this.chi(h, i);
            return chi;
        }

        /// <summary>
        /// determina l'area liquida
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public virtual double getSigma(double h)
        {
            double sigma = 0;
            for (int i = 0; i < this.getNZone(); i++)
                sigma = sigma + this.sigma(h, i);
            return sigma;
        }

        /// <summary>
        /// determina il raggio idranlico a partire da altezza del pelo
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public virtual double getRi(double h)
        {
            double chi = this.getChi(h);
            if (chi != 0) 
                return this.getSigma(h) / chi;
            this.SetError(Err.DivideByZero);
            return 0;
        }

        /// <summary>
        /// altezza in moto unifoprme in funzione della portata, della pendenza di fondo.
        /// </summary>
        /// <param name="Q"></param>
        /// <param name="Ipend"></param>
        /// <returns></returns>
        public virtual double gethu(double Q, double Ipend) { return bisezione(fnz.GetQu, Q, Ipend, sezIdr.TOLLERANZA, this.getHTot(), sezIdr.TOLLERANZA); }

        /// <summary>
        /// calcola la portata in moto uniforme
        /// </summary>
        /// <param name="h"></param>
        /// <param name="IPend"></param>
        /// <returns></returns>
        public virtual double getQu(double h, double IPend)
        {
            double chi,R,V;
            double sigma;
            double lambda_min;
            double K;
            double Km = 0;
            double Km2 = 0;
            double Kms = 0;
            if (code == 2 && this.formula_pl == TipoFormulaPL.CW)
            {
                //sezioni omogenee
                chi = getRi(h);
                lambda_min = 0.25 * Math.Pow(Math.Log10(7.42 * chi / this.S[0]),-2);
                V = getSigma(h) * Math.Sqrt(4 * IPend * 9.81 * chi / lambda_min);
                return V;
            }
            else
            {
                for (int i = 1; i <= getNZone(); i++)
                {
                    chi = this.chi(h, i - 1);
                    sigma = this.sigma(h, i - 1);
                    if (chi != 0)
                    {
                        Kms += sigma;
                        Km += chi;
                        K = getKs(h, i - 1);
                        if (K == 0) SetError(Err.Internal); else Km2 += chi / Math.Pow (K,3.0/2);
                    }
                }
                R = Kms / Km;
                Km2 = Math.Pow((Km / Km2), 2.0 / 3) ;

                if (code == 9) S[0] = Km2;
                V = Kms * Km2 * Math.Pow(R, 2.0 / 3) * Math.Sqrt(IPend);
                return V;
            }
        }

        /// <summary>
        /// restituisce la velocità in função dell'altezza e della pendenza di fondo
        /// </summary>
        /// <param name="h"></param>
        /// <param name="IPend"></param>
        /// <returns></returns>
        public virtual double getVu(double h, double IPend)
        {
            double area = this.getSigma(h);
            if (area != 0)
                return this.getQu(h, IPend) / area;
            this.SetError(Err.DivideByZero);
            return 0;
        }

        /// <summary>
        /// determina il numero di Froubde in funzione dell'altezza e della pendenza
        /// </summary>
        /// <param name="h"></param>
        /// <param name="IPend"></param>
        /// <returns></returns>
        public virtual double getFr(double h, double IPend)
        {
            double v = this.getVu(h, IPend);
            double Vc = this.getVc(h);
            if (Vc != 0)
                return v / Vc;
            SetError(Err.DivideByZero);
            return 0;
        }
        
        /// <summary>
        /// calcolo del carico totale a partire dall'altezza idrica
        /// </summary>
        /// <param name="h"></param>
        /// <param name="Q"></param>
        /// <returns></returns>
        public virtual double getH(double h, double Q) {return h + Q * Q / (19.62 * Math.Pow(this.getSigma(h), 2.0));}

        /// <summary>
        /// cadente it
        /// </summary>
        /// <param name="h"></param>
        /// <param name="Q"></param>
        /// <returns></returns>
        public virtual double getJ(double h, double Q)
        {
            double l;
            double J;
            double Km = 0;
            double Kms = 0;
            double sigma;
            double sigmaTot = 0;
            double K;
            double km;
            for (int i = 0; i < this.getNZone(); i++)
            {
                l = this.chi(h, i);
                sigma = this.sigma(h, i);
                if (l != 0)
                {
                    Kms = Kms + l;
                    sigmaTot = sigmaTot + sigma;
                    K = this.getKs(h, i);
                    if (K == 0)
                        this.SetError(Err.Internal);
                    else
                        Km = Km + l / Math.Pow(K, 1.5);
                }
            }
            J = sigmaTot / Kms;
            km = Math.Pow(Kms / Km,2.0/3);
            if (code == 9)
                S[0] = km;
            Km = Q * Q / (km * km * sigmaTot * sigmaTot * Math.Pow(J, 4.0 / 3));//il 9.81 è erroneamente presente del libro solo per la sezione trapezia
            return Km;
        }

        /// <summary>
        /// cadente piezomterica it
        /// </summary>
        /// <param name="Q"></param>
        /// <returns></returns>
        public virtual double getJ(double Q) { return 0; }

        /// <summary>
        /// determina la profondità del centro di spinga rispetto alla quota del punto più basso della sezione
        /// </summary>
        /// <param name="hu"></param>
        /// <returns></returns>
        public virtual double getZita(double hu)
        {
            double zita = 0;
            double dh = hu / 10;
            double y;
            double sigma = this.getSigma(hu);
            double h = dh;
            while (h <= (hu + 0.0001))
            {
                double dsigma = this.getSigma(h) - this.getSigma(h - dh);
                zita = zita + dsigma * (h - dh / 2);
                h = h + dh;
            }
            y = hu-zita / sigma;
            return y;
        }

        /// <summary>
        /// determina la spinta
        /// </summary>
        /// <param name="Q"></param>
        /// <param name="h"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        public virtual double getSpinta(double Q, double h, double z) 
        {
            double sigma = this.getSigma(h);
            double S = sigma * z + Q * Q / (9.81 * sigma);
            return S;
        }

        /// <summary>
        /// portata critica derivata dall'altezza idrica in moto uniforme
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public virtual double getQc(double h) 
        {
            double B = this.getCorda(h);
            double sigma = this.getSigma(h);
            if (B != 0)
                return Math.Sqrt(9.81 * Math.Pow(sigma, 3.0) / B);
            SetError(Err.DivideByZero);
            return 0; 
        }

        /// <summary>
        /// determina la velocità critica.
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public virtual double getVc(double h) 
        {
            double B = this.getCorda(h);
            double sigma = this.getSigma(h);
            if (B != 0)
                return Math.Sqrt(9.81 * sigma / B);
            SetError(Err.DivideByZero);
            return 0; 
        
        }

        /// <summary>
        /// determina l'altezza critica a partire dalla portata
        /// </summary>
        /// <param name="Q"></param>
        /// <returns></returns>
        public virtual double gethc(double Q) { return bisezione(fnz.GetQc, Q, 0, sezIdr.TOLLERANZA, this.getHTot(), sezIdr.TOLLERANZA); }

        /// <summary>
        /// restituisce la corda massima
        /// </summary>
        /// <returns></returns>
        public virtual double getCordaMax() { return (getCorda(getHTot())); }

        /// <summary>
        /// restituisce la portata massima
        /// </summary>
        /// <param name="IPend"></param>
        /// <returns></returns>
        public virtual double getQuMax(double IPend)
        {
            int k = 0;
            double Qu1 = 1;
            double Qu = 0;
            double HTot = this.getHTot();
            this.h = HTot;
            if (HTot == 0)
                return 0;
            while (Qu <= Qu1)
            {
                if (k > 10000)
                    this.SetError(Err.MaxIteQuMax);
                Qu1 = this.getQu(this.h, IPend);
                if (Qu1 > Qu)
                    Qu = Qu1;
                this.h = this.h - sezIdr.TOLLERANZA * HTot;
                k++;
            }
            return Qu;
        }

        /// <summary>
        /// determina la velocità in moto uniforme per la portata massima
        /// </summary>
        /// <param name="IPend"></param>
        /// <returns></returns>
        public virtual double getVuMax(double IPend) 
        {
            int k = 0;
            double Qu1 = 1;
            double Qu = 0;
            double hu;
            double HTot = this.getHTot();
            this.h = HTot;
            if (HTot == 0)
                return 0;
            while (Qu <= Qu1)
            {
                if (k > 10000)
                    this.SetError(Err.MaxIteQuMax);
                Qu1 = this.getQu(this.h, IPend);
                if (Qu1 > Qu)
                    Qu = Qu1;
                this.h = this.h - sezIdr.TOLLERANZA * HTot;
                k++;
            }
            hu = Qu / this.getSigma(this.h + 2 * sezIdr.TOLLERANZA * HTot);
            return hu;
        }

        /// <summary>
        /// restituisce la variabile s
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public virtual double getS(int i)
        {
            return S[i];
        }

        /// <summary>
        /// determina il tipo di alveo: forte, critico o debole
        /// </summary>
        /// <param name="Q"></param>
        /// <param name="Pendenza"></param>
        /// <returns>string</returns>
        public string getTipoAlveo(double Q, double Pendenza)
        {
            double hu = gethu(Q, Pendenza);
            double hc = gethc(Q);
            if (hu > hc)
                return "ALVEO A DEBOLE PENDENZA";
            else if (hu < hc)
                return "ALVEO A FORTE PENDENZA";
            else
                return "ALVEO A PENDENZA CRITICA";
        }

    }
}
