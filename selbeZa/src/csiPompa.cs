/*
 * Models a pump whose flow–head curve is stored as text in its typology's "CurvaPompa" parameter.
 * getCurva parses that text into points. getHPompa turns the points into a head for any flow,
 * choosing a model by point count. getQlim and getChartData use those results to sample the Q-H
 * chart. getCommands offers editing of the typology and of the curve. The operating-point values Q
 * and H are only read from stored variables and are not computed here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;


namespace selbeZa
{
    /// <summary>
    /// OGGETTO POMPA
    /// gestico la pompa con la curva di funzionamento
    /// </summary>
    public class csiPompa : csiElementoInterno
    {
        public csiPompa(csiComponent component)
            : base(component) { }

        public csiPompa(csiComponent component, int index)
            : base(component, index) { }

        // SPECIFICI singolo oggetto
        public csiPompa(csiComponent component, int index, bool bInit)
            : base(component, index, bInit) { this.init(); }

        // NOME DELL'OGGETTO
        public override String objectName()
        {
            return ("Pompa");
        }

        // NOME DELLA LISTA NEL README
        public override String objectListName()
        {
            return ("Pompa");
        }

        public override int csiType()
        {
            return (148);
        }

        public override String[] getHideProperties()
        {
            String[] prop = { "rotX","rotY", "ribalta" };
            return (prop);
        }

        public override int getIcon(int mode)
        {
            return (300);
        }

        /// <summary>
        /// Q and H come from the stored operating-point variables, each formatted with up to two
        /// decimals.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string s;
            s = objectName() + " " + Nome;
            s += "\r\nQ=" + Q.ToString("0.##") + " l/s H=" + H.ToString("0.##") + " mca";
            return (s);
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base class may return no dictionary, so an empty one is created and the pump's
            // own commands are appended to whatever the base supplied.
            Dictionary<string, csiActionCommand> dic = base.getCommands();

            if (Object.Equals(dic, null))
                dic = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;
            csiTipologia tip = this.getTipologia();
            // The typology-parameter command needs the typology's type and ID, so it is offered
            // only when a typology exists.
            if(!Object.Equals(tip, null))
            {
                ac = new csiActionCommand(this.component, this);
                ac.cmd = csiActions.CSV_EDIT_DETAILS;
                ac.ot_type = tip.csiType();
                ac.objID = tip.ID;
                ac.title = "Parametri pompa";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                // Entries are keyed by title, so a base command with the same title would make Add
                // throw.
                dic.Add(ac.title, ac);
            }

            // The curve command is always added and targets this pump, not its typology.
            ac = new csiActionCommand(this.component, this);
            ac.cmd = csiActions.CSV_SETGRAPH;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Curva pompa";
            ac.icon = 250;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            dic.Add(ac.title, ac);

            return (dic);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only a row-add request in mode 0 gets its column list set; every other command is
            // returned unchanged.
            if (ac.cmd == csiActions.CSV_ADD_ROW)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Posizione;Stile";
            }

            return (ac);
        }
 
        // SPECIFICI FUNZIONE ADD
        public static csiPompa add(csiComponent component,
            String Nome, String Link, string LinkPos)
        {
            // The data row must exist before setDefault fills it and before the name and link
            // fields are written.
            csiPompa el = new csiPompa(component, 0);
            el.createDataRow();
            el.setDefault();
            // An empty name keeps the default set by setDefault.
            if (!Nome.Equals("")) el.Nome = Nome;
            el.Link = Link;
            el.LinkPos = LinkPos;
            component.addNewObject(el);
            return (el);
        }

        public point2D[] getCurva()
        {
            double x, y;
            List<point2D> lCurva = new List<point2D>();

            // An empty parameter or "0" means there is no curve, and the caller gets an empty
            // array.
            csiTipologia tip = getTipologia();
            if (Object.Equals(tip, null)) return (lCurva.ToArray());
            string sP = tip.getParameterS("CurvaPompa");
            if (sP.Equals("") || sP.Equals("0")) return (lCurva.ToArray());

            // Both '#' and ',' act as separators, so "0#50,10#40" yields the tokens 0, 50, 10, 40.
            String[] ss = sP.Split(new char[] { '#', ',' });
            if (ss.Length < 2) return (lCurva.ToArray());

            // Tokens are read in pairs: each odd index k gives x from ss[k-1] and y from ss[k].
            for (int k = 1; k < ss.Length; k = k + 2)
            {
                x = Convert.ToDouble(ss[k - 1]);
                y = Convert.ToDouble(ss[k]);
                lCurva.Add(new point2D(x, y));
            }

            return (lCurva.ToArray());
        }

        /// <summary>
        /// Returns the head for flow Q. One point gives a parabola through that point, three points
        /// give a power-law fit, and any other count gives linear interpolation.
        /// </summary>
        public double getHPompa(double Q)
        {
            double H = 0;
            double Qmax = 0;
            double k2=0, k3=0;
            double n3,c;

            point2D[] pCurva = getCurva();
            // With no curve the head is 0 for every flow.
            if (pCurva.Length == 0) return (0);

            if(pCurva.Length == 1)
            {
                // For the single point (10, 30): k2 = 40 and k3 = (40-30)/100 = 0.1, so Qmax =
                // sqrt(40/0.1) = 20. Q = 10 then gives head 40 - 0.1*100 = 30, back on the point.
                k2 = pCurva[0].y * 1.3333333333333335;
                k3 = (k2 - pCurva[0].y) / Math.Pow(pCurva[0].x, 2);
                // trovo la portata corrispondente a H = 0
                Qmax = Math.Sqrt(k2 / k3);

                // Beyond the flow where head reaches zero, the head is held at 0 rather than going
                // negative.
                if(Q > Qmax)
                    H = 0;
                else
                    H = -(k2 - k3 * Math.Pow(Q, 2));
            }
            else if(pCurva.Length == 3)
            {
                // Fits H = y0 - k2*Q^n3 through points 1 and 2. For (0,50), (10,40), (20,10): n3 =
                // ln(10/40)/ln(10/20) = 2.
                if (Math.Abs(pCurva[0].y - pCurva[2].y) != 0)
                    n3 = Math.Log((pCurva[0].y - pCurva[1].y) / (pCurva[0].y - pCurva[2].y)) / Math.Log(pCurva[1].x / pCurva[2].x);
                else
                    throw new Exception();

                // Continuing the example: c = 10^2 = 100 and k2 = (50-40)/100 = 0.1, so Qmax =
                // exp((ln 50 - ln 0.1)/2), about 22.36.
                c = Math.Pow(pCurva[1].x, n3);
                if (c != 0)
                    k2 = (pCurva[0].y - pCurva[1].y) / c;
                else
                    throw new Exception();

                // trovo la portata corrispondente a H = 0
                if (n3 != 0)
                    Qmax = Math.Exp((Math.Log(pCurva[0].y) - Math.Log(k2)) / n3);
                else
                    throw new Exception();

                if (Q > Qmax)
                    H = 0;
                else
                    H = -(pCurva[0].y - k2 * Math.Pow(Q, n3));
            }
            else
            {
                // Each segment whose x range contains Q sets H. A flow outside the first-to-last x
                // range leaves H at 0.
                for (int i = 1; i < pCurva.Length; i++)
                    if((Q >= pCurva[i-1].x) && (Q <= pCurva[i].x))
                        H = -(pCurva[i-1].y+(Q-pCurva[i-1].x)*(pCurva[i].y-pCurva[i-1].y)/(pCurva[i].x-pCurva[i-1].x));
            }
        
            // Each branch stores the negated head, so this final negation returns it as a positive
            // value.
            return (-H);
        }

        /// <summary>
        /// Gives the upper flow limit for charting: Qmax for one point, the last x for three or
        /// more points, and 0 otherwise.
        /// </summary>
        public double getQlim()
        {
            point2D[] pCurva = getCurva();

            // A two-point curve returns 0, so getChartData produces no chart for it.
            if (pCurva.Length == 0 ||
                pCurva.Length == 2)
                    return (0);
 
            if (pCurva.Length == 1)
            {
                double k2 = pCurva[0].y * 1.3333333333333335;
                double k3 = (k2 - pCurva[0].y) / Math.Pow(pCurva[0].x, 2);
                return (Math.Sqrt(k2 / k3));
            }
            else
                return (pCurva[pCurva.Length - 1].x);
        }

        /// <summary>
        /// Produces the same points as a flat semicolon list. The pairs (0,50) and (10,40) become
        /// "0;50;10;40", with each number in the current culture's format.
        /// </summary>
        public string getCurvaS()
        {
            double x, y;
            List<point2D> pCurva = new List<point2D>();

            string sP = getTipologia().getParameterS("CurvaPompa");
            String[] ss = sP.Split(new char[] { '#', ',' });
            for (int k = 1; k < ss.Length; k = k + 2)
            {
                x = Convert.ToDouble(ss[k - 1]);
                y = Convert.ToDouble(ss[k]);
                pCurva.Add(new point2D(x, y));
            }

            string s = "";
            for (int i = 1; i <= pCurva.Count; i++)
            {
                if (i > 1)
                    s += ";";
                s += pCurva[i - 1].x + ";" + pCurva[i - 1].y;
            }
            return (s);
        }

        public override String[] getChartList()
        {
            String[] s = {"Q", "H"};
            return (s);
        }

        /// <summary>
        /// Samples the curve at ten evenly spaced flows, from 0 up to nine tenths of Qlim.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            int dx = 10;

            csiChartData cData = new csiChartData();
            csiSeriesDataChart serie = null;
            cData.Title = "Curva della pompa Q-H";
            serie = new csiSeriesDataChart("Q-H","Q[l/s]", "H[m]", csiChartType.Line);

            double Qlim = getQlim();
            // With no usable limit, no chart data is returned at all.
            if (Qlim == 0) return (null);

            double dQ = Qlim / dx;

            for(int i = 1; i <= dx; i++)
            {
                // For Qlim = 20, dQ = 2 and the samples are 0, 2, …, 18.
                double Q = (i-1) * dQ;
                serie.addPoint(Q, getHPompa(Q));
            }

            cData.addSeries(serie);
            return (cData);
        }

        #region " PROPRIETA "

        [Browsable(false),
         Description("Posizione nell'elemento proprietario"),
         Category("B) Posizione")]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }

        /// <summary>
        /// PORTATA NEL PUNTO DI FUNZIONAMENTO
        /// </summary>
        [FilterColor(true),
         Description("Portata del punto di funzionamento"),
         Category("D) Calcolo"),
         TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double Q
        {
            // Read-only: the value is whatever is stored under "Q". H below works the same way
            // with "H".
            get
            {
                return (base.getVarD("Q"));
            }
        }

        [FilterColor(true),
         Description("Prevalenza del punto di funzionamento"),
         Category("D) Calcolo"),
         TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        public double H
        {
            get
            {
                return (base.getVarD("H"));
            }
        }
        #endregion

    }
}
