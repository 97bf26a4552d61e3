/*
 * A buried sewer/drain collector (type 115, "CollettoreScarico"): a gravity pipe from an origin to an
 * outlet manhole, carrying the flow Qo (m3/s) collected upstream (Qe entering, Qu leaving, Qinc
 * increment). Its capacity is uniform flow (Gauckler-Strickler, Ks of the typology) in the circular
 * section filled up to coeffRiemp of the inner diameter, at the design slope pendenza_calc (%).
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Every property below is kept in the object's named-variable store, so each getter's key must
    /// equal its setter's. Qo is in m3/s, while Qe, Qu, Qinc and Qn are described in l/s; that is
    /// why getVerifica multiplies Qo by 1000 before comparing it with calcQmax.
    /// </summary>
    public class csiCollettoreScarico : csiEMTIInterrato
    {
        /// <summary>
        /// add uses this category to find the first typology of this object type. When none is
        /// found, the collector keeps the Tipologia it received from setDefault.
        /// </summary>
        public const string __defaultCategoria = "Materiali.tubazioni";
        public const string __defaultTubo = "collettore.default";

        /// <summary>
        /// grado di riempimento massimo ammesso (h/D)
        /// </summary>
        public static double coeffRiemp = 0.70;

        /// <summary>
        /// elementi inseriti lungo il collettore (caricati dal chiamante)
        /// </summary>
        public csiObject[] elemInterni = null;

        public csiCollettoreScarico(csiComponent component) : base(component) { }
        public csiCollettoreScarico(csiComponent component, int index) : base(component, index) { }
        public csiCollettoreScarico(csiComponent component, int index, bool bInit) : base(component, index, bInit) { }

        public override string objectName()
        {
            return "CollettoreScarico";
        }

        public override string objectListName()
        {
            return "CollettoriScarico";
        }

        public override int csiType()
        {
            return 115;
        }

        #region portate
        [Category("V) Verifica"), Description("Portata di progetto (mc/s)")]
        public double Qo
        {
            // This is the only flow getVerifica reads. It is in m3/s, so 0.05 is checked as 50
            // l/s.
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [Category("V) Verifica"), Description("Portata entrante (l/s)")]
        public double Qe
        {
            get { return getVarD("Qe"); }
            set { setVar("Qe", value); }
        }

        [Category("V) Verifica"), Description("Portata uscente (l/s)")]
        public double Qu
        {
            get { return getVarD("Qu"); }
            set { setVar("Qu", value); }
        }

        [Category("V) Verifica"), Description("Incremento di portata (l/s)")]
        public double Qinc
        {
            get { return getVarD("Qinc"); }
            set { setVar("Qinc", value); }
        }

        [Category("V) Verifica"), Description("Pendenza (%)")]
        public double pendenza
        {
            // Stored separately from pendenza_calc, which is the slope calcQmax actually uses.
            get { return getVarD("pendenza"); }
            set { setVar("pendenza", value); }
        }
        #endregion

        #region dati portata di pioggia
        [Category("D) Dati portata di pioggia"), Description("Area colante")]
        public double Ac
        {
            get { return getVarD("Ac"); }
            set { setVar("Ac", value); }
        }

        [Category("D) Dati portata di pioggia"), Description("Coefficiente di afflusso")]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }

        [Category("D) Dati portata di pioggia"), Description("Numero di utenze")]
        public double Utenze
        {
            get { return getVarD("Utenze"); }
            set { setVar("Utenze", value); }
        }

        [Category("D) Dati portata di pioggia"), Description("Volume piccoli invasi (mc/ha)")]
        public double Wp
        {
            get { return getVarD("Wp"); }
            set { setVar("Wp", value); }
        }

        [Category("D) Dati portata di pioggia"), Description("Tempo di ruscellamento (min)")]
        public int tr
        {
            get { return getVarI("tr"); }
            set { setVar("tr", value); }
        }

        [Category("D) Dati portata di pioggia"), Description("Portata nera (l/s)")]
        public double Qn
        {
            get { return getVarD("Qn"); }
            set { setVar("Qn", value); }
        }
        #endregion

        #region tabella pioggia
        [Category("V) Verifica"), Description("Area colante totale (ha)")]
        public double SumAc
        {
            get { return getVarD("SumAc"); }
            set { setVar("SumAc", value); }
        }

        [Category("V) Verifica"), Description("Coefficiente di afflusso medio")]
        public double AvgPhi
        {
            get { return getVarD("AvgPhi"); }
            set { setVar("AvgPhi", value); }
        }

        [Category("V) Verifica"), Description("Coefficiente udometrico (l/s/ha)")]
        public double u
        {
            get { return getVarD("u"); }
            set { setVar("u", value); }
        }

        [Category("V) Verifica"), Description("Intensità di pioggia (mm/h)")]
        public double intensità
        {
            get { return getVarD("intensità"); }
            set { setVar("intensità", value); }
        }

        [Category("V) Verifica"), Description("Portata di pioggia del tratto")]
        public double Qpt
        {
            get { return getVarD("Qpt"); }
            set { setVar("Qpt", value); }
        }
        #endregion

        #region verifiche
        [Category("V) Verifica"), Description("Altezza di riempimento (cm)")]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }

        [Category("V) Verifica"), Description("Grado di riempimento")]
        public double Gr
        {
            get { return getVarD("Gr"); }
            set { setVar("Gr", value); }
        }

        [Category("V) Verifica"), Description("Velocità (m/s)")]
        public double V
        {
            get { return getVarD("V"); }
            set { setVar("V", value); }
        }

        [Category("V) Verifica"), Description("Portata nera totale")]
        public double Qnt
        {
            get { return getVarD("Qnt"); }
            set { setVar("Qnt", value); }
        }

        [Category("V) Verifica"), Description("Velocità con la portata nera (m/s)")]
        public double Vmin
        {
            get { return getVarD("Vmin"); }
            set { setVar("Vmin", value); }
        }

        [Category("V) Verifica"), Description("Portata nera di punta")]
        public double Qntp
        {
            get { return getVarD("Qntp"); }
            set { setVar("Qntp", value); }
        }

        [Category("V) Verifica"), Description("Altezza di riempimento con la portata nera di punta (cm)")]
        public double hnp
        {
            get { return getVarD("hnp"); }
            set { setVar("hnp", value); }
        }

        [Category("V) Verifica"), Description("Velocità con la portata nera di punta (m/s)")]
        public double Vnp
        {
            get { return getVarD("Vnp"); }
            set { setVar("Vnp", value); }
        }

        [Category("V) Verifica"), Description("Portata massima")]
        public double Qmax
        {
            // Read-only: it returns the value getVerifica last stored. It does not follow later
            // changes to slope or typology until getVerifica runs again.
            get { return getVarD("Qmax"); }
        }

        [Category("V) Verifica"), Description("Esito della verifica")]
        public string Verifica
        {
            // Holds the status text written by the latest getVerifica call.
            get { return getVarS("Verifica"); }
        }
        #endregion

        /// <summary>
        /// portata massima (l/s) al grado di riempimento coeffRiemp
        /// </summary>
        public double calcQmax()
        {
            // Returns 0 when there is no typology or 2D section, or when the diameter, Ks, slope
            // or fill ratio is not positive. getVerifica then fails any positive Qo.
            csiTipologia t = getTipologia();
            if (Object.Equals(t, null) || Object.Equals(t.Forma2D, null)) return 0;
            double D = t.Forma2D.getDiametroInterno(uSdM_L.m);
            double ks = getK("Gauckler-Strickler");
            // pendenza_calc is a percentage: 1 becomes i = 0.01.
            double i = pendenza_calc / 100.0;
            if (D <= 0 || ks <= 0 || i <= 0 || coeffRiemp <= 0) return 0;
            // theta is the central angle of the wetted segment at fill h/D = coeffRiemp, 2·acos(1
            // − 2·h/D). At 0.70, acos(−0.4) ≈ 1.9823 and theta ≈ 3.9646 rad. Math.Min caps the
            // ratio at 1, so the full pipe gives theta = 2π.
            double theta = 2.0 * Math.Acos(1.0 - 2.0 * Math.Min(coeffRiemp, 1.0));
            // These are the area and wetted perimeter of the filled segment. For D = 0.3 m: A =
            // 0.09/8·(3.9646 + 0.7332) ≈ 0.0528 m2 and P = 0.3·3.9646/2 ≈ 0.595 m.
            double A = D * D / 8.0 * (theta - Math.Sin(theta));
            double P = D * theta / 2.0;
            // Gauckler-Strickler Q = Ks·A·R^(2/3)·√i with R = A/P, then ×1000 for l/s. With Ks 70
            // and i 0.01: R ≈ 0.0889, R^(2/3) ≈ 0.199, Q ≈ 0.0737 m3/s, returned as about 73.7
            // l/s.
            return ks * A * Math.Pow(A / P, 2.0 / 3.0) * Math.Sqrt(i) * 1000.0;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica ret = new csiVerificaIdraulica();
            // Converts Qo to l/s so it matches calcQmax; equality counts as satisfied.
            ret.Qp = Qo * 1000;
            ret.Qmax = calcQmax();
            ret.bResult = (ret.Qp <= ret.Qmax);
            if (ret.bResult)
                ret.status = "Verifica soddisfatta";
            else
                ret.status = "Portata di progetto maggiore della portata Max: " + ret.Qp.ToString("0.00") + ">" + ret.Qmax.ToString("0.00");
            // Writing both values back is what the read-only Verifica and Qmax properties later
            // return.
            setVarS("Verifica", ret.status);
            setVarD("Qmax", ret.Qmax);
            return ret;
        }

        /// <summary>
        /// aggiunge un collettore con le coordinate indicate e la tipologia di default dei collettori
        /// </summary>
        public static csiCollettoreScarico add(csiComponent component, string Name, point3D[] coords)
        {
            // The row is created and setDefault runs before any assignment, so the name,
            // coordinates and typology set below take precedence over the defaults.
            csiCollettoreScarico c = new csiCollettoreScarico(component);
            c.createDataRow();
            c.setDefault();
            // The given name is applied only if no object of this type already has it; otherwise
            // the name from setDefault stays.
            if (Object.Equals(component.getObject(c.csiType(), "Nome", Name), null)) c.Nome = Name;
            // The coordinates are stored under draw mode 0.
            c.saveCoords(0, coords);
            csiTipologia t = component.getFirstTipologia(c.csiType(), __defaultCategoria);
            if (t != null) c.Tipologia = t.Nome;
            // The object is registered only after all its fields are set, and that same instance
            // is returned.
            component.addNewObject(c);
            return c;
        }
    }
}
