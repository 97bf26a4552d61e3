using System;

namespace selbeZa
{
    /// <summary>
    /// Lunghezza minima di ancoraggio di un tirante (NTC 2018 §6.6):
    /// L1 aderenza malta-terreno: Rak = min(sk_med/csi3, sk_min/csi4) sul perimetro del bulbo pi*Ds, sd = Rak/gamma_R, L1 = Nt/(pi Ds sd);
    /// L2 aderenza malta-corrugato: L2 = Nt/(pi Dcorr taucls);
    /// L3 aderenza malta-acciaio: perimetro dei trefoli pi*d_tref*n_tref corretto con gamma_tipotir e delta_tipotir, L3 = Nt/(gamma delta pi Sd taucls);
    /// la lunghezza minima è la maggiore delle tre.
    /// Unità: Nt [kN], diametri [mm], tensioni [MPa], lunghezze [m].
    /// </summary>
    public static class Tiranti
    {
        public static double Nt;            // azione di progetto [kN]
        public static double Ds;            // diametro di calcolo del bulbo [mm]
        public static double sk_med;        // tensione unitaria media di aderenza malta-terreno [MPa]
        public static double sk_min;        // tensione unitaria minima di aderenza malta-terreno [MPa]
        public static double csi3;          // fattore di correlazione sui valori medi
        public static double csi4;          // fattore di correlazione sui valori minimi
        public static double gamma_R;       // coefficiente parziale del tirante (permanente/temporaneo)
        public static double Dcorr;         // diametro del corrugato [mm]
        public static double taucls;        // resistenza tangenziale della malta [MPa]
        public static double d_tref;        // diametro del trefolo [mm]
        public static int n_tref;           // numero dei trefoli
        public static double gamma_tipotir; // coefficiente correttivo per il tipo di trefolo
        public static double delta_tipotir; // coefficiente correttivo per il numero di trefoli
        public static double sd;            // tensione unitaria di progetto malta-terreno [MPa]

        private static double lunghezza(double perimetro, double tau, string verifica)
        {
            if (perimetro <= 0 || tau <= 0)
                throw new ArgumentException("Dati insufficienti per la verifica di aderenza " + verifica);
            return Nt * 1000.0 / (perimetro * tau) / 1000.0;
        }

        public static double calc_L1()
        {
            if (csi3 <= 0 || csi4 <= 0 || gamma_R <= 0)
                throw new ArgumentException("Coefficienti csi3, csi4 e gamma_R non assegnati");
            sd = Math.Min(sk_med / csi3, sk_min / csi4) / gamma_R;
            return lunghezza(Math.PI * Ds, sd, "malta-terreno");
        }

        public static double calc_L2()
        {
            return lunghezza(Math.PI * Dcorr, taucls, "malta-corrugato");
        }

        public static double calc_L3()
        {
            return lunghezza(gamma_tipotir * delta_tipotir * Math.PI * d_tref * n_tref, taucls, "malta-acciaio");
        }

        public static double calc_Lmax()
        {
            return Math.Max(calc_L1(), Math.Max(calc_L2(), calc_L3()));
        }
    }
}
