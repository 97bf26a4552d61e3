namespace selbeZa {
    /// <summary>
    /// Classe sezione a Travetto in c.a.
    /// </summary>
    public class sezTravettoCA : sezTCA {
        /// <summary>
        /// Costruttore sezione a travetto in c.a
        /// </summary>
        /// <param name="Nome">Descrizione della sezione</param>
        /// <param name="Larg">Larghezza del travetto</param>
        /// <param name="Alt">Altezza del travetto</param>
        /// <param name="s_ala">Altezza della parte superiore</param>
        /// <param name="s_nerv">Larghezza della nervatura del travetto</param>
        public sezTravettoCA(string Nome, double Larg, double Alt, double s_ala, double s_nerv) : base(Nome, Larg, Alt, s_ala, s_nerv) {
                
        }
        /// <summary>
        /// Costruttore sezione a travetto in c.a
        /// </summary>
        /// <param name="sez">Sezione di riferimento</param>
        public sezTravettoCA(sezTravettoCA sez) : base(sez) {

        }
    }
}
