/*
 * Stores up to three groups of reinforcing bars for a support, each with a count, a diameter in mm
 * and start/end positions. Slots are addressed by a 1-based index, and positions are kept relative
 * to xo and returned shifted by it.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Definzione oggetto Appoggio
    /// </summary>
    public class Appoggio
    {

        /// <summary>
        /// Array capacity; valid indices are 1 to 3, so any other index throws.
        /// </summary>
        public const int maxNumFerri = 3;

        ///< COSTRUTTORE
        public Appoggio(string link,double B) {
            this.link = link;
            this.B = B;
        }

        // Variabili pubbliche (di default a 0)
        public string link;
        public double B;
        public double xo = 0.0;     ///< posizione x=o->x (mm) dell'armatura nella trave
        public int[] fe_d = new int[maxNumFerri];
        public int[] fe_qta = new int[maxNumFerri];
        public double[] fe_xini = new double[maxNumFerri];
        public double[] fe_xfin = new double[maxNumFerri];
        public string[] fe_link = new string[maxNumFerri];

        public double[] fasciaSx = new double[2];
        public double[] fasciaDx = new double[2];

        public double getAf(int index) {
            // Diameter is converted from mm to m, giving area in m²; e.g. 2 bars of 20 mm give
            // 2·π·0.02²/4 ≈ 6.28e-4.
            return fe_qta[index - 1] * System.Math.PI* System.Math.Pow(fe_d[index - 1] / 1000.0, 2) / 4.0  ;
        }

        public void setferro(int index, int qta, int d, double xini, double xend){
            fe_qta[index - 1] = qta;
            fe_d[index - 1] = d;
            fe_xini[index - 1] = xini;
            fe_xfin[index - 1] = xend;
        }
        
        public double getFeXini(int k){
            return xo + fe_xini[k - 1];
        }
        public double getFeXfin(int k){
            return xo + fe_xfin[k - 1];
        }
        
        /// <summary>
        /// Unset slots stay at zero, so a slot counts only when both count and diameter are
        /// positive.
        /// </summary>
        public bool isFe(int k){
            return (fe_qta[k - 1] > 0 && fe_d[k - 1] > 0);
        }
    }
  
}
