/*
 * Models a wall segment tied to an opening framed by steel profiles, which it finds by name
 * through its Link variable. init resolves that opening, then copies section values (Iy, Wely)
 * from its profile type and Es, fyk from its steel type into the segment's own variables J, W, E
 * and fyk. calcKa, calcVt and calcMe then work only from those stored values. The stored resisting
 * force F, together with the displacements De and Du, defines the bilinear force-displacement law
 * served by getV and getVdPoints. add creates, names and registers a new segment for a given wall
 * and opening.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace selbeZa
{
	public class csiSettoApertura : csiSetto
	{
		#region Definizioni
		/// <summary>
		/// Cached opening, resolved from Link on demand. While it stays null, checkMateriali writes
		/// nothing and calcKa returns 0.
		/// </summary>
		public csiAperturaMuro ape = null;
		#endregion
		public csiSettoApertura(csiComponent component) : base(component, 0){}
		public csiSettoApertura(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiSettoApertura(csiComponent component, int index, bool bInit) : base(component, index)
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
			// The opening has to be resolved first, because the profile and steel lookups in
			// checkMateriali read its Profilato and Acciaio.
			ape = getApertura();
			checkMateriali();
		}		
		public override string objectName()
		{
			return "SettoApertura";
		}
		public override string objectListName()
		{
			return "SettiApertura";
		}
		public override int csiType()
		{
			return csiTipoObject.SETTOAPERTURA;
		}
		public override int getIcon(int mode)
		{
			return 1199;
		}
		public override string getTooltip(csiDrawMode drawmode)
		{
			return objectName() + "." + Nome;
		}
		public csiAperturaMuro getApertura()
		{
			return (csiAperturaMuro)csiObjectLink.getCsiObjectByName(component, Link);
		}
		public void checkMateriali()
		{
			// Each block writes only when its lookup succeeds, so a missing profile or steel type
			// leaves the previously stored J, W or E, fyk as they were.
			if (ape == null) ape = getApertura();
			if (ape != null)
			{
				csiTipologia tp = component.getTipologia(ape.Profilato, true);
				if (tp != null)
				{
					double J = tp.getParameter("Iy");
					double W = tp.getParameter("Wely");
					setVarD("J", J);
					setVarD("W", W);
				}
				csiTipo tfe = component.getTipo("Acciai.Carpenteria", ape.Acciaio);
				if (tfe != null)
				{
					double Es = tfe.getParameter("Es");
					double fyk = tfe.getParameter("fyk");
					setVarD("E", Es);
					setVarD("fyk", fyk);
				}
			}
		}
		public override double calcKa()
		{
			double x = 0;
			checkMateriali();
			// A zero height or inertia returns 0 before H is used as a divisor.
			if (H == 0 || J == 0) return x;
			else
			{
				// E/10 takes MPa to kN/cm² and H*100 takes metres to cm, giving
				// 12·ES·2·numProfilati·J/h³. For example, E 210000, one profile, J 1000 cm⁴ and H
				// 2 m give 12·21000·2·1000/200³ = 63, which the final factor 100 turns into 6300.
				double ES = E / 10;                
				if (ape == null) ape = getApertura();
				if (ape != null) x = 12 * ES * 2 * ape.numProfilati * J / Math.Pow(H * 100, 3) * 100;
				return x;
			}
		}
		public override double calcVt()
		{
			double v = 0;
			if (J == 0) return v;
			// M is calcMe scaled by 1e3, and tau = M·h²/(6·E·J) is a displacement term. That term
			// times ten times calcKa, divided by 1000, gives the force. A zero J returns 0 before
			// any division.
			double M = calcMe() * 1e+3;
			double E_0 = E * 100;			
			double h = H * 100;
			double tau = M * h * h / (6 * E_0 * J);
			double Ka = calcKa() * 10;
			v = tau * Ka / 1000;
			return v;
		}
		public override double getVu()
		{
			return F;
		}
		/// <summary>
		/// Bilinear law: linear with slope F/De up to De, constant F from De to Du, and 0 past Du.
		/// For example, F 50 and De 0.002 give 25 at delta 0.001.
		/// </summary>
		public override double getV(double delta)
		{
			if (delta > Du) return 0;
			else if (delta >= De && delta <= Du) return F;
			else
			{
				double ka = F / De;
				return ka * delta;
			}
		}
		public double calcMe()
		{
			double x = 0;
			// The partial factor comes from the project expression ProgettoAperturaVani.GammaFe.
			// fyk*100 and the final /1000 rescale yield stress times elastic modulus W.
			double csiGamma = csiParser.resolveD(component, "ProgettoAperturaVani.GammaFe");
			double sigma_0 = fyk * 100;
			x = sigma_0 * W / csiGamma / 1000;
			return x;
		}
		public override List<point2D> getVdPoints()
		{
			List<point2D> v = new List<point2D>();
			// These are the three vertices of the curve that getV follows; the drop to zero after
			// Du is not included.
			v.Add(new point2D(0, 0));
			v.Add(new point2D(De, F));
			v.Add(new point2D(Du, F));
			return v;
		}
		public static csiSettoApertura add(csiComponent component, csiMuro muro, double x, double L, double H, csiAperturaMuro ape)
		{
			// Slot 0 of the type supplies the instance, which gets a data row and defaults before
			// name, wall, size and link are set. Only then is it registered with addNewObject. The
			// name is the next free one that starts with the wall name and a dash.
			csiSettoApertura n = (csiSettoApertura)component.getObject(csiTipoObject.SETTOAPERTURA, 0);
			n.createDataRow();
			n.setDefault();
			n.Nome = component.getNextName(csiTipoObject.SETTOAPERTURA, muro.Nome + "-");
			n.Muro = muro.Nome;
			n.setVar("L", L);
			n.setVar("H", H);
			n.Link = ape.getLinkName();
			component.addNewObject(n);
			return n;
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
				// Thickness is the wall's Spessore divided by 100, stored on each read; without a
				// wall the last stored t is returned.
				var m = getMuro();
				if (m == null) return getVarD("t");
				return setVarD("t", m.Spessore / 100);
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
				// Plan area L·t, recomputed and stored on every read.
				return setVarD("A", L * t);
			}
		}
		[SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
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
		[SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
		[Description("Peso della fascia di piano")]
		[Category("C) Carichi")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double P
		{
			get
			{
				return getVarD("P");
			}
		}
		[SdMAttributeAttribute(uSdM.MPa, uSdM.MPa)]
		[Description("Modulo di elasticità normale")]
		[Category("P) Profilati")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double E
		{
			get
			{
				return getVarD("E");
			}
		}
		[SdMAttributeAttribute(uSdM.N_mmq, uSdM.N_mmq)]
		[Description("Tensione di snervamento dell'acciaio")]
		[Category("P) Profilati")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double fyk
		{
			get
			{
				return getVarD("fyk");
			}
		}
		[SdMAttributeAttribute(uSdM.cm4, uSdM.cm4)]
		[Description("Momento di interzia")]
		[Category("P) Profilati")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double J
		{
			get
			{
				return getVarD("J");
			}
		}
		[SdMAttributeAttribute(uSdM.cm3, uSdM.cm3)]
		[Description("Modulo elastico")]
		[Category("P) Profilati")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double W
		{
			get
			{
				return getVarD("W");
			}
		}
		[SdMAttributeAttribute(uSdM.kN, uSdM.kN)]
		[Description("Forza resistente")]
		[Category("R) Resistenza")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double F
		{
			get
			{
				return getVarD("F");
			}
		}
		[SdMAttributeAttribute(uSdM.kNm, uSdM.kNm)]
		[Description("Momento elastico")]
		[Category("R) Resistenza")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Me
		{
			get
			{
				return getVarD("Me");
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
