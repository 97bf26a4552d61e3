namespace selbeZa
{
	public class StratoTerreno
    {
        public string nome;
        public string descrizione;
        public double hf;//spessore stratigrafico
        public double s;//profonfità inizio strato
        public double gamma, gamma_eff;//peso specifico e peso specifico efficace
        public int Nspt;//colpi/30 cm
        public double fi;//angolo di attrito (in rad)
        public double delta;//angolo di attrito tra opera e terreno (in rad)
        public double k;//coeff di spinte attive e passive
        public double c;//coesione efficace (kN/m2)
        public double ca;//adesione terreno-palo (kN/m2)
        public double sv_i, sv_f;//tensione litostratigrafica a metà strato
        public double Et = 2.8;//costante 2.8 per grafici kulhawy

        public StratoTerreno(string descrizione, double s, double hf, double gamma, double fi, double delta, int Nspt, double k)
        {
            this.descrizione = descrizione;
            this.s = s;
            this.hf = hf;
            this.gamma = gamma;
            this.fi = fi;
            this.delta = delta;
            this.Nspt = Nspt;
            this.k = k;
        }
        public StratoTerreno(string descrizione, double s, double hf, double gamma, double c, double ca, double k)
        {
            this.descrizione = descrizione;
            this.s = s;
            this.hf = hf;
            this.gamma = gamma;
            this.c = c;
            this.ca = ca;
            this.k = k;
        }
        public StratoTerreno(string descrizione, double s, double hf, double gamma, double fi, double delta, double c, double ca, double k)
        {
            this.descrizione = descrizione;
            this.s = s;
            this.hf = hf;
            this.gamma = gamma;
            this.fi = fi;
            this.delta = delta;
            this.c = c;
            this.ca = ca;
            this.k = k;
        }
    }
}
