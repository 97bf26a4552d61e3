using System;

namespace selbeZa
{
    public class ImpDep
    {
        public static void init()
        { 
        }

        public static void calc_grigliatura()
        { 
        }

        public static void calc_dissabbiatura()
        {
        }
        public static void calc_sollevamento()
        {
        }

        public static string[] _ListofTipoFognatura = { "mista", "separata" };
        public static string[] _ListofTipoImpianto = { "fanghi attivi classico", "fanghi attivi semplificato", "fanghi attivi ad aerazione prolungata", "fanghi attivi a contatto e stabilizzazione", "filtri percolatori", "fanghi attivi nitro-denitro", "fanghi attivi denitro-nitro", "fanghi attivi denitro-nitro ad aerazione prolungata" };

        public class Dati
        {
            public string tipo = "mista";     // separata
            public double Ca = 0.80;         // [%]
            public int abEq = 1000;          // [-]
            public double K = 2.0;           // [mg/l o d-1]
            public double Cidr = 200;        // l/(abEq.day)
            public double Co = 60;           // [mg/l]
            public double Ctkn = 2.2;        // [g/(abEq.day)]
            public double Cph = 2.0;         // [g/(abEq.day)]
            public double Csst = 90;         // [g/(abEq.day)]
            public double Cd = 6.0;          // [-]
        }

        public class Carichi
        {
            public double Qn;                                   // [m3/h]
            public double Qbod5;                                // [kg/d]
            public double Qtkn;                                 // [kg/d]
            public double Qph;                                  // [kg/d]
            public double Qsst;                                 // [kg/d]
            public double Cbod5;                                // [mg/l]
            public double Ccod;                                 // [mg/l]
            public double Ctkn;                                 // [mg/l]
            public double Cph;                                  // [mg/l]
            public double Csst;                                 // [mg/l]
            public double Qtot;
            public double Qp;
            public double Qmax_filtri;
            public double Qmax_vasca_pioggia;
            public double Qmax_sfiorata_sedimentazione;
            public double Qmax_sedimentazione_primaria;

            public void calc(Dati dati)
            {
                Qbod5 = dati.Co * dati.abEq / 1000.0;               // [kg/d]
                Qn = dati.Ca * (dati.Cidr * dati.abEq) / 1000 / 24; // [m3/h]

                Qtkn = dati.Ctkn * dati.abEq / 1000.0;      // [kg/d]
                Qph = dati.Cph * dati.abEq / 1000.0;        // [kg/d]
                Qsst = dati.Csst * dati.abEq / 1000.0;      // [kg/d]

                Cbod5 = dati.Co * dati.abEq * 1000 / (dati.Ca * dati.Cidr * dati.abEq);    // [mg/l]
                Ccod = 2.5 * Cbod5;                         // [mg/l]
                Ctkn = dati.Ctkn * dati.abEq * 1000 / (dati.Ca * dati.Cidr * dati.abEq);   // [mg/l]
                Cph = dati.Cph * dati.abEq * 1000 / (dati.Ca * dati.Cidr * dati.abEq);     // [mg/l]
                Csst = dati.Csst * dati.abEq * 1000 / (dati.Ca * dati.Cidr * dati.abEq);   // [mg/l]

                Qtot = Qn * dati.Cd;            // [m3/h] totale acque reflue + acque bianche in tempo di pioggia
                Qp = Qn * (dati.Cd - 1);

                Qmax_filtri = dati.K * Qn;      // [m3/h] max portata alimentata ai filtri percolatori
                Qmax_vasca_pioggia = 3.0 * Qn;            // [m3/h] max portata
                Qmax_sfiorata_sedimentazione = Qn;     // [m3/h] max portata sfiorata
                Qmax_sedimentazione_primaria = 3.0 * Qn;  // [m3/h]

            }
        }

        public class Limiti
        {
            private double Cbod5 = 40.0;        // [mg/l]
            private double Ccod = 160.0;        // [mg/l]
            private double eta_sst = 0.86;      // [-] rendimento di rimozione SST della sedimentazione secondaria
            private double eta_bod5 = 0.89;     // [-] rendimento di rimozione BOD5 della sedimentazione secondaria
            private double eta_cod = 0.83;      // [-] rendimento di rimozione COD della sedimentazione secondaria
            private double eta_p = 0.20;        // [-] rendimento di rimozione fosforo totale della sedimentazione secondaria (da variare in base al trattamento successivo)
        }

        public class VascaPioggia
        {
            private double Vspec = 70;           // [l/abeq]
            private double volume;
            public void calc(Dati dati)
            {
                volume = Vspec * dati.abEq; 
            }
        }

        public class TuboAdduzione
        {
            public double D = 400;         // [mm]
            public double pend = 2.0;       // [d/1000]
            public double Q;
            public double V;
            public void calc()
            {
                Q = 0;  // [m3/h]
                V = 0;  // [m/s]
            }
        }

        public class Grigliatura
        {
            private double b = 60;              // [mm] spazio tra le barre
            private double s = 10;             // [mm] spessore delle barre
            private double Vg = 0.55;           // [m/s]
            private double L;
            private double Au;
            public void calc(Carichi carichi, TuboAdduzione tubo)
            {
                Au = carichi.Qtot / Vg / 3600d * 10000d;       // [cm2]
                L = 2 * tubo.D / 10;                // [cm]
                verify_griglia_intasata(100, tubo.D);
                verify_griglia_intasata( 60, tubo.D);
            }

            public bool verify_griglia_intasata(double p, double D) // 100%, 60 % di griglia pulita
            {
                double li = b * p / 100;
                if (li <= 0) return false;
                double B = s + (b - li);
                double m = li / (li - B);
                double u = Au / m;
                double H = u / L;
                double R = 0.222 * Vg * Vg * (1 - m * m) * 100;
                double Tc = H + R;                      // [cm] quota pelo libero
                return Tc <= D / 2;
            }
        }

        public class Dissabbiatore
        {
            private string tipo = "a canale";       // circolare
            private double Cis = 20.0;             // [m3/ (ore x m2)] carico idraulico superficiale
            private double Qaria_spec = 1.5;        // [m3/(m2.h)]

            private double ydiff = 2.5;     // [cm] schiuma si accumula ai limiti del pelo libero

            public void calc(Carichi carichi, TuboAdduzione tubo, double L, double B, double H)
            {
                double As = carichi.Qtot / Cis;
                double V = L * B * H;
                double tmin = V / carichi.Qtot;
                double Vt = carichi.Qtot / (L * B);
                double Q_aria = Qaria_spec * V * 1.15;  // il 15% di maggiorazione per prevenire
                double N = 1.0;
                double P_aeratore = 28.21 * 1.0 / N * Math.Log(1 + ydiff / 10.0);
                double P_aeratore_totale = P_aeratore * Q_aria;
                double P_specifica = P_aeratore_totale / V;
            }
        }

        public class Sollevamento
        {
            public double h_perc = 25;     // [%]
            public double h;            // [m]
            public void calc(Carichi carichi, double H, int n, int z, double BS, double LS)
            {
                h = H * h_perc / 100;
                double Hman = H + h;
                double Q = carichi.Qmax_filtri;
                double Ft = 0.5;        // [m3/min]
                double Su = BS * LS;    // [m2]
                double Qs = Q / (4 * z);
                double Us = Qs / Su;    // [m/s]
            }
        }

        public class SedimentazionePrimaria
        {
            double Cis_max = 3.30;      // [m3/(m2.h)] carico idraulico superficiale
            double tmin = 60;           // [min]
            int nVasche = 2;

            public bool[] verifica(Carichi carichi, double L, double B, double H)
            {
                bool[] ok = new bool[7];
                // verifica 1
                double Ssint1 = (carichi.Qn / (nVasche * Cis_max));       // Ssint : [m2]
                double Vtat1 = carichi.Qn * tmin / (60 * nVasche);        // Vtat : [m3]

                // progetto
                double S_prog = L * B;      // [m2]     
                double V_prog = S_prog * H; // [m3]     V_prog = L * B * H

                ok[0] = S_prog >= Ssint1;
                ok[1] = V_prog >= Vtat1;

                // VERIFICA 2
                double cis = carichi.Qn / (S_prog * nVasche); //  [m3/(m2.h)]
                ok[2] = cis <= Cis_max;

                // VERIFICA 3
                double vt = carichi.Qmax_sedimentazione_primaria / (nVasche * S_prog); // [m/h]
                ok[3] = vt < 3; // < 3 m/h

                // VERIFICA 4
                double tmin_finale = (nVasche * V_prog) / carichi.Qn;
                ok[4] = tmin_finale < 2.5;   // da 1.5 a 2.5 h

                // VERIFICA 5
                // B x H ( m)
                double A = B * H;      // [m2]
                double Csolidi = carichi.Qn / (nVasche * A * 3600);
                ok[5] = Csolidi < 5000;  // [kg/(h.m2)]

                // VERIFICA 6
                int rapporto = 2;       // rapporto fra lunghezza e larghezza
                double B6 = B * rapporto; // larghezza
                double Qa = carichi.Qn / nVasche;
                double Qtkna = Qa / B6;   // [m3/h.m]
                ok[6] = Qtkna < 200;    // < 200 [m3/h.m]

                double Csst_tot = 0.6 * carichi.Csst;   // [kg/d]  [g/(ab.d)]
                double Csst_ass = (Csst_tot / 5) * 100 / 1000;  // [% del peso] assorbito dal fango

                double Qstoic = 8; // Qstoic non dovrebbe eccedere 10 Kgss/h.m3 il valore consigliato e'  3-8
                double Qeff_max = carichi.Csst / Qstoic;    // [m3/h/m2]     Qeff_max = carichi.Qsst / L*B

                double Qvasca1 = carichi.Qn * 0.5;
                double Qvasca2 = carichi.Qn * 1;
                double Qvasca3 = carichi.Qn * 2;

                double ns = 5;
                double fattore_contemporaneita = 0.4;

                // verifica per la vasca1
                double Qeff_vasca1 = Qvasca1 * ns / (fattore_contemporaneita * 366);   // [m3/(d.t)]
                double Qeff_vasca2 = Qvasca2 * ns / (fattore_contemporaneita * 366);   // [m3/(d.t)]
                double Qeff_vasca3 = Qvasca3 * ns / (fattore_contemporaneita * 366);   // [m3/(d.t)]
                // con la condizione di tempo di pioggia  portate in m3/giorno
                double Qeff_tot = Qeff_vasca3 * 1.5;

                return ok;
            }
        }

        public class SedimentazioneSecondaria
        {
            
        }

        public class Clorazione
        {

        }

        public class AreazioneBiologica
        {
            public double Fc = 0.4;      
            public double Ca = 4.0;      // 4% 
            public void calc(Carichi carichi, double L, double B, double H)
            {
                double A = 0.7 * carichi.Cbod5;
                double Bf = A * Math.Pow(10, -3) / (Fc * Ca) * 24;
                double C = carichi.Qn * Bf;      // Q = volume in M3 che passa in 24H
                int nvasche = 2;                
                double Qa = C / nvasche;        // [m3]

                double S_prog = L * B;                                      // [m2]
                double V_prog = S_prog * H;                                 // [m3]
                double K = Fc * Ca;  // fattore di punta [-]
            }
        }



    } // class

}
