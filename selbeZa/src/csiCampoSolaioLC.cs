/*
 * Models a floor span of joists with infill blocks and a top slab, taking joist spacing, joist
 * width, joist height and slab height from the tagged parameters of the assigned typology.
 * Self-weight is built from those dimensions with fixed unit weights, and the load analysis adds
 * three fixed non-structural loads. The cross-section drawing shows the outline plus one hatched
 * rectangle per joist bay. A lattice-girder name is chosen through a selection editor, and the
 * list of girder names is kept in a static array that every instance shares and each init
 * refreshes.
 */
namespace selbeZa
{
	using System;
	using System.Windows;
	using System.ComponentModel.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using DocumentFormat.OpenXml;
	using DocumentFormat.OpenXml.Drawing;
	using DocumentFormat.OpenXml.Packaging;
	using DocumentFormat.OpenXml.Presentation;
	using A=DocumentFormat.OpenXml.Drawing;
	using DocumentFormat.OpenXml.Office2010.ExcelAc;
	using DocumentFormat.OpenXml.Wordprocessing;

	/// <summary>
	///		ES:"2. CAMPO"
	/// </summary>
	public class csiCampoSolaioLC : csiCampoSolaio
	{

		#region ------------------ PROPRETY

		/// <summary>
		/// Spacing, joist width and slab height read 0 when no typology is assigned.
		/// </summary>
		[SdM(uSdM.cm, uSdM.inch), Description("Interasse travetto"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double B
		{
			get { csiTipologia tp = getTipologia(); return Object.Equals(tp, null) ? 0 : tp.getParameter(csiTag.It); }
		}		

		[SdM(uSdM.cm, uSdM.inch), Description("Larghezza travetto"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double bo
		{
			get { csiTipologia tp = getTipologia(); return Object.Equals(tp, null) ? 0 : tp.getParameter(csiTag.Lt); }
		}

		[SdM(uSdM.cm, uSdM.inch), Description("Altezza soletta/cappa"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Hs
		{
			get { csiTipologia tp = getTipologia(); return Object.Equals(tp, null) ? 0 : tp.getParameter(csiTag.Hc); }
		}
		
		[Description("Traliccio"), Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))
			, Category("F) Armature")]
		public string Traliccio
		{
			get { return getVarS("Traliccio"); }
			set { setVar("Traliccio", value); }
		}

		#endregion ------------------ PROPRETY

		/// <summary>
		/// Shared by every instance and refilled by each init from the "Nome" values of the
		/// lattice-girder typologies.
		/// </summary>
		public static string[] _ListofTralicci;

		#region --------------- RUNTIME	

		public csiCampoSolaioLC(csiComponent component)										: base(component) { }
		public csiCampoSolaioLC(csiComponent component, int index)							: base(component, index) { init(); }
		public csiCampoSolaioLC(csiComponent component, int index, bool bInit)				: base(component, index) {if (bInit)init(); }

		public override void setDefault()
		{			
			base.setDefault();
		}

		public override void init()
		{
			base.init();
			_ListofTralicci = component.fillStringList(_ListofTralicci, csiConst.ot_TipTralicci, "Nome", "Categoria", "Tralicci", true);
		}

		public override string objectName() { return "CampoSolaioLC"; }
		public override String objectListName() { return "CampiSolaioLC"; }
		public override string getName() { return Nome; }
		public override int csiType()
		{
			return csiConst.ot_SolaioCampoLC;
		}

		public override string find(object sender, string varname, string value)
		{
			// Only the lattice-girder field opens the typology selector, limited to category
			// 'Materiali.solai.tralicci'. A cancelled selection returns an empty name, and any
			// other field keeps the value passed in.
			if (varname.Equals(cnt.Traliccio))
			{
				csiTipologia sl = csiActionCommand.SelectByListEditor(component.getCmpBase(cnt.tipologie), this,"Seleziona tipologia", csiConst.ot_TipTralicci,"Categoria='Materiali.solai.tralicci'", true, component.getCmpArchivio(cnt.tipologie), false) as csiTipologia;	
				if (!Object.Equals(sl, null))
					return sl.Nome;
				else
					return "";
			}
			return value;
		}
		
		public override double getLuce(uSdM_L u)
		{
			double[] d = geometry.calcDim(this.loadCoords(0));
			if (d != null)
			{
				// When metres are requested the first calcDim dimension is divided by 100, so 450
				// becomes 4.5; any other unit returns it unchanged, and a null calcDim result
				// gives 0.
				if (u == uSdM_L.m)
					return d[0] /100.0;
				else
					return d[0];
			}
			else
				return 0;
		}

		public override double getPesoProprio()
		{
			double pp = 0;
			// Fixed unit weights: 8 for the infill band, 25 for the slab and the joists.
			double yCLS = 8;
			double yLat = 25;

			csiTipologia tp = getTipologia();
			if(Object.Equals(tp,null)) return pp;

			//It=cm,hc=cm,Lt=cm,h=cm, Srett=m2/m, Ssez =mc/ml, Istsez=m4, Ystr = cm	
			double It = tp.getParameter(csiTag.It)/100.0;
			double Lt = tp.getParameter(csiTag.Lt)/100.0;
			double h = tp.getParameter(csiTag.Ht)/100.0;
			double hc = tp.getParameter(csiTag.Hc)/100.0;

			// A zero spacing is replaced by 0.5 m.
			if (It == 0)
				It = .5;				//Set max dimension if 0

			double Ip = It - Lt;										//Dist fra i travetti	m
			double m = 1 / It;											//numero di travetti						
			double n = (1 - m * Lt) / Ip;								//numero di tavelle

			// Sums infill, slab and joists per square metre. Example: It 50, Lt 10, Ht 20 and Hc 4
			// (cm) give Ip 0.4, m 2 and n 2, so pp = 2·0.08·8 + 0.04·25 + 2·0.02·25 = 1.28 + 1.0 +
			// 1.0 = 3.28.
			pp = n * (1.0 * Ip * h) * yCLS + 1.0 * hc * yLat + m * (1.0 * Lt * h) * yLat;

			return pp;			
		}


		public override void createAnalisiCarichi(string tipo)
		{
			// Clears the default-linked loads first and then adds only fixed values; nothing added
			// here depends on the typology.
			component.clearData(csiConst.ot_SolaioAnCar, csiConst.Link, csiCaricoElementare.LinkDefault);
			csiTipologia tp = getTipologia();		

			//CarichiPermanenti nn strutturali
			csiCaricoElementare.add(component,"pavimentazione", 0.4, csiCaricoElementare.LinkDefault );				
			csiCaricoElementare.add(component,"malta di allettamento 2cm a 19kN/mc", 0.38, csiCaricoElementare.LinkDefault );				
			csiCaricoElementare.add(component,"intonaco 1.5cm a 19kN/mc", 0.285, csiCaricoElementare.LinkDefault );				
		}

		public override double[] getDimCalcSezione()
		{
			csiTipologia tp = getTipologia();			//It=cm,hc=cm,Lt=cm,h=cm, Srett=m2/m, Ssez =mc/ml, Istsez=m4, Ystr = cm	
			// The order is Ht, It, Lt, Hc, each in the units the typology stores.
			return new double[4]{tp.getParameter(csiTag.Ht), tp.getParameter(csiTag.It), tp.getParameter(csiTag.Lt), tp.getParameter(csiTag.Hc)};
		}

		#endregion --------------- RUNTIME

		#region public static add
		public static csiCampoSolaioLC add(csiComponent component)
		{
			// Same creation order as the other spans: data row, then defaults, then registration.
			csiCampoSolaioLC sl = new csiCampoSolaioLC(component);									//The object						
			sl.createDataRow();
			sl.setDefault();
			component.addNewObject(sl);

 			return sl;
		}
		#endregion

		#region draw
		public override void drawSezioneTrasversale(csiDrawMode mode)
		{
			// The reference point comes from the span's floor level rather than from the span
			// itself.
			csiRifInfo p1 = getRif(getObjPiano());						//Riferimento del piano del campo
			double[] dim = geometry.calcDim(loadCoords(mode.drawmode));	//Dimensioni minime , estreme?
			double Lx = dim[0];											//Lughezza (0) e altezza (1) 

			mode.cadView.setTooltip(objectName() + Nome);
			mode.cadView.setLink(csiType(), ID);
			double w = mode.cadView.getPenWidth();
			mode.cadView.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
			mode.cadView.polyline3DAdd(p1.x + this.getX(mode.drawmode) + 0, 0, 0);							
			mode.cadView.polyline3DAdd(p1.x + this.getX(mode.drawmode) + Lx, 0, 0);
			mode.cadView.polyline3DAdd(p1.x + this.getX(mode.drawmode) + Lx, H, 0);
			mode.cadView.polyline3DAdd(p1.x + this.getX(mode.drawmode) + 0, H, 0);						
			mode.cadView.polyline3DEnd(true);
			mode.cadView.setPenWidth(w);

			// Each bay rectangle is as wide as the gap B − bo and as tall as the part below the
			// slab, H − Hs.
			double b = B - bo;
			double h = H - Hs;
			// The loop runs while i ≤ n, so it draws the whole-number part of Lx/B rectangles,
			// each starting at (i−1)·B. For example, Lx 450 and B 50 give 9 rectangles at 0, 50,
			// …, 400, and a B of 0 draws none.
			double n = B > 0 ? Lx/B : 0;
			for (int i = 1; i <= n; i++)
			{
				mode.cadView.addRectangle(csiColor.byLayer, "//", p1.x + this.getX(mode.drawmode) + (i-1)* B , 0, b,h, 0);
			}
		}
		#endregion


	}
}
