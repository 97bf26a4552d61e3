using System;

namespace selviRen
{
    public class ImpDep
    {

        /// <summary>
        /// Dati caratteristici della struttura fognante
        /// </summary>       
        public class Dati
        {
            /// <summary>
            /// Tipo di impianto idraulico fognante [mista|separata]
            /// </summary>
            public string tipo = "mista";

            /// <summary>
            /// Coefficiente di afflusso
            /// </summary>
            public double Ca = 0.8;

            /// <summary>
            /// Numero di abitanti equivalenti [ab]
            /// </summary>
            public int abEq = 1000;

            /// <summary>
            /// Coefficiente quantitativo di diluizione delle acque nere
            /// </summary>
            public double K = 2;

            /// <summary>
            /// Consumo idrico [l/ab*g]
            /// </summary>
            public double Cidr = 200;

            /// <summary>
            /// Carico specifico organico [g O2/ab]
            /// </summary>
            public double Co = 60;

            /// <summary>
            /// Carico specifico di azoto [g/ab]
            /// </summary>
            public double Ctkn = 2.2;

            /// <summary>
            /// Carico specifico del fosforo totale [g/ab]
            /// </summary>
            public double Cph = 2;

            /// <summary>
            /// Carico specifico di solidi sospesi totali [g/ab]
            /// </summary>
            public double Csst = 90;

            /// <summary>
            /// Coeffieciente di diluizione
            /// </summary>
            public double Cd = 6;
        }
        public static string[] _ListofTipoFognatura = new string[]
        {
            "mista","separata"
        };
        public static string[] _ListofTipoImpianto = new string[]
        {
            "fanghi attivi classico",
            "fanghi attivi semplificato",
            "fanghi attivi ad azione prolungata",
            "fanghi attivi a contatto e stabilizzazione",
            "fanghi attivi nitro-denitro",
            "filtri percolatori"
        };

        /// <summary>
        /// Carichi sull'impianto
        /// </summary>
        public class Carichi
        {
            /// <summary>
            /// carico medio [l/h]
            /// </summary>
            public double Qn;

            /// <summary>
            /// BOD5 [kgO2/d]
            /// </summary>
            public double Qbod5;

            /// <summary>
            /// Azoto Kjeldahl TKN [kgN/d]
            /// </summary>
            public double Qtkn;

            /// <summary>
            /// Fosforo Totale [kgP/d]
            /// </summary>
            public double Qph;

            /// <summary>
            /// Solidi Sospesi Totali [kgZn/d]
            /// </summary>
            public double Qsst;

            /// <summary>
            /// BOD5 [mgO2/l]
            /// </summary>
            public double Cbod5;

            /// <summary>
            /// COD [mgO2/l]
            /// </summary>
            public double Ccod;

            /// <summary>
            /// Azoto Kjeldahl totale [mgN/l]
            /// </summary>
            public double Ctkn;

            /// <summary>
            /// Fosforo Totale [mgP/l]
            /// </summary>
            public double Cph;

            /// <summary>
            /// Solidi Sospesi Totali [mg/l]
            /// </summary>
            public double Csst;

            /// <summary>
            /// Portata totale [l/h]
            /// </summary>
            public double Qtot;

            /// <summary>
            /// portata di pioggia  [l/h]
            /// </summary>
            public double Qp;

            /// <summary>
            /// Portata max ai filtri  [l/h]
            /// </summary>
            public double Qmax_filtri;

            /// <summary>
            /// Portata max alla vasca pioggia  [l/h]
            /// </summary>
            public double Qmax_vasca_pioggia;

            /// <summary>
            /// Portata max sfiorata da sedimentazione  [l/h]
            /// </summary>
            public double Qmax_sfiorata_sedimentazione;

            /// <summary>
            /// Portata max a sedimentazioine primaria   [l/h]
            /// </summary>
            public double Qmax_sedimentazione_primaria;

            public void calc(Dati dati)
            {
                Qbod5 = dati.Co * dati.abEq / 1000;
                Qn = (dati.Ca * dati.Cidr * dati.abEq / 1000) / 24;
                Qtkn = dati.Ctkn * dati.abEq / 1000;
                Qph = dati.Cph * dati.abEq / 1000;
                Qsst = dati.Csst * dati.abEq / 1000;

                Cbod5 = dati.Co * dati.abEq * 1000 / (dati.Ca * dati.Cidr * dati.abEq);
                Ccod = 2.5 * Cbod5;
                Ctkn = dati.Ctkn * dati.abEq * 1000 / (dati.Ca * dati.Cidr * dati.abEq);
                Cph = dati.Cph * dati.abEq * 1000 / (dati.Ca * dati.Cidr * dati.abEq);
                Csst = dati.Csst * dati.abEq * 1000 / (dati.Ca * dati.Cidr * dati.abEq);

                Qtot = Qn * dati.Cd;
                Qp = Qn * (dati.Cd - 1);

                Qmax_filtri = dati.K * Qn;
                Qmax_vasca_pioggia = 3 * Qn;
                Qmax_sfiorata_sedimentazione = Qn;
                Qmax_sedimentazione_primaria = 3 * Qn;
            }
        }

        /// <summary>
        /// Limiti caratteristici degli scarichi
        /// </summary>
        public class Limiti
        {
            /// <summary>
            /// Concentrazione di BOD5 allo scarico [40 mg/l]
            /// </summary>
            double Cbod5 = 40;

            /// <summary>
            /// Concentrazione di COD allo scarico [ 160 mg/l]
            /// </summary>
            double Ccod = 160;

            /// <summary>
            /// eta SST
            /// </summary>
            double eta_sst = 0.86;

            /// <summary>
            /// eta BOD5
            /// </summary>
            double eta_bod5 = 0.89;

            /// <summary>
            /// eta COD
            /// </summary>
            double eta_cod = 0.83;

            /// <summary>
            /// eta P
            /// </summary>
            double eta_p = 0.20;
        }

        public class VascaPioggia
        {
            double volume;
            public void calc(Dati dati)
            {
                volume = Vspec * dati.abEq;
            }
            /// <summary>
            /// Volume specifico
            /// </summary>
            double Vspec = 70;
        }

        public class TuboAdduzione
        {
            public double Q;
            public double V;

            public void calc()
            {
                Q = 0;
                V = 0;
            }

            /// <summary>
            /// Diametro Tubo [mm]
            /// </summary>
            public double D = 400;

            /// <summary>
            /// Pendenza Tubo [%]
            /// </summary>
            public double pend = 2;
        }

        public class Grigliatura
        {
            double L; // lunghezza griglia
            double Au; // area Utile griglia

            public void calc(Carichi carichi, TuboAdduzione tubo)
            {
                Au = carichi.Qtot / Vg / 3600 * 10000;

                L = (2 * tubo.D / 10);

                verify_griglia_intasata(100, tubo.D);
                verify_griglia_intasata(60, tubo.D);
            }

            public bool verify_griglia_intasata(double p, double D)
            {
                double Sa = b * (100 - p) / 100;
                if (Sa <= 0) return false;
                double Se = ds + (b - Sa);
                double lambda = Sa / (Sa - Se);
                double A2 = Au / lambda;
                double h0 = (A2 / L);
                double ha = 0.222 * Vg * Vg * (1 - lambda * lambda) * 100;
                double hb = (h0 + ha);
                return hb <= (D / 2);
            }

            double b = 60;
            double ds = 10;
            double Vg = 0.55;
        }

        public class Dissabbiatore
        {
            public void calc(Carichi carichi, TuboAdduzione tubo, double L, double B, double H)
            {
                double ws = carichi.Qtot / Cis;
                double V = L * B * H;
                double tc = V / carichi.Qtot;
                double vc = carichi.Qtot / (L * B);

                double Va = Qaria_spec * V * 1.15;
                double r = 1; //rendimento 1
                double kfr = 28.21 / r * Math.Log(1 + ydiff / 10);
                double P = kfr * Va;
                double sP = P / V;


            }

            string tipo = "a canale";
            double Cis = 20;
            double Qaria_spec = 1.5;
            double ydiff = 2.5;

        }

        public class Sollevamento
        {
            public void calc(Carichi carichi, double H, int n, int z, double BS, double LS)
            {
                h = H * h_perc / 100;

                double Hs = H + h; //max prevalenza

                // area necessaria vasca pompaggio 
                // BS is the width of the wet well
                // LS is the length of the wet well
                // n number of pumps
                // z cicli

                double sv = carichi.Qmax_filtri;
                double h_pompa = 0.5;
                double a = BS * LS;
                double Q1 = sv / (4 * z);

                double hpv = Q1 / a;
            }

            /// <summary>
            /// percentuale spessore diaframma
            /// </summary>
            public double h_perc = 25;
            public double h;
        }

        public class SedimentazionePrimaria
        {
            public bool[] verifica(Carichi carichi, double L, double B, double H)
            {
                bool[] verifica = new bool[7];

                // La superficie verrà verificata in scala di laboratorio
                // Se i crit di progettazione sono rispettati il processo può essere ritenuto accettabile

                // area necessaria
                double asr = carichi.Qn / (nVasche * Cis_max);

                // Verifica VTR
                double Vtr = carichi.Qn * tmin / (60 * nVasche);  // volume necessario
                double A = L * B; // area
                double V = A * H; // volume

                // Vh = Carico idraulico orizzontale
                double Vh = nVasche * V / carichi.Qn;

                // criteri di progettazione Metcalf e Eddy
                // 1 - A > Asr
                verifica[0] = A >= asr;

                // 2 - V > Vtr
                verifica[1] = V >= Vtr;

                double Cis = carichi.Qn / (A * nVasche);
                verifica[2] = Cis <= Cis_max;

                // Carico d hmax
                double hmax = carichi.Qmax_sedimentazione_primaria / (nVasche * A);
                verifica[3] = hmax < 3;

                // Carico idraulico orizzontale
                verifica[4] = Vh < 2.5;

                // fanghi attivi
                double rh = B * H;
                double RM = carichi.Qn / (nVasche * rh * 3600);
                verifica[5] = RM < 5000;

                // vel orizzontale max
                int k = 2; // flussi
                double OrgVel = B * k; // organi bocchetoni

                // profondità utile
                double Vel = carichi.Qn / nVasche;

                // Vel = velocità orizzontale
                double cal_vel = Vel / OrgVel;  // < 200 m/h
                verifica[6] = cal_vel < 200;

                //Fanghi sedimentabili in entrata
                double SF = 0.60 * carichi.Csst;

                //Fanghi sedimentabili rimossi
                double SFr = SF / 5 * 100 / 1000;

                //Fanghi sedimentabili non rimossi
                double nSFr = 8;
                double SFIR = carichi.Csst / nSFr;

                // portata media di smaltimento
                double med = carichi.Qn * 0.5;

                //portata giornaliera max
                double gmax = carichi.Qn;

                // portata al colmo
                double ogmax = carichi.Qn * 2;

                // concentrazione fanghi
                double cf = 5;

                // rapporto densità fanghi
                double dec = 0.40;

                // capacità fango
                double cflg = med * cf / (dec * 366);

                // capacità giornaliera max fanghi
                double cflgmax = gmax * cf / (dec * 366);

                // capacità al colmo fanghi
                double cflcmax = ogmax * cf / (dec * 366);

                // capacità spessore fanghi al fondo
                double hcflcmax = cflcmax * 1.5;


                return verifica;
            }

            /// <summary>
            /// velocità sedimentazione
            /// </summary>
            double Cis_max = 3.3;

            /// <summary>
            /// tempo vuotamento [60 min]
            /// </summary>
            double tmin = 60;

            int nVasche = 2;

        }

        public class SedimentazioneSecondaria
        {

        }
        public class Clorazione
        {

        }

        public class AreazioneBiologica
        {
            /// <summary>
            /// fc
            /// </summary>
            public double Fc = 0.4;

            /// <summary>
            /// Ca carico fanghi attivi
            /// centrale 4 kgBOD5/ (m3 * d)
            /// periferica kgBOD5/(m3 * d) 0.4 * 10,0
            /// </summary>
            public double Ca = 4;

            public void calc(Carichi carichi, double L, double B,double H)
            {
                //BOD5 allo scarico del sedimentatore primario
                // assumendo rendimento di abbattimento del 70 %
                double Dbs = 0.7 * carichi.Cbod5;

                // portata BOD5 allo scarico della sedimentazione secondaria
                double Qb = (Dbs * Math.Pow(10, -3) / (Fc * Ca)) * 24;

                // portata media = Qn
                double Qm = carichi.Qn * Qb;
                int nc = 2;// 2 canali indipendenti

                // portate in ingresso al canale
                double Qc = Qm / nc;


                // volumi reattori
                double b = L * B;
                double Vr = b * H;

                //tempo di sedimentazione
                double ts = Fc * Ca;


            }
        }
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


    }
}
