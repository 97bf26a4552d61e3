using System.Collections;

namespace selbeZa
{
    /// <summary>
    /// Colonna stratigrafica di un sondaggio: strati di terreno dall'alto verso il basso e falda.
    /// Ogni strato aggiunto riceve il peso specifico efficace (sotto falda gamma - gamma_w) e le tensioni
    /// verticali efficaci litostatiche al tetto (sv_i) e alla base (sv_f), cumulate dagli strati sovrastanti.
    /// Quote degli strati come nei sondaggi: hf profondità del tetto dal piano campagna [m], s spessore [m];
    /// Zw profondità della falda [m], pesi specifici [kN/mc], tensioni [kN/mq].
    /// </summary>
    public class ColonnaStratigrafica
    {
        private const double gamma_w = 10.0;

        public bool Falda = false;
        public double Zw = 0;
        public ArrayList strati = new ArrayList();

        public void addStrato(StratoTerreno strato)
        {
            strato.gamma_eff = (Falda && strato.hf >= Zw) ? strato.gamma - gamma_w : strato.gamma;
            strato.sv_i = getSigmaV(strato.hf);
            strati.Add(strato);
            strato.sv_f = getSigmaV(strato.hf + strato.s);
        }

        /// <summary>
        /// tensione verticale efficace litostatica alla profondità z (dagli strati già inseriti)
        /// </summary>
        public double getSigmaV(double z)
        {
            double sv = 0;
            foreach (StratoTerreno st in strati)
            {
                double z1 = st.hf;
                double z2 = st.hf + st.s;
                if (z <= z1) break;
                if (z < z2) z2 = z;
                sv += st.gamma * (z2 - z1);
                if (Falda && z2 > Zw)
                    sv -= gamma_w * (z2 - System.Math.Max(z1, Zw));
            }
            return sv;
        }
    }
}
