/*
 * Models a masonry pier belonging to a wall: its geometry, loads, material strengths and the
 * resulting stiffness and shear capacity. Material values are not read live. checkMateriali scales
 * the pier type's tau0, fm, E and G by the factors passed in and stores them, and checkCarichi
 * stores loads taken from the owning wall; both must run before the derived properties mean
 * anything. Derived properties chain on every read: sigma from N and A, Vt and Mu from sigma, Vpf
 * from Mu, and Vu as the smaller of Vt and Vpf, each stored through setVarD. Vu, De and Du then
 * define the bilinear curve used by getV and getVdPoints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace selbeZa
{    
    public class csiSettoMurario : csiSetto
    {
        /// <summary>
        /// Only this overload skips init; the others run it always or when bInit is true.
        /// </summary>
        public csiSettoMurario(csiComponent component) : base(component, 0) { }        
        public csiSettoMurario(csiComponent component, int index) : base(component, index)
        {    
            init();
        }
        public csiSettoMurario(csiComponent component, int index, bool bInit) : base(component, index)
        {    
			if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }        
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "SettoMurario";
        }
        public override string objectListName()
        {
            return "SettiMurari";
        }
        public override int csiType()
        {
            return csiTipoObject.SETTOMURARIO;
        }
        public override int getIcon(int mode)
        {
            return 128;
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            return objectName() + "." + Nome;
        }
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For command 1 in mode 0, the column list is set to the pier's geometry, load,
			// strength and stiffness variables in display order; other commands pass through
			// unchanged.
			if (ac.cmd == 1) 
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Muro;L;H;K;De;Du;t;Lp;A;Q;P;GG;N;tod;fd;sigma;Vt;Vpf;Vu;Mu;E;G";
			}
			return ac;
		}
        public static csiSettoMurario add(csiComponent component, csiMuro muro, double x, double L, double H, double Lp)
        {
            // Slot 0 of the type is filled with a new data row and defaults, then named after the
            // wall plus a dash and the next free suffix. L, H and Lp are stored before the object
            // is registered with addNewObject.
            csiSettoMurario n = (csiSettoMurario)component.getObject(csiTipoObject.SETTOMURARIO, 0);
            n.createDataRow();
            n.setDefault();
            n.Nome = component.getNextName(csiTipoObject.SETTOMURARIO, muro.Nome + "-");
            n.Muro = muro.Nome;
            n.setVar("L", L);
            n.setVar("H", H);
            n.setVar("Lp", Lp);
            component.addNewObject(n);
            return n;
        }
        public void checkMateriali(double cm, double fc, double rf)
        {            
            // Nothing is written when the pier has no type. tod and fd are tau0 and fm multiplied
            // by cm and divided by fc, while E and G also get the factor rf. For example, tau0
            // 0.081 with cm 1 and fc 1.35 stores tod 0.06.
            csiTipologia tm = getTipologia();
            if (tm != null)
            {
                double tod = cm * tm.getParameter("tau0") / fc;
                double fd = cm * tm.getParameter("fm") / fc;
                double E = cm * tm.getParameter("E") / fc * rf;
                double G = cm * tm.getParameter("G") / fc * rf;
                setVarD("tod", tod);
                setVarD("fd", fd);
                setVarD("G", G);
                setVarD("E", E);
            }
        }
        public void checkCarichi()
        {
            // Loads come from the owning wall and its type's unit weight ps. Q is the wall's Q
            // times Lp, P is ps·hf·t·Lp, and GG is half the pier's own weight, L·H·t·ps/2. Without
            // a wall or type, the stored values stay unchanged.
            csiMuro m = getMuro();
            if (m != null)
            {
                double tm = t;
                csiTipologia tp = m.getTipologia();
                if (tp != null)
                {
                    double ps = tp.getParameter("ps");

                    double q = m.Q * Lp;
                    double P = ps*m.hf*tm*Lp;
                    double GG = L * H * tm*ps / 2;
                    setVar("Q", q);
                    setVar("P", P);
                    setVar("GG", GG);
                }
            }
        }
        public override double calcKm(double cm, double fc, double rf)
        {
            double x=0;
            checkMateriali(cm, fc, rf);
            if (H == 0 || G==0 || E==0 || L==0) return x;
            else
            {                
                // With E and G in kN/cm², A in cm² and lengths in cm, k = G·A·E·l²/(G·h³ +
                // 1.2·h·E·l²). This equals 1/k = h³/(12·E·I) + 1.2·h/(G·A) with I = t·l³/12, so it
                // sums bending and shear flexibility; the final ×100 rescales the result.
                double Ep = E / 10;
                double Gp = G / 10;
                double A_0 = A * 1e+4;
                x = (Gp * A_0 * Ep * Math.Pow(L * 100, 2)) / (
                    Math.Pow(H * 100, 3) * Gp + 1.2 * (H * 100) * Ep * Math.Pow(L * 100, 2)) * 100;
                return x;
            }
        }
        public override double calcVt()
        {
            double v = 0;
            // H/L is clamped to [1, 1.5], and tod*1000 turns MPa into kN/m². For example, L 2, t
            // 0.3, H 3 (ratio 1.5) and tod 0.06 give tau_p 90; with sigma 180 that is
            // 0.6·90/1.5·√3 ≈ 62.35.
            double hl = H / L;
            if (hl < 1) hl = 1;
            else if (hl > 1.5) hl = 1.5;            
            double tau_p = 1.5 * (tod*1000);
            v = L * t * tau_p / hl * Math.Sqrt(1 + sigma/tau_p);   
            return v;
        }
        public override double getV(double delta)
        {
            // Bilinear: slope Vu/De up to De, Vu up to Du, 0 beyond. Each call re-reads Vu, which
            // recomputes the whole Vt/Vpf chain.
            if (delta > Du) return 0;
            else if (delta >= De && delta <= Du) return Vu;
            else
            {
                double ka = Vu / De;
                return ka * delta;
            }
        }
        public override double calcMu()
        {
            double x = 0;
            // Both stresses are converted to N/m² (kN/m² ×1000, MPa ×1e6), and the N·m result is
            // divided by 1000. For example, sigma 180, fd 2, L 2 and t 0.3 give 108000·(1 −
            // 0.18/1.7) ≈ 96.6 kNm.
            double fd_0 = fd * 1e+6;
            double sige_0 = sigma * 1000;
            x = sige_0 * Math.Pow(L, 2) * t / 2 * (1 - sige_0 / (0.85 * fd_0));
            x /= 1000;
            return x;
        }
        public override List<point2D> getVdPoints()
        {
            List<point2D> v = new List<point2D>();
            v.Add(new point2D(0, 0));
            v.Add(new point2D(De, Vu));
            v.Add(new point2D(Du, Vu));
            return v;
        }
        public override double getVu()
        {
            return Vu;
        }
        [SdMAttributeAttribute(uSdM.m, uSdM.ft)]
        [Description("Lunghezza del setto")]
        [Category("B) Geometria")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double L 
        {
            get
            {
                return getVarD("L");
            }
        }
        [SdMAttributeAttribute(uSdM.m, uSdM.ft)]
        [Description("Altezza del setto")]
        [Category("B) Geometria")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get
            {
                return getVarD("H");
            }
        }
        [SdMAttributeAttribute(uSdM.m, uSdM.ft)]
        [Description("Spessore del setto")]
        [Category("B) Geometria")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double t 
        { 
            get 
            { 
                csiMuro m = getMuro();
                // Thickness is the wall's Spessore divided by 100. With no wall, 0 is stored,
                // which makes A zero and keeps sigma at 0.
                if (m != null) return setVarD("t", getMuro().Spessore / 100);
                else return setVarD("t", 0);
            }
        }
        [SdMAttributeAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza di pertinenza")]
        [Description("Lunghezza di pertinenza del muro")]
        [Category("B) Geometria")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lp
        {
            get
            {
                return getVarD("Lp");
            }
        }
        [SdMAttributeAttribute(uSdM.mq, uSdM.mq)]
        [Description("Area in pianta del setto")]
        [Category("B) Geometria")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double A
        {
            get
            {
                return setVarD("A", L * t);
            }
        }
        [SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Q")]
        [Description("Carico sul muro")]
        [Category("C) Carichi")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
        }              
        [DisplayName("Pf")]
        [SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
        [Description("Peso proprio della fascia di piano")]
        [Category("C) Carichi")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double P
        {
            get
            {
                return getVarD("P");
            }
        }        
        [DisplayName("Pm")]
        [SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
        [Description("Peso proprio del maschio murario: 1/2")]
        [Category("C) Carichi")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double GG
        {
            get
            {
                return getVarD("GG");
            }
        }        
        [SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
        [Description("Sforzo normale")]
        [Category("C) Carichi")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double N
        {
            get
            {
                // Axial force is the sum of the wall load, band weight and half pier weight, as
                // last stored by checkCarichi.
                return setVarD("N", Q + P + GG);
            }
        }
        [SdMAttributeAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("Resistenza media a taglio della muratura")]
        [Category("R) Resistenza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tod
        {
            get
            {
                return getVarD("tod");
            }
        }
        [SdMAttributeAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("Resistenza media a compressione della muratura")]
        [Category("R) Resistenza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fd
        {
            get
            {
                return getVarD("fd");
            }
        }
        [SdMAttributeAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Tensione normale al setto")]
        [Category("R) Resistenza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma
        {
            get
            {
                double x = 0;
                // Stays 0 unless the area is positive, so a zero L or t never reaches the
                // division.
                if (A>0) x = N / A;
                return setVarD("sigma", x);
            }
        }
        [SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
        [Description("Azione tagliante")]
        [Category("R) Resistenza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vt
        {
            get
            {
                return setVarD("Vt", calcVt());
            }
        }
        [SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
        [Description("Azione tagliante che produce rottura per pressoflessione")]
        [Category("R) Resistenza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vpf
        {
            get
            {
                // Shear at flexural failure is 2·Mu/H. With the Mu example and H 3 this is about
                // 64.4, so Vu = min(62.35, 64.4) is governed by the shear value.
                return setVarD("Vpf", 2 * Mu / H);
            }
        }
        [SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
        [Description("Taglio ultimo")]
        [Category("R) Resistenza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vu
        {
            get
            {
                return setVarD("Vu", Math.Min(Vt, Vpf));
            }
        }
        [SdMAttributeAttribute(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo")]
        [Category("R) Resistenza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mu
        {
            get
            {
                return setVarD("Mu", calcMu());
            }
        }
        [SdMAttributeAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo di elasticità normale")]
        [Category("K) Rigidezza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double E
        {
            get
            {
                return getVarD("E");
            }
        }
        [SdMAttributeAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo di elasticità tangenziale")]
        [Category("K) Rigidezza")]        
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            get
            {
                return getVarD("G");
            }
        }
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
