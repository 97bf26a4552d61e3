using System;

namespace selbeZa {
    /// <summary>
    /// Classe verifica struttura
    /// </summary>
    public class verStruct {
        /// <summary>
        /// Sezione in cui vengono applicate le sollecitazioni
        /// </summary>
        public sezStruct sez;
        /// <summary>
        /// Tipo di verifica
        /// </summary>        
        public tv verifica;
        public enum tv { SLU, SLE }
        /// <summary>
        /// Forza normale
        /// </summary>
        public double SN = 0;
        /// <summary>
        /// Momento deviatore
        /// </summary>
        public double Mx = 0;
        /// <summary>
        /// Momento flettente
        /// </summary>
        public double My = 0;
        /// <summary>
        /// Taglio
        /// </summary>
        public double T = 0;
        /// <summary>
        /// Taglio limite
        /// </summary>
        public double Tlim = 0;
        /// <summary>
        /// Costruttore della verifica struttura
        /// </summary>
        /// <param name="sez">Sezione oggetto della verifica</param>
        public verStruct(sezStruct sez) {
            this.sez = sez;
        }

        /// <summary>
        /// Costruttore della verifica struttura
        /// </summary>
        /// <param name="ver">Verifica di riferimento</param>
        public verStruct(verStruct ver) {
            if (ver.sez.GetType().Name.Equals("sezRettCA"))
                sez = new sezRettCA((sezRettCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezStructRett"))
                sez = new sezStructRett((sezStructRett)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTCA"))
                sez = new sezTCA((sezTCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTravettoCA"))
                sez = new sezTravettoCA((sezTravettoCA)ver.sez);
            else
                sez = null;
            this.verifica = ver.verifica;
            this.SN = ver.SN;
            this.Mx = ver.Mx;
            this.My = ver.My;
            this.T = ver.T;
            this.Tlim = ver.Tlim;
            if (ver.verifica == tv.SLU && this.sez != null)
                ((sezStructCA)this.sez).SLU(SN, Mx, My);
        }

        /// <summary>
        /// Trova il coefficiente dipendente dalla snellezza
        /// </summary>
        /// <param name="fi">Curve di instabilità</param>
        /// <param name="lamdas">Snellezza da un punto di vista strutturale</param>
        /// <returns>Coefficiente dipendente dalla snellezza</returns>
        public static double getChi(double fi, double lamdas) {
            double Chi = 1 / (fi + Math.Sqrt(fi * fi - lamdas * lamdas));
            return Chi;
        }

        /// <summary>
        /// Trova la parte di snellezza dipendente dagli effetti plastici
        /// </summary>
        /// <param name="alfa">Parametro dipendente dal tipo di sezione</param>
        /// <param name="lamdas">Snellezza da un punto di vista strutturale</param>
        /// <returns>Snellezza nella verifica strutturale</returns>
        public static double getFi(double alfa, double lamdas) {
            double fi = 0.5 * (1 + alfa * (lamdas - 0.2) + lamdas * lamdas);
            return fi;
        }

        /// <summary>
        /// Trova la snellezza del punto in esame
        /// </summary>
        /// <param name="Lo">Lunghezza equivalente</param>
        /// <param name="iy">Raggio d'inerzia associato</param>
        /// <returns>Snellezza del punto in esame</returns>
        public static double getLamda(double Lo, double iy) {
            return Lo * 1000 / iy;
        }
        /// <summary>
        /// Restituisce la snellezza rispetto al punto esaminato
        /// </summary>
        /// <param name="Lo">Lunghezza equivalente</param>
        /// <param name="E">Modulo elastico</param>
        /// <param name="fy">Resistenza dell'acciaio</param>
        /// <param name="I">Momento d'inerzia secondo la freccia maggiore</param>
        /// <param name="A">Area della sezione</param>
        /// <returns>Snellezza nel punto considerato</returns>
        public static double getLamdas(double Lo, double E, double fy, double I, double A) {
            double Ncr = Math.PI * Math.PI * E * I / (Lo * 1000 * Lo * 1000);
            double lamdas = Math.Sqrt(A * fy / Ncr);
            return lamdas;
        }

        /// <summary>
        /// Restituisce l'oggetto verifica a flessione, crea la sezione
        /// </summary>
        /// <param name="sez">Sezione da verificare</param>
        /// <param name="u">Unità di misura</param>
        /// <param name="My">Momento flettente</param>
        /// <returns>Oggetto verifica a flessione</returns>
        public static verStruct createVerSLU_My(sezStruct sez,uSdM u, double My) {
            verStruct verifprog;
            verifprog = new verStruct(sez);
            verifprog.My = My;
            return verifprog;
        }
        /// <summary>
        /// Restituisce l'oggetto verifica a taglio, crea la sezione
        /// </summary>
        /// <param name="sez">Sezione da verificare</param>
        /// <param name="u">Unità di misura</param>
        /// <param name="T">Forza di taglio massimo</param>
        /// <returns>Oggetto verifica a taglio</returns>
        public static verStruct createVerSLU_T(sezStruct sez, uSdM u, double T) {
            verStruct verifprog;
            verifprog = new verStruct(sez);
            verifprog.T = T;
            return verifprog;
        }
        /// <summary>
        /// Restituisce la freccia sulla sezione a seguito del carico agente
        /// </summary>
        /// <param name="sez">Sezione oggetto di verifica</param>
        /// <param name="q">Intensità di carico distribuito</param>
        /// <param name="L">Luce di influenza</param>
        /// <param name="E">Modulo elastico</param>
        /// <returns>Freccia sulla sezione</returns>
        public static double getU(sezStruct sez, double q, double L, double E) {
            return 5 * q * Math.Pow(L, 4) / (384 * E * sez.getIy());

        }
    }
}
