/*
 * Models one masonry pier cut from a wall. init reads the project-wide factors and picks the
 * material coefficients for the existing or the designed wall. It then runs checkMateriali, which
 * derives design strengths and moduli from the pier's type, and checkCarichi, which derives loads
 * from the parent wall. Most grid properties are computed on every read and written back with
 * setVarD, so reading Vu pulls in Vt and Vpf, Vpf reads Mu, Mu and Vt read sigma, and sigma reads
 * N and A. tod, fd, E, G, Q, P and GG are only read back from stored variables, so init must have
 * run before the resistance values mean anything. calcK gives the elastic stiffness, and getV and
 * getVdPoints describe one bilinear force-displacement curve built from De, Du and Vu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
	public class zenlelixSettoMurario: zenlelixSetto
	{
        public zenlelixSettoMurario(zenlelixComponent component)
			: base(component, 0)
		{
        }

        public zenlelixSettoMurario(zenlelixComponent component, int index)
			: base(component, index)
		{
        }

		public zenlelixSettoMurario(zenlelixComponent component, int index, bool bInit)
			: base(component, index)
		{
            // Only this constructor can run init; the other two leave materials and loads
            // uncomputed until init is called.
            if (bInit) init();
		}

		public override void setDefault()
		{
			base.setDefault();
        }

		public override void init()
        {
            base.init();
            _FC = zenlelixParser.resolveD(component, "ProgettoAperturaVani.FC");

            // _RF is only assigned here when the flag is true; otherwise it keeps the value it
            // already held and still scales E and G in checkMateriali.
            if (zenlelixParser.resolveB(component, "ProgettoAperturaVani.RF"))
                _RF = 0.5;

            string sMuroEsistente = zenlelixParser.resolve(component, "ProgettoAperturaVani.MuroEsistente");
            string sMuroProgetto = zenlelixParser.resolve(component, "ProgettoAperturaVani.MuroProgetto");
 
            // The pier's wall name is matched first against the existing wall, then against the
            // designed one, so the existing wall wins if both names are equal; a pier matching
            // neither keeps its previous _CM and _mu.
            if(Muro.Equals(sMuroEsistente))
            {
                _CM = zenlelixParser.resolveD(component, "ProgettoAperturaVani.CM1");
                _mu = zenlelixParser.resolveD(component, "ProgettoAperturaVani.mu1");
            }
            else 
            if (Muro.Equals(sMuroProgetto))
            {
                _CM = zenlelixParser.resolveD(component, "ProgettoAperturaVani.CM2");
                _mu = zenlelixParser.resolveD(component, "ProgettoAperturaVani.mu2");
            }
            // checkMateriali stores tod, fd, E and G, and checkCarichi stores Q, P and GG; the
            // resistance properties only read these stored values.
            checkMateriali();
            checkCarichi();
        }
        public override string objectName()
        {
            return "SettoMurario";
        }

        public override string objectListName()
        {
            return "SettiMurari";
        }

		public override int zenlelixType()
		{
            return (int)zenlelixComponent.zenlelixClasses.zenlelixCLASS_SETTOMURARIO;
		}
 
        public override int getIcon(int mode)
		{
            return 128;
        }

        public override string getTooltip(zenlelixDrawMode drawmode)
		{
			string sTooltip = objectName() + "." + Nome;
			return sTooltip;
		}

        public static zenlelixSettoMurario add(zenlelixComponent component, zenlelixMuro muro, double x, double L, double H, double Lp)
        {
            zenlelixSettoMurario setto = (zenlelixSettoMurario)component.getObject((int)zenlelixComponent.zenlelixClasses.zenlelixCLASS_SETTOMURARIO, 0);
            // L, H and Lp are written after setDefault, so the defaults do not replace them.
            setto.createDataRow();
            setto.setDefault();
            // The name is built from the parent wall name plus a hyphen, which keeps piers of the
            // same wall grouped by name.
            setto.Nome = component.getNextName((int)zenlelixComponent.zenlelixClasses.zenlelixCLASS_SETTOMURARIO, muro.Nome+"-");
            setto.Muro = muro.Nome;
            setto.setVar("L", L);
            setto.setVar("H", H);
            setto.setVar("Lp", Lp);
            // init is not called here, so loads and strengths stay unset until it runs.
            component.addNewObject(setto);

            return setto;
        }


        #region validazione variabili

        /// <summary>
        /// Calcola i parametri dei materiali del setto.
        /// </summary>
        public void checkMateriali()
        {
            // With no type found, the previously stored tod, fd, E and G are left as they were.
            zenlelixTipologia tipo = getTipologia();
            if (tipo != null)
            {
                //riduco i materiali specificando il coefficiente di probabilità progettuale 
                double _tod = _CM * tipo.getParameter("tau0") / _FC;
                double _fd = _CM * tipo.getParameter("fm") / _FC;
                // E and G are further multiplied by _RF. For example, CM 1, FC 1.35, RF 0.5 and a
                // type E of 1500 give 1500 / 1.35 × 0.5 ≈ 555.6.
                double _E = _CM * tipo.getParameter("E") / _FC * _RF;
                double _G = _CM * tipo.getParameter("G") / _FC * _RF;

                //imposto la variabili dipendenti
                setVarD("tod", _tod);
                setVarD("fd", _fd);
                setVarD("G", _G);
                setVarD("E", _E);
            }
        }

        public void checkCarichi()
        {
            zenlelixMuro muro = getMuro();
            if (muro != null)
            {
                // Reading t recomputes it from the wall thickness and stores it, so it is read
                // once here.
                double t = this.t;

                zenlelixTipologia tipo = muro.getTipologia();
                if (tipo != null)
                {
                    double ps = tipo.getParameter("ps");

                    // Example: ps 18, hf 50, t 0.3 and Lp 2 give P = 18 × 0.5 × 0.3 × 2 = 5.4.
                    // With L 2 and H 3, GG = 2 × 3 × 0.3 × 18 / 2 = 16.2, half of the pier's own
                    // weight.
                    double _Q = muro.Q * Lp;
                    double _P = ps * muro.hf / 100.0 * t * Lp;
                    double _GG = L * H * t * ps / 2.0;
                    setVar("Q", _Q);
                    setVar("P", _P);
                    setVar("GG", _GG);
                }

            }
        }

        public override double calcK()
        {
            double _k = 0.0;
            // Moduli still at zero are recomputed from the type before they are used.
            if (E == 0.0 || G == 0.0) checkMateriali();

            // A zero height, length or modulus returns 0 rather than dividing by zero in the
            // expression below.
            if (H == 0.0 || G == 0.0 || E == 0.0 || L == 0.0) return _k;
            else
            {
                //reduce elasiche   
                double _E = E / 10;
                // Moduli divided by 10 turn MPa into kN/cm², and below, A × 10000 and L, H × 100
                // turn metres into centimetres, so the expression comes out in kN/cm.
                double _G = G / 10;

                //area di taglio
                double _As = (A) * 10000;

                //stiffness HAZUS (der. da NTC08) kN/m
                _k =( (_G) * _As * (_E) * Math.Pow(L * 100, 2) / (Math.Pow(H * 100, 3) * (_G) + 1.2 *(H * 100) * (_E) * Math.Pow(L * 100, 2)))*100;
                
                // The expression equals 1 / (H³/(E·t·L³) + 1.2·H/(G·A)), i.e. bending of a pier
                // fixed at both ends plus shear deformation in series. The final ×100 converts
                // kN/cm to kN/m.
                return _k;
            }
        }
        /// <summary>
        /// Retrieves Vt
        /// </summary>
        /// <returns>Vt</returns>
        public override double calcVt()
        {
            double _Vt = 0.0;

            // The slenderness H/L is clamped to [1, 1.5]. For example, H 3 and L 2 give 1.5, and H
            // 1 and L 2 give 0.5, which is raised to 1.
            double delta = H / L;
            if (delta < 1.0) delta = 1;
            else
            if (delta > 1.5) delta = 1.5;

            //resistenza di calcolo
            double _fvd0 = 1.5 * ((tod) * 1000);

            // Example: tod 0.05 MPa gives _fvd0 = 75 kN/m². With L 2, t 0.3, delta 1.5 and sigma
            // 200, Vt = 0.6 × 75 / 1.5 × √(1 + 200/75) ≈ 30 × 1.915 ≈ 57.4 kN.
            _Vt = L * t * _fvd0 / delta * Math.Sqrt(1 + sigma / _fvd0);

            return _Vt;
        }

        public override double getV(double delta)
        {
            // Piecewise curve: zero beyond Du, flat at Vu from De to Du, and a straight line from
            // the origin below De.
            if (delta > Du) return 0.0;
            else
            if (delta >= De && delta <= Du) return Vu;
            else
            {
                // The slope Vu/De makes the rising branch reach Vu exactly at De, so the curve is
                // continuous there.
                double S = (Vu / De);
                return S * delta;
            }
        }

        /// <summary>
        /// Retrieves Mu
        /// </summary>
        /// <returns>Mu</returns>
        public override double calcMu()
        {
            double _Mu = 0.0;

            // fd is in MPa and sigma in kN/m²; both become N/m² so the ratio below is
            // dimensionless.
            double _fd0 = fd * 1000000.0; //MPa-> N/m2
             //kN/m2 -> N/m2
            double _sigma = sigma * 1000;//N/m2
            // Example: sigma 200 kN/m², L 2, t 0.3 and fd 2 MPa give 200000 × 4 × 0.3 / 2 × (1 −
            // 200000/1700000) ≈ 105882 N·m, which is 105.9 kN·m after the division below.
            _Mu = _sigma * Math.Pow(L/*m*/, 2) * t/* m */ / 2 * (1 - _sigma / (0.85 * _fd0));
            _Mu = _Mu / 1000.0; //N->kN

            return _Mu;
        }

        public override List<point2D> getVdPoints()
        {
            List<point2D> pointList = new List<point2D>();
            pointList.Add(new point2D(0.0, 0.0));
            // These are the same corners as in getV; the drop to zero past Du is not part of the
            // list.
            pointList.Add(new point2D(De, Vu));
            pointList.Add(new point2D(Du, Vu));

            return pointList;
        }

        #endregion
        public override double getVu()
        {
            return  Vu;
        }

        #region variabili editabili da riga di comando

        #endregion

        #region variabili editabili dalla pagina delle proprietà

        #region A) Geometria
         [SdM(uSdM.m,uSdM.ft)]
         [Description("Lunghezza del setto")]
         [Category("B) Geometria")]
         [TypeConverter(typeof(selneNorDoubleConverter))]
         public double L
         {
             get
             {return getVarD("L");}
         }

         [SdM(uSdM.m, uSdM.ft)]
         [Description("Altezza del setto")]
         [Category("B) Geometria")]
         [TypeConverter(typeof(selneNorDoubleConverter))]
         public double H
         {
             get
             { return getVarD("H"); }
         }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore del setto")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double t
        {
            get
            {
                // t is the wall thickness divided by 100 and is stored on each read; without a
                // parent wall it is stored as 0, which makes A, sigma and the capacities zero too.
                zenlelixMuro muro = getMuro();
                if(muro!=null)
                    return setVarD("t",getMuro().Spessore/100);
                else
                    return setVarD("t",0.0);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza di pertinenza")]
        [Description("Lunghezza di pertinenza del muro")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lp
        {
            get
            {return getVarD("Lp");}
        }
        #endregion

        #region C) Area
        [SdM(uSdM.mq,uSdM.mq)]
        [Description("Area in pianta del setto")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double A
        {
            get
            {
                // Plan area L × t, recomputed from the current t and stored.
                return  setVarD("A", L*t);
            }
        }
        #endregion

        #region D) Carichi
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Q")]
        [Description("Carico sul muro")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get
            {return getVarD("Q");}
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Pf")]
        [Description("Peso proprio della fascia di piano")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double P
        {
            get
            { return getVarD("P"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Pm")]
        [Description("Peso proprio del maschio murario: 1/2")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double GG
        {
            get
            { return getVarD("GG"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Sforzo normale")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double N
        {
            // The axial force is the sum of the stored loads from checkCarichi, recomputed and
            // stored on each read.
            get
            {return setVarD("N",Q + P + GG);}
        }
        #endregion

        #region E) Resistenza
        [SdM(uSdM.MPa,uSdM.MPa)]
        [Description("Resistenza media a taglio della muratura")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tod
        {
            get
            { return getVarD("tod"); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Resistenza media a compressione della muratura")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fd
        {
            get
            { return getVarD("fd"); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Tensione normale al setto")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma
        {
            get
            {
                double _sigma = 0.0;

                // With zero area, sigma stays 0 instead of dividing by zero.
                if (A > 0.0) _sigma = (N) / (A);

                return setVarD("sigma", _sigma);
            }
        }

      

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Azione tagliante")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vt
        {
            get
            {return setVarD("Vt", calcVt());}
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Azione tagliante che produce rottura per pressoflessione")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vpf
        {
            // The shear that reaches Mu at both ends over height H. With Mu 105.9 and H 3, Vpf = 2
            // × 105.9 / 3 ≈ 70.6 kN.
            get
            { return setVarD("Vpf", 2*(Mu / H)); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vu
        {
            // The smaller of the two failure shears governs. With the values above, min(57.4,
            // 70.6) gives Vu = 57.4 kN.
            get
            {return setVarD("Vu", Math.Min(Vt, Vpf));}
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mu
        {
            // Recomputed from sigma, L, t and fd on every read.
            get
            {return setVarD("Mu", calcMu());}
        }
        #endregion

        #region F) Rigidezza
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo di elasticità normale")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double E
        {
            get
            { return getVarD("E"); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo di elasticità tangenziale")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            get
            { return getVarD("G"); }
        }
        #endregion
        #endregion

        #region classi specialistiche
        private class objStringConverter : StringConverter
        {

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }

        }
        #endregion
    }
}
