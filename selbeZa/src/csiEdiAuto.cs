/*
 * Holds the inputs for generating a building, with these preset values: three floors, tipo and
 * pillar-grid type 0, dx of 4.0, 3.5, 5.0 and 3.0 (sum 15.5), dy of 5.0, 3.0 and 4.5 (sum 12.5),
 * 0.3 for defB and defH, and no foundation.
 */
namespace selbeZa
{
    //classe utilizzata per la generazione automatica degli edifici

    public class csiEdiAuto
    {
        public int nPiani;
        public int tipo;
        public int TipoMagliaPilastri;
        public double[] dx;
        public double[] dy;
        public double defB, defH;
        public bool bFondazione;

        public csiEdiAuto()
        {
            nPiani = 3;
            tipo = 0;
            TipoMagliaPilastri = 0;
            dx = new double[4];
            dy = new double[3];
            dx[0] = 4.0;
            dx[1] = 3.5;
            dx[2] = 5.0;
            dx[3] = 3.0;
            dy[0] = 5.0;
            dy[1] = 3.0;
            dy[2] = 4.5;
            defB = 0.3;
            defH = 0.3;
            bFondazione = false;
        }
    }
}
