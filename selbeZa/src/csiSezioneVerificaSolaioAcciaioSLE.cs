/*
 * Computes and stores the serviceability deflection check at one point of a steel floor slab
 * stretch. fill switches the slab between the quasi-permanent and frequent load combinations to
 * read the load and moment for each. It computes permanent and variable deflections from the
 * owning field's loads, the span and the profile's inertia. It then compares them with the slab's
 * limit to set a SI/NO verdict. Results are kept in the variable store through settable
 * properties. The owning section is resolved by name with a fallback to the current section, and
 * drawing places a circle marker at x.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{	
	// ============================================================
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO (SLE)
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO (SLE)
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO (SLE)
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO (SLE)
	// ============================================================

	public class csiSezioneVerificaSolaioAcciaioSLE : selbeZa.csiObject
	{
		const string catPosizione = "B) Posizione";
		const string catSezione = "C) Sezione";
		const string catCarichi = "D) Carichi";
		const string catVerificaTensioni = "V.1) Verifica alle punte tensionali";
		const string catVerificaDeformazione = "V.3) Verifica alla deformazione";
		public csiSezioneVerificaSolaioAcciaioSLE(csiComponent component):base(component){}
		public csiSezioneVerificaSolaioAcciaioSLE(csiComponent component, int index): base(component,index) {init();}
		/// <summary>
		/// The single-argument constructor never calls init; the index overload always does, and
		/// the third overload only when bInit is true.
		/// </summary>
		public csiSezioneVerificaSolaioAcciaioSLE(csiComponent component, int index, bool bInit): base(component,index) {if (bInit) init();}
		public override void setDefault(){
			base.setDefault();
		}
		public override void init(){
			base.init();
		}
		// UTILITY
		public override string objectName(){
			return "SezioneVerificaSolaioAcciaioSLE";
		}
		public override string objectListName(){
			return "SezioniVerificaSolaiAcciaioSLE";
		}
		public override int csiType(){
			return csiComponentModel.cmSezioneVerificaSolaioAcciaioSLE; 
		}
		public override int getIcon(int mode){
			return 1103;
		}
		public override int csiParent(){
			return 595;
		}
		public override string[] csiParentRelation(){
			string[] s = {"Sezione","Nome"};
			return s; 
		}
		
		// FUNZIONI PARTICOLARI
		public csiSezioneSolaioAcciaio getSezione(){
			// Finds the section whose Nome equals Sezione, else falls back to the component's
			// current section; null comes back only when both lookups yield none.
			csiSezioneSolaioAcciaio o = (csiSezioneSolaioAcciaio)component.getObject(csiComponentModel.cmSezioneSolaioAcciaio,"Nome",this.Sezione);
			if (!object.Equals(o,null))	return o;
			else return (csiSezioneSolaioAcciaio)component.getCurrentObject2(csiComponentModel.cmSezioneSolaioAcciaio);
		}
		public void fill(SolaioInAcciaio solaio, int t, double x){
			// Tratto and x are stored before the lookups below, so they persist even when fill
			// returns early.
			this.Tratto = t;
			this.x = Math.Round(x,2);
			csiSezioneSolaioAcciaio s = this.getSezione();
			// Without a section or its field, nothing else is computed and the earlier results
			// stay in place.
			if (s == null) return;
			csiCampoSolaioAcciaio c = s.getCampo();
			if (c == null) return;
			// getQ takes no combination argument, so each read follows the setCombinazione call
			// before it. The quasi-permanent values must therefore be read before switching to
			// frequent, and the slab is left in the frequent combination when fill returns.
			solaio.setCombinazione(tCombinazione.qpermanente);
			double L = solaio.tratti[t-1].L;
			double I = solaio.tratti[t-1].profilato.getIy();
			double E = s.E;
			Q_qp = Math.Round(solaio.getQ(t),2);
			Me_qp = Math.Round(solaio.getInvInfM(t,x,tCombinazione.qpermanente),2);
			// This is the midspan deflection of a uniformly loaded simply supported beam,
			// 5qL^4/(384EI), with q = G1 + G2 from the field. L is scaled by 1000 before the
			// fourth power, so L = 5 gives 5000^4 = 6.25e14. The result does not depend on x, so
			// every point of a stretch gets the same value.
			f_perm = 5 * (c.G1 + c.G2) * Math.Pow(L * 1000,4) / (384*E*I*10000);
			solaio.setCombinazione(tCombinazione.frequente);
			Q_freq = Math.Round(solaio.getQ(t),2);
			Me_freq = Math.Round(solaio.getInvInfM(t,x,tCombinazione.frequente),2);
			// Uses the same formula with the field's variable loads Qk + Qneve + Qvento. f_tot is
			// the plain sum of the two deflections and, like them, is not rounded.
			f_var = 5 * (c.Qk + c.Qneve + c.Qvento) * Math.Pow(L * 1000,4) / (384*E*I*10000);
			f_tot = f_perm + f_var;
			// Both limits take getFlim(t) times 1000 rounded to a whole number; for example,
			// 0.0204 becomes 20.
			flim_var = Math.Round(solaio.getFlim(t) * 1000.0,0); 
			flim_tot = Math.Round(solaio.getFlim(t) * 1000.0,0);
			// Fails with "NO" when either the total or the variable deflection exceeds its limit;
			// a deflection equal to its limit passes with "SI".
			if (f_tot > flim_tot || f_var > flim_var) Ver_def = "NO"; else Ver_def = "SI";
		}
		// PROPRIETA'
		[Browsable(false),System.ComponentModel.Description("Sezione")]
		[Position(1,-1)]
		[RefKey(2,"Sezione.Nome")]
		public string Sezione{
			// Each property stores its value in the variable store under its own name; getter and
			// setter keys must match.
			set{ setVar("Sezione",value); }
			get{ return getVarS("Sezione"); } 
		}
		[SdM(uSdM.m,uSdM.inch),System.ComponentModel.Description("Tratto")]
		[CategoryAttribute(catPosizione)]
		public int Tratto{
			set{ setVar("Tratto",value); }
			get{ return getVarI("Tratto"); }
		}
		[SdM(uSdM.m,uSdM.inch),System.ComponentModel.Description("Ascissa del tratto")]
		[CategoryAttribute(catPosizione)]
		public  double x{
			set{ setVar("x",value); }
			get{ return getVarD("x"); }
		}
		[SdM(uSdM.kN,uSdM.kN),System.ComponentModel.DisplayName("Q freq."),System.ComponentModel.Description("Carico distribuito in condizione frequente")]
		[CategoryAttribute(catCarichi)]
		public  double Q_freq{
			set{ setVar("Q_freq",value); }
			get{ return getVarD("Q_freq"); }
		}
		[SdM(uSdM.kN,uSdM.kN),System.ComponentModel.DisplayName("Q q.p."),System.ComponentModel.Description("Carico distribuito in condizione quasi permanente")]
		[CategoryAttribute(catCarichi)]
		public  double Q_qp{
			set{ setVar("Q_qp",value); }
			get{ return getVarD("Q_qp"); }
		}
		[SdM(uSdM.kNm,uSdM.kNm),System.ComponentModel.DisplayName("Me freq."),System.ComponentModel.Description("Momento di esercizio in condizione frequente")]
		[CategoryAttribute(catVerificaTensioni)]
		public double Me_freq{
			set{ setVar("Me_freq",value); }
			get{ return getVarD("Me_freq"); }
		}
		[SdM(uSdM.kNm,uSdM.kNm),System.ComponentModel.DisplayName("Me quasi permanente"),System.ComponentModel.Description("Momento di esercizio in condizione quasi permanente")]
		[CategoryAttribute(catVerificaTensioni)]
		public double Me_qp{
			set{ setVar("Me_qp",value); }
			get{ return getVarD("Me_qp"); }
		}
		[SdM(uSdM.mm,uSdM.mm),System.ComponentModel.DisplayName("freccia permanente"),System.ComponentModel.Description("freccia per carichi permanenti")]
		[CategoryAttribute(catVerificaDeformazione)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double f_perm{
			set{ setVar("f_perm",value); }
			get{ return getVarD("f_perm"); }
		}
		[SdM(uSdM.mm,uSdM.mm),System.ComponentModel.DisplayName("freccia variabile"),System.ComponentModel.Description("freccia per carichi variabili")]
		[CategoryAttribute(catVerificaDeformazione)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double f_var{
			set{ setVar("f_var",value); }
			get{ return getVarD("f_var"); }
		}
		[SdM(uSdM.mm,uSdM.mm),System.ComponentModel.DisplayName("freccia totale"),System.ComponentModel.Description("freccia totale: freccia permanente + freccia variabile")]
		[CategoryAttribute(catVerificaDeformazione)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double f_tot{
			set{ setVar("f_tot",value); }
			get{ return getVarD("f_tot"); }
		}
		[SdM(uSdM.mm,uSdM.mm),System.ComponentModel.DisplayName("freccia limite variabile"),System.ComponentModel.Description("freccia ammissibile per carichi variabili")]
		[CategoryAttribute(catVerificaDeformazione)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double flim_var{
			set{ setVar("flim_var",value);}
			get{ return getVarD("flim_var"); }
		}
		[SdM(uSdM.mm,uSdM.mm),System.ComponentModel.DisplayName("freccia limite totale"),System.ComponentModel.Description("freccia ammissibile totale")]
		[CategoryAttribute(catVerificaDeformazione)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double flim_tot{
			set{ setVar("flim_tot",value);}
			get{ return getVarD("flim_tot"); }
		}
		[System.ComponentModel.DisplayName("Verifica"),System.ComponentModel.Description("Verifica alla deformazione")]
		[System.ComponentModel.CategoryAttribute(catVerificaDeformazione)]
		public string Ver_def{
			set{ setVar("Ver_def",value);}
			get{ return getVarS("Ver_def"); }
		}

		/// <summary>
		/// Draws the marker on this object's own layer and restores the previous layer at the end.
		/// </summary>
		public override void draw(csiDrawMode mode){
			csiObject sezione = component.getDrawObject(mode.cadView);
			mode.cadView.addLayer(this.getLayerName(mode),csiColor.foreground,0,true);
			string layer = mode.cadView.changeLayer( getLayerName(mode) );
			switch(mode.drawmode){
				case 0:
					mode.cadView.setLink(this.csiType(),this.ID);
					// Mode 0 draws a circle at x unscaled. Modes 1 and 2 draw nothing, so nothing
					// appears in mode 2 even when children are shown.
					mode.cadView.setTooltip("X="+this.x.ToString("0.##"));
				    mode.cadView.addCircle(this.x,0,1);
					break;
				case 1:
					break;
				case 2:
					if (mode.bShowChildreen){
					}
					break;
			}
			// Restores the layer saved before the switch, for every draw mode.
			mode.cadView.changeLayer(layer);
		}
	}
}
