/*
 * A buried sewer/drain collector (type 115, "CollettoreScarico"): a gravity pipe from an origin to an
 * outlet manhole, carrying the flow Qo (l/s) collected upstream (Qe entering, Qu leaving, Qinc
 * increment). Its capacity is uniform flow (Gauckler-Strickler, Ks of the typology) in the circular
 * section filled up to coeffRiemp of the inner diameter, at the design slope pendenza_calc (%).
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCollettoreScarico : csiEMTIInterrato
    {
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
        [Category("V) Verifica"), Description("Portata di progetto (l/s)")]
        public double Qo
        {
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
            get { return getVarD("pendenza"); }
            set { setVar("pendenza", value); }
        }
        #endregion

        /// <summary>
        /// portata massima (l/s) al grado di riempimento coeffRiemp
        /// </summary>
        public double calcQmax()
        {
            csiTipologia t = getTipologia();
            if (Object.Equals(t, null) || Object.Equals(t.Forma2D, null)) return 0;
            double D = t.Forma2D.getDiametroInterno(uSdM_L.m);
            double ks = getK("Gauckler-Strickler");
            double i = pendenza_calc / 100.0;
            if (D <= 0 || ks <= 0 || i <= 0 || coeffRiemp <= 0) return 0;
            double theta = 2.0 * Math.Acos(1.0 - 2.0 * Math.Min(coeffRiemp, 1.0));
            double A = D * D / 8.0 * (theta - Math.Sin(theta));
            double P = D * theta / 2.0;
            return ks * A * Math.Pow(A / P, 2.0 / 3.0) * Math.Sqrt(i) * 1000.0;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica ret = new csiVerificaIdraulica();
            ret.Qp = Qo;
            ret.Qmax = calcQmax();
            ret.bResult = (ret.Qp <= ret.Qmax);
            if (ret.bResult)
                ret.status = "Verifica soddisfatta";
            else
                ret.status = "Portata di progetto maggiore della portata Max: " + ret.Qp.ToString("0.00") + ">" + ret.Qmax.ToString("0.00");
            setVarS("Verifica", ret.status);
            setVarD("Qmax", ret.Qmax);
            return ret;
        }

        /// <summary>
        /// aggiunge un collettore con le coordinate indicate e la tipologia di default dei collettori
        /// </summary>
        public static csiCollettoreScarico add(csiComponent component, string Name, point3D[] coords)
        {
            csiCollettoreScarico c = new csiCollettoreScarico(component);
            c.createDataRow();
            c.setDefault();
            if (Object.Equals(component.getObject(c.csiType(), "Nome", Name), null)) c.Nome = Name;
            c.saveCoords(0, coords);
            csiTipologia t = component.getFirstTipologia(c.csiType(), __defaultCategoria);
            if (t != null) c.Tipologia = t.Nome;
            component.addNewObject(c);
            return c;
        }
    }
}
