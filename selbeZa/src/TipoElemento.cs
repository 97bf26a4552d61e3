using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Classe interna descrittiva per moduli csCad
    /// </summary>
    public class TipoElemento
    {
        /// <summary>
        /// Codience nome del solido
        /// </summary>
        public string solidi;
        /// <summary>
        /// Dizionario delle forme 2
        /// </summary>
        public Dictionary<string, string> forme2D;
        /// <summary>
        /// Dizionario delle forme 3D
        /// </summary>
        public Dictionary<string, string> forme3D;
        /// <summary>
        /// Crea un nuovo tipo elemento
        /// </summary>
        /// <param name="solidi">Nome solido</param>
        public TipoElemento(string solidi)
        {
            this.solidi = solidi;
            forme2D = new Dictionary<string, string>();
            forme3D = new Dictionary<string, string>();
        }
        /// <summary>
        /// Genera per l'elemento un nuovo tipo forma 2D
        /// </summary>
        /// <param name="forma2D">Nome forma</param>
        /// <param name="parametri">Parametri</param>
        public void addForma2D(string forma2D, string parametri)
        {
            this.forme2D.Add(forma2D, parametri);
        }
        /// <summary>
        /// Genera per l'elemento un nuovo tipo forma 3D
        /// </summary>
        /// <param name="forma3D">Nome forma</param>
        /// <param name="parametri">Parametri</param>
        public void addForma3D(string forma3D, string parametri)
        {
            this.forme3D.Add(forma3D, parametri);
        }
    }
}
