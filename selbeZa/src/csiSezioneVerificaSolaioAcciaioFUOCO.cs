/*
 * Holds the fire-check result at one point of a steel floor slab section. The values are filled
 * from a SolaioInAcciaio calculation and exposed through read-only properties. fill asks the slab
 * for a fire check at a stretch and abscissa. It then writes the section size, load, moment,
 * shear, peak stresses and a verdict string into the variable store, under the same keys the
 * getters read. The owning section is resolved by name with a fallback to the current section, and
 * the project object by a fixed index. Drawing puts a circle marker at the stored abscissa x on
 * the object's own layer.
 */
using System;

namespace selbeZa
{	
	// ============================================================
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO
	// ============================================================

	public class csiSezioneVerificaSolaioAcciaioFUOCO : selbeZa.csiObject
	{
		/// <summary>
		/// Makes Sezione a closed drop-down in a property grid; the value collection returned here
		/// is null.
		/// </summary>
		private class objStringConverter : System.ComponentModel.StringConverter{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context){
				return true;
			}
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context){
				return true;
			}
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context){
				return null;
			}
		}
		const string catPosizione = "B) Posizione";
		const string catSezione = "C) Sezione";
		const string catCarichi = "D) Carichi";
		const string catSollecitazioni = "S) Sollecitazioni";
		const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
		const string catResistenza = "U) Resistenza";
		const string catVerifica = "V) Verifica";
		/// <summary>
		/// The single-argument constructor never calls init; the index overload always does, and
		/// the third overload only when bInit is true.
		/// </summary>
		public csiSezioneVerificaSolaioAcciaioFUOCO(csiComponent component):base(component){}
		public csiSezioneVerificaSolaioAcciaioFUOCO(csiComponent component, int index): base(component,index) {init();}
		public csiSezioneVerificaSolaioAcciaioFUOCO(csiComponent component, int index, bool bInit): base(component,index) {if (bInit) init();}
		public override void setDefault(){
			base.setDefault();
		}
		public override void init(){
			base.init();
		}
		// UTILITY
		public override string objectName(){
			return "SezioneVerificaSolaioAcciaioFUOCO";
		}
		public override string objectListName(){
			return "SezioniVerificaSolaiAcciaioFUOCO";
		}
		public override int csiType(){
			return csiComponentModel.cmSezioneVerificaSolaioAcciaioFUOCO; 
		}
		public override int getIcon(int mode){
			return 1103;
		}
		public override int csiParent(){
			// The parent is the steel slab section type, linked by pairing this object's Sezione
			// with the parent's Nome.
			return csiComponentModel.cmSezioneSolaioAcciaio;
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
		public csiProgettoSolaioAcciaio getProgetto(){
			// Returns the object of the calculation-project type stored at index 1, cast to the
			// project class; no fallback is tried.
			return (csiProgettoSolaioAcciaio)component.getObject(csiComponentModel.cmCalcoloSolaioAcciaio,1);
		}
		public void fill(SolaioInAcciaio solaio, int t, double x, double xr, double yr){
			// Requests the fire check for stretch t at abscissa x, with xr and yr passed to the
			// slab unchanged. A null result leaves every stored value as it was.
			verStruct ver = solaio.getVerificaFUOCO(t,x,xr,yr);
			if (!object.Equals(ver,null)){
				// Values are written straight through setVar because the properties below have no
				// setters.
				this.setVar("Tratto",t);
				// Rounded to two decimals, so 3.14159 is stored as 3.14; Base, H, Q, M and T are
				// rounded the same way.
				this.setVar("x",Math.Round(x,2));
				// The check section is cast to a rectangular section, and Base and H are taken
				// from its B and H.
				this.setVar("Base",Math.Round(((sezStructRett)ver.sez).B,2));
				this.setVar("H",Math.Round(((sezStructRett)ver.sez).H,2));
				this.setVar("Q",Math.Round(solaio.getQ(t),2));
				this.setVar("M",Math.Round(ver.My,2));
				this.setVar("T",Math.Round(ver.T,2));
				// Sigma uses this.M, which reads back the rounded moment stored just above, so M
				// must be written before this line; likewise T must be written before tau. Both
				// stresses keep four decimals.
				this.setVar("sigma",Math.Round(((sezStructRett)ver.sez).getSigmaMax(this.M),4));
				this.setVar("tau",Math.Round(((sezStructRett)ver.sez).getTauMax(this.T,1),4));
				// Kmod is always stored as 1.
				this.setVar("Kmod",1);
				double fmk = 1;
				double fvk = 1.25;
				this.setVar("fmd",this.Kmod*fmk);
				this.setVar("fvd",this.Kmod*fvk);
				string s = "";
				// Compares the stored stresses with the stored fmd and fvd, and each failing check
				// appends a message. Both failing gives "sigma>fmd tau>fvd". Only shear failing
				// gives " tau>fvd" with a leading space. Passing both gives "sezione verificata".
				if (this.sigma>this.fmd) s += "sigma>fmd";
				if (this.tau>this.fvd) s += " tau>fvd";
				if (s.Equals("")) s = "sezione verificata";
				this.setVar("Verifica",s);
			}
		}
		// PROPRIETA'
		[System.ComponentModel.Browsable(false),System.ComponentModel.Description("Sezione")]
		[Position(1,-1)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(2,"Sezione.Nome")]
		public string Sezione{
			// Every property here is read-only; values reach the store only through setVar, with
			// keys matching these getters.
			get{ return getVarS("Sezione"); } 
		}
		[SdM(uSdM.m,uSdM.inch),System.ComponentModel.Description("Tratto")]
		[System.ComponentModel.CategoryAttribute(catPosizione)]
		public int Tratto{
			get{ return getVarI("Tratto"); }
		}
		[SdM(uSdM.m,uSdM.inch),System.ComponentModel.Description("Ascissa parziale del tratto")]
		[System.ComponentModel.CategoryAttribute(catPosizione)]
		public  double x{
			get{ return getVarD("x"); }
		}
		[SdM(uSdM.cm,uSdM.inch),System.ComponentModel.Description("Base della sezione di verifica")]
		[System.ComponentModel.CategoryAttribute(catSezione)]
		public double Base{
			get{ return getVarD("Base"); }
		}
		[SdM(uSdM.cm,uSdM.inch),System.ComponentModel.Description("Altezza totale della sezione di verifica")]
		[System.ComponentModel.CategoryAttribute(catSezione)]
		public double H{
			get{ return getVarD("H"); }
		}
		[SdM(uSdM.kN_mq,uSdM.kN_mq),System.ComponentModel.Description("Carico distribuito")]
		[System.ComponentModel.CategoryAttribute(catCarichi)]
		public  double Q{
			get{ return getVarD("Q"); }
		}
		[SdM(uSdM.kNm,uSdM.kNm),System.ComponentModel.Description("Momento flettente del calcolo elastico")]
		[System.ComponentModel.CategoryAttribute(catSollecitazioni)]
		public double M{
			get{ return getVarD("M"); }
		}
		[SdM(uSdM.kN,uSdM.kN),System.ComponentModel.Description("Taglio di calcolo elastico")]
		[System.ComponentModel.CategoryAttribute(catSollecitazioni)]
		public double T{
			get{ return getVarD("T"); }
		}
		[SdM(uSdM.N_mmq,uSdM.N_mmq),System.ComponentModel.DisplayName("Sigma"),System.ComponentModel.Description("Sigma in condizione ultima")]
		[System.ComponentModel.CategoryAttribute(catTensioniDeformazioni)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double sigma{
			get{ return getVarD("sigma"); }
		}
		[SdM(uSdM.N_mmq,uSdM.N_mmq),System.ComponentModel.DisplayName("Tau"),System.ComponentModel.Description("Tau in condizione ultima")]
		[System.ComponentModel.CategoryAttribute(catTensioniDeformazioni)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double tau{
			get{ return getVarD("tau"); }
		}
		[System.ComponentModel.DisplayName("Kmod"),System.ComponentModel.Description("Coefficiente di modello in funzione della classe di servizio e della durata del carico")]
		[System.ComponentModel.CategoryAttribute(catResistenza)]
		public double Kmod{
			get{ return getVarD("Kmod"); }
		}
		[SdM(uSdM.N_mmq,uSdM.N_mmq),System.ComponentModel.DisplayName("fmd"),System.ComponentModel.Description("Resistenza di calcolo a sollecitazioni di compressione: kmod*fmk/gammaM")]
		[System.ComponentModel.CategoryAttribute(catResistenza)]
		public double fmd{
			get{ return getVarD("fmd"); }
		}
		[SdM(uSdM.N_mmq,uSdM.N_mmq),System.ComponentModel.DisplayName("fvd"),System.ComponentModel.Description("Resistenza di calcolo a sollecitazioni taglianti: kmod*fvk/gammaM")]
		[System.ComponentModel.CategoryAttribute(catResistenza)]
		public double fvd{
			get{ return getVarD("fvd"); }
		}
		[System.ComponentModel.Description("Verifica sigma<=fmt tau<=fvd")]
		[System.ComponentModel.CategoryAttribute(catVerifica)]
		public string Verifica{
			get{ return getVarS("Verifica"); }
		}

		/// <summary>
		/// Draws the marker on this object's own layer and restores the previous layer at the end.
		/// </summary>
		public override void draw(csiDrawMode mode){
			csiObject sezione = component.getDrawObject(mode.cadView);
			mode.cadView.addLayer(this.getLayerName(mode),csiColor.foreground,0,true);
			// changeLayer returns the layer that was active, which the last line switches back to.
			string layer = mode.cadView.changeLayer( getLayerName(mode) );
			switch(mode.drawmode){
				case 0:
					mode.cadView.setLink(this.csiType(),this.ID);
					// Mode 0 places the circle at x unscaled. Mode 2 draws only when children are
					// shown and multiplies x by 100, so x = 1.2 is drawn at 120.
					mode.cadView.setTooltip("X="+this.x.ToString("0.##"));
				    mode.cadView.addCircle(this.x,0,1);
					break;
				case 1:
					break;
				case 2:
					if (mode.bShowChildreen){
						mode.cadView.setLink(this.csiType(),this.ID);
						mode.cadView.setTooltip("X="+ExtStrings.ToString(this.x, 2) + " M=" + ExtStrings.ToString(this.M, 2) + " T=" + ExtStrings.ToString(this.T, 2));
						mode.cadView.addCircle(this.x*100,0,1);
					}
					break;
			}
			// Restores the saved layer for every draw mode.
			mode.cadView.changeLayer(layer);
		}
	}
}
