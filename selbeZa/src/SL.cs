namespace selbeZa
{
    public class SL
    {
        public enum Normativa { NT18, NT08 };

        //Coefficienti parziali di sicurezza SLU da tabella 2.6.I per le Azioni
        public static double gammaG1_fav = 1;
        public static double gammaG1_sfav = 1;
        public static double gammaG2_fav = 1;
        public static double gammaG2_sfav = 1;
        public static double gammaAcc_fav = 1;              //Accidentali
        public static double gammaAcc_sfav = 1;             //Accidentali
        public static double gammaMCls = 1;              //Calcestruzzo

        //Coefficienti parziali di sicurezza SLU da normativa NTC2008 per le Resistenze
        public static double gammaRtau = 1;              //Resistenza allo Scorrimento - da normativa
        public static double gammaRrib = 1;              //Resistenza al Ribaltamento - da normativa
        public static double gammaRlim = 1;              //Resistenza a Carico Limite - da normativa

        public enum dA
        {
            permanente,  //G1
            permanente_non_strutturale, //G2
            accidentale //accidantale
        };

        public enum tA { favorevole, sfavorevole };
        public enum tR { scorrimento, ribaltamento, carico_limite };

        //Impostazione delle Amplificazioni per le Azioni secondo le Normative Vigenti
        public static void setGammaA(double G1_fav, double G1_sfav, double G2_fav, double G2_sfav,
                                     double Acc_fav, double Acc_sfav)
        {
            gammaG1_fav = G1_fav;
            gammaG1_sfav = G1_sfav;
            gammaG2_fav = G2_fav;
            gammaG2_sfav = G2_sfav;
            gammaAcc_fav = Acc_fav;
            gammaAcc_sfav = Acc_sfav;
        }

        //Impostazione delle Amplificazioni per le Resistenze secondo le Normative Vigenti
        public static void setGammaR(double gammaRtau, double gammaRrib, double gammaRlim)
        {
            SL.gammaRtau = gammaRtau;
            SL.gammaRrib = gammaRrib;
            SL.gammaRlim = gammaRlim;
        }

        //Amplifica un'Azione in funzione dell'Amplificazione Tab 2.6.I e della Durata in base alla Tab 4.4.III
        //Strutture in Legno secondo la Normativa NTC 2018
        public static double toEd(double value, tA tipo, dA durata)
        {
            if (tipo == tA.favorevole)
            {
                if (durata == dA.permanente) return value * SL.gammaG1_fav;
                else if (durata == dA.permanente_non_strutturale) return value * SL.gammaG2_fav;
                else if (durata == dA.accidentale) return value * SL.gammaAcc_fav;
            }
            else if (tipo == tA.sfavorevole)
            {
                if (durata == dA.permanente) return value * SL.gammaG1_sfav;
                else if (durata == dA.permanente_non_strutturale) return value * SL.gammaG2_sfav;
                else if (durata == dA.accidentale) return value * SL.gammaAcc_sfav;
            }
            return value;
        }

        //Riduce la Resistenza in funzione dell'Amplificazione Tab 2.6.I, della Durata in base alla Tab 4.4.III e
        //in base alle caratteristiche del tipo di Resistenza da Amplificare
        public static double toRd(double value, SL.tA tipo, SL.dA durata, SL.tR resistenza)
        {
            double val = value;
            if (tipo == tA.favorevole)
            {
                if (durata == dA.permanente) val *= gammaG1_fav;
                else if (durata == dA.permanente_non_strutturale) val *= gammaG2_fav;
                else if (durata == dA.accidentale) val *= gammaAcc_fav;
            }
            else if (tipo == tA.sfavorevole)
            {
                if (durata == dA.permanente) val *= gammaG1_sfav;
                else if (durata == dA.permanente_non_strutturale) val *= gammaG2_sfav;
                else if (durata == dA.accidentale) val *= gammaAcc_sfav;
            }
            if (resistenza == tR.scorrimento) val /= SL.gammaRtau;
            else if (resistenza == tR.ribaltamento) val /= SL.gammaRrib;
            else if (resistenza == tR.carico_limite) val /= SL.gammaRlim;
            return val;
        }

        //Riduce la Resistenza in base alle caratteristiche del tipo di Resistenza da Amplificare
        public static double toRd(double value, SL.tR resistenza)
        {
            double val = value;
            if (resistenza == tR.scorrimento) val /= SL.gammaRtau;
            else if (resistenza == tR.ribaltamento) val /= SL.gammaRrib;
            else if (resistenza == tR.carico_limite) val /= SL.gammaRlim;
            return val;
        }
    }
}
