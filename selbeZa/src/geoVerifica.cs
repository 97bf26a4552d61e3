/*
 * Defines result records for checks: a base record holding a status text, a pass/fail flag and a
 * colour, plus two derived records that add numeric values for hydraulic and static checks.
 * Callers create results through the constructors or the getTrue/getFalse factories, then read or
 * set the public fields directly. No method here computes an outcome.
 */
namespace selbeZa
{
    #region csiVerifica
    //===========================================
    // csiVerifica
    //===========================================
    public class csiVerifica
    {
        public csiVerifica(string status, bool bResult)
        {
            this.status = status;
            this.bResult = bResult;
            // Every result starts with a colour built from three zero arguments, whichever
            // constructor of the derived types runs.
            color = new csiColor(0, 0, 0);
        }
        /// <summary>
        /// Shorthand for the constructor, so a caller only supplies the status text and picks the
        /// outcome by method name.
        /// </summary>
        public static csiVerifica getTrue(string status)
        {
            return new csiVerifica(status, true);
        }
        public static csiVerifica getFalse(string status)
        {
            return new csiVerifica(status, false);
        }
        //---------------------------------------------------------------------------------
        public string status;
        public csiColor color;
        /// <summary>
        /// The false initializer runs before the constructor body, which then assigns the passed
        /// value, so the initializer never decides the result.
        /// </summary>
        public bool bResult = false;
    } // endregion
    #endregion csiVerifica

    #region csiVerificaIdraulica
    //===========================================
    // csiVerificaIdraulica
    //===========================================
    public class csiVerificaIdraulica : csiVerifica
    {
        public csiVerificaIdraulica(double Qp, double Qmax, string status, bool bResult)
            : base(status, bResult)
        {
            this.Qp = Qp;
            this.Qmax = Qmax;
        }
        /// <summary>
        /// Gives an empty status and a failed flag. Neither constructor sets Pe through Grmin, so
        /// they stay 0.0 until the caller assigns them.
        /// </summary>
        public csiVerificaIdraulica()
            : base("", false)
        {
            Qp = 0.0;
            Qmax = 0.0;
        }

        //---------------------------------------------------------------------------------
        public double Qp;
        public double Qmax;
        public double Pe;
        public double Pmax;
        public double Pmin;
        public double V;
        public double Vmax;
        public double Vmin;
        public double Grmax;
        public double Grmin;
    } // endregion
    #endregion csiVerificaIdraulica

    #region csiVerificaStatica
    //===========================================
    // csiVerificaStatica
    //===========================================
    public class csiVerificaStatica : csiVerifica
    {
        public csiVerificaStatica(double Q, double Qlim, string status, bool bResult)
            : base(status, bResult)
        {
            this.Q = Q;
            this.Qlim = Qlim;
        }
        /// <summary>
        /// Empty status, failed flag and both values at 0.0, to be filled in by the caller.
        /// </summary>
        public csiVerificaStatica()
            : base("", false)
        {
            Q = 0.0;
            Qlim = 0.0;
        }

        //---------------------------------------------------------------------------------
        public double Q;
        public double Qlim;

        // azione del comando di verifica statica degli oggetti (csiActionCommand.action), dopo le azioni delle verifiche idrauliche (csiCalcAction)
        public enum enAction
        {
            eaVerificaStatica = 1003
        }
    } // endregion
    #endregion csiVerificaStatica
}
