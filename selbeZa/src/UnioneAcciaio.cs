namespace selbeZa {
    public class UnioneAcciaio {
        //azioni di sollecitazione
        public double N = 0;
        public double T = 0;
        public double M = 0;

        //resistenze
        public double[] FvRd = new double[4]; //bull,piastra,cord to,cord tp|
        //azioni agenti
        public double[] FvEd = new double[4];//bull,piastra,cord to,cord tp|

        public string[] Ver = new string[4]; //esito verifiche
    }
}
