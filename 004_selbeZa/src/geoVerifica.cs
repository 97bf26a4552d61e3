namespace selbeZa
{
    #region zenlelixVerifica
    //===========================================
    // zenlelixVerifica
    //===========================================
    public class zenlelixVerifica
    {
        public zenlelixVerifica(string status, bool bResult)
        {
            this.status = status;
            this.bResult = bResult;
            color = new zenlelixColor(0, 0, 0);
        }
        public static zenlelixVerifica getTrue(string status)
        {
            return new zenlelixVerifica(status, true);
        }
        public static zenlelixVerifica getFalse(string status)
        {
            return new zenlelixVerifica(status, false);
        }
        //---------------------------------------------------------------------------------
        public string status;
        public zenlelixColor color;
        public bool bResult = false;
    } // endregion
    #endregion zenlelixVerifica

    #region zenlelixVerificaIdraulica
    //===========================================
    // zenlelixVerificaIdraulica
    //===========================================
    public class zenlelixVerificaIdraulica : zenlelixVerifica
    {
        public zenlelixVerificaIdraulica(double Qp, double Qmax, string status, bool bResult)
            : base(status, bResult)
        {
            this.Qp = Qp;
            this.Qmax = Qmax;
        }
        public zenlelixVerificaIdraulica()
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
    #endregion zenlelixVerificaIdraulica

    #region zenlelixVerificaStatica
    //===========================================
    // zenlelixVerificaStatica
    //===========================================
    public class zenlelixVerificaStatica : zenlelixVerifica
    {
        public zenlelixVerificaStatica(double Q, double Qlim, string status, bool bResult)
            : base(status, bResult)
        {
            this.Q = Q;
            this.Qlim = Qlim;
        }
        public zenlelixVerificaStatica()
            : base("", false)
        {
            Q = 0.0;
            Qlim = 0.0;
        }

        //---------------------------------------------------------------------------------
        public double Q;
        public double Qlim;
    } // endregion
    #endregion zenlelixVerificaStatica
}
