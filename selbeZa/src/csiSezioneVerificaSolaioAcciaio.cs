/*
 * Represents one check point on a steel floor slab section and stores its position, internal
 * forces, stresses, strengths and pass/fail verdict strings as named variables through setVar and
 * the getVar family. The owning section is found by matching Sezione against the section's Nome,
 * falling back to the component's current section. Both the click handler and ExecuteAction work
 * on that section. On click, the action command's title, mode and column list are rewritten from
 * the section's load combination; on execution, the section is recalculated and its results
 * fetched. Drawing places a circle marker at the point's progressive distance on its own layer.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{	
	// ============================================================
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO
	// SEZIONE VERIFICA SOLAIO IN ACCIAIO
	// ============================================================

	public class csiSezioneVerificaSolaioAcciaio : selbeZa.csiObject
	{
		/// <summary>
		/// Makes Sezione a closed drop-down in a property grid: standard values are reported as
		/// supported and exclusive, while the value collection returned here is null.
		/// </summary>
		private class objStringConverter : StringConverter{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context){
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){
				return true;
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context){
				return null;
			}
		}
		const string catVerifica = "V) Verifica";
		/// <summary>
		/// The single-argument constructor never calls init. The index overload always calls it,
		/// and the third overload calls it only when bInit is true.
		/// </summary>
		public csiSezioneVerificaSolaioAcciaio(csiComponent component):base(component){}
		public csiSezioneVerificaSolaioAcciaio(csiComponent component, int index): base(component,index) {init();}
		public csiSezioneVerificaSolaioAcciaio(csiComponent component, int index, bool bInit): base(component,index) {if (bInit) init();}
		public override void setDefault(){
			base.setDefault();
		}
		public override void init(){
			base.init();
		}
		// costanti
		const string catVerificaTens = "V.1) Verifica alle punte di tensione";
		const string catVerificaRes = "V.2) Verifica alla resistenza ultima";
		const string catVerificaDef = "V.4) Verifica alla deformazione";
		// UTILITY
		public override string objectName(){
			return "SezioneVerificaSolaioAcciaio";
		}
		public override string objectListName(){
			return "SezioniVerificaSolaiAcciaio";
		}
		public override int csiType(){
			return csiComponentModel.cmSezioneVerificaSolaioAcciaio; 
		}
		public override int getIcon(int mode){
			return 1103;
		}
		public override int csiParent(){
			return csiComponentModel.cmSezioneSolaioAcciaio;
		}
		public override string[] csiParentRelation(){
			// Pairs this object's Sezione with the parent's Nome, the same pair that getSezione
			// uses for its lookup.
			string[] s = {"Sezione","Nome"};
			return s; 
		}
		
		// FUNZIONI PARTICOLARI
		public csiSezioneSolaioAcciaio getSezione(){
			// Looks up the section whose Nome equals Sezione. If none matches, the component's
			// current section is used instead, so a point with an empty or unmatched Sezione still
			// resolves to some section. Null comes back only when that fallback also yields none.
			csiSezioneSolaioAcciaio o = (csiSezioneSolaioAcciaio)component.getObject(csiComponentModel.cmSezioneSolaioAcciaio,"Nome",this.Sezione);
			if (!object.Equals(o,null))	return o;
			else return (csiSezioneSolaioAcciaio)component.getCurrentObject2(csiComponentModel.cmSezioneSolaioAcciaio);
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac){
			// Only click commands are altered, and only when a section is found; every other
			// command is returned untouched. The branch is picked by a case-sensitive substring of
			// the incoming title, tested in the order tensioni, resistenza, fessurazione,
			// deformazione, so the first keyword found wins.
			if (ac.cmd == csiActionCommand.cmdOnClick) {
				csiSezioneSolaioAcciaio s = this.getSezione();
				if (!object.Equals(s,null)) {
					if (ac.title.Contains("tensioni")) {
						// The section's combination picks the new title and a mode number from 1
						// to 7. If the combination matches none of a branch's cases, title and
						// mode keep their incoming values.
						if (s.Combinazione == csiSezioneSolaioAcciaio.cSLE_C_Permanente){
							ac.title = "Tensioni SLE-C.Permanente";
							ac.mode = 1;
						}else if (s.Combinazione == csiSezioneSolaioAcciaio.cSLE_C_Rara){
							ac.title = "Tensioni SLE-C.Rara";
							ac.mode = 2;
						}
						// The semicolon-separated column keys are set whenever the keyword
						// matched, even when no combination case matched above.
						ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;sf;sc;VerSigma";
					} else if (ac.title.Contains("resistenza")) {
						if (s.Combinazione == csiSezioneSolaioAcciaio.cSLU_C_Ultima){
							ac.title = "Resistenza SLU-C.Ultima";
							ac.mode = 3;
						}else if (s.Combinazione == csiSezioneSolaioAcciaio.cSLU_C_UltimaSismica){
							ac.title = "Resistenza SLU-C.Ultima sismica";
							ac.mode = 4;
						}
						ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;Mu;Ks;VerMu;VerTlim";
					} else if (ac.title.Contains("fessurazione")) {
						if (s.Combinazione == csiSezioneSolaioAcciaio.cSLE_C_Permanente){
							ac.title = "Fessurazione SLE-C.Permanente";
							ac.mode = 5;
						}else if (s.Combinazione == csiSezioneSolaioAcciaio.cSLE_C_Frequente){
							ac.title = "Fessurazione SLE-C.Frequente";
							ac.mode = 6;
						}
						ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;wlim;wk;VerWlim";
					} else if (ac.title.Contains("deformazione")) {
						if (s.Combinazione == csiSezioneSolaioAcciaio.cSLE_C_Permanente){
							ac.title = "Deformazioni SLE-C.Permanente";
							ac.mode = 7;
						}
						ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;flim;f;VerDef";
					}
				}
			}
			return ac;
		}
		/// <summary>
		/// Runs calculate on the owning section and then fetches its results, in that order, on
		/// every execution.
		/// </summary>
		public override bool ExecuteAction(object csiViewOptionObject){
			csiSezioneSolaioAcciaio s = this.getSezione();
			if (!object.Equals(s,null)) {
				s.calculate();
				try{
					// Any exception while fetching the results is caught and reported to the user
					// as a message instead of being propagated; exceptions from calculate are not
					// caught here.
					s.getRisultatiDiCalcolo(1,Convert.ToInt16(1));
				}catch{
					csiActionCommand.ShowMessage(component,this,"Impossibile recuperare i risultati");
				}
			}
			// Returns true in every case, including when no section was found and nothing ran.
			return true;
		}
		// PROPRIETA'
		[Browsable(false),Description("Sezione")]
		[CategoryAttribute("A) Generale")]
		[Position(1,-1)]
		[TypeConverter(typeof(objStringConverter))]
		[RefKey(2,"Sezione.Nome")]
		public string Sezione{
			// Values live in the object's variable store under the key "Sezione". Every property
			// in this class follows the same pattern, so each getter key must match its setter key
			// exactly.
			set{ setVar("Sezione",value); }
			get{ return getVarS("Sezione"); } 
		}
		[SdM(uSdM.m,uSdM.inch),Description("Progressiva")]
		[CategoryAttribute("D) Calcolo")]
		[Position(2,-1)]
		public double Progressiva{
			set{ setVar("Progressiva",value); }
			get{ return getVarD("Progressiva"); } 
		}
		[SdM(uSdM.m,uSdM.inch),Description("Tratto")]
		[CategoryAttribute("D) Calcolo")]
		public int Tratto{
			set{ setVar("Tratto",value); }
			get{ return getVarI("Tratto"); }
		}
		[SdM(uSdM.m,uSdM.inch),Description("Ascissa")]
		[CategoryAttribute("D) Calcolo")]
		public double Ascissa{
			set{ setVar("Ascissa",value); }
			get{ return getVarD("Ascissa"); }
		}
		[SdM(uSdM.m,uSdM.inch),Description("Posizione")]
		[CategoryAttribute("D) Calcolo")]
		[Position(0,-1)]
		public int Posizione{
			set{ setVar("Posizione",value); }
			get{ return getVarI("Posizione"); }
		}
		// ALTRE PROPRIETA'
		[SdM(uSdM.m,uSdM.inch),Description("Base della sezione di verifica")]
		[CategoryAttribute(catVerifica)]
		public double Base{
			set{ setVar("Base",value); }
			get{ return getVarD("Base"); }
		}
		[SdM(uSdM.m,uSdM.inch),Description("Altezza della sezione di verifica")]
		[CategoryAttribute(catVerifica)]
		public double H{
			set{ setVar("H",value); }
			get{ return getVarD("H"); }
		}
		[SdM(uSdM.m,uSdM.inch),Description("Larghezza del travetto")]
		[CategoryAttribute(catVerifica)]
		public double b{
			set{ setVar("b",value); }
			get{ return getVarD("b"); }
		}
		[SdM(uSdM.m,uSdM.inch),Description("Spessore della soletta")]
		[CategoryAttribute(catVerifica)]
		public double s{
			set{ setVar("s",value); }
			get{ return getVarD("s"); }
		}
		[SdM(uSdM.kNm,uSdM.kNm),Description("Momento")]
		[CategoryAttribute("D) Calcolo")]
		public double M{
			set{ setVar("M",value); }
			get{ return getVarD("M"); }
		}
		[SdM(uSdM.kN,uSdM.kN),Description("Taglio")]
		[CategoryAttribute("D) Calcolo")]
		public double T{
			set{ setVar("T",value); }
			get{ return getVarD("T"); }
		}
		[SdM(uSdM.kN_mq,uSdM.kN_mq),Description("Tau")]
		[CategoryAttribute(catVerificaRes)]
		public double tau{
			set{ setVar("tau",value); }
			get{ return getVarD("tau"); }
		}
		[SdM(uSdM.kNm,uSdM.kNm),Description("Mu")]
		[CategoryAttribute(catVerificaRes)]
		public double Mu{
			set{ setVar("Mu",value); }
			get{ return getVarD("Mu"); }
		}
		[Description("Ks")]
		[CategoryAttribute(catVerificaRes)]
		public double Ks{
			set{ setVar("Ks",value); }
			get{ return getVarD("Ks"); }
		}
		[SdM(uSdM.kN,uSdM.kN),Description("Tlim")]
		[CategoryAttribute(catVerificaRes)]
		public double Tlim{
			set{ setVar("Tlim",value);}
			get{ return getVarD("Tlim"); }
		}
		[SdM(uSdM.cm,uSdM.cm),Description("flim")]
		[CategoryAttribute(catVerificaDef)]
		public double flim{
			set{ setVar("flim",value);}
			get{ return getVarD("flim"); }
		}
		[SdM(uSdM.cm,uSdM.cm),Description("f")]
		[CategoryAttribute(catVerificaDef)]
		public double f{
			set{ setVar("f",value);}
			get{ return getVarD("f"); }
		}
		[Description("Momento ultimo")]
		[CategoryAttribute(catVerificaRes)]
		public string VerMu{
			set{ setVar("VerMu",value);}
			get{ return getVarS("VerMu"); }
		}
		[Description("Taglio limite")]
		[CategoryAttribute(catVerificaRes)]
		public string VerTlim{
			set{ setVar("VerTlim",value);}
			get{ return getVarS("VerTlim"); }
		}
		[Description("Sigma")]
		[CategoryAttribute(catVerificaTens)]
		public string VerSigma{
			set{ setVar("VerSigma",value);}
			get{ return getVarS("VerSigma"); }
		}
		[Description("f")]
		[CategoryAttribute(catVerificaDef)]
		public string VerDef{
			set{ setVar("VerDef",value);}
			get{ return getVarS("VerDef"); }
		}

		/// <summary>
		/// Draws the point's marker on its own layer, created in the foreground colour, and
		/// switches back to the previous layer at the end.
		/// </summary>
		public override void draw(csiDrawMode mode){
			csiObject sezione = component.getDrawObject(mode.cadView);
			mode.cadView.addLayer(this.getLayerName(mode),csiColor.foreground,0,true);
			// changeLayer returns the layer that was active; it is kept so the last line can
			// switch back, otherwise later drawing would land on this point's layer.
			string layer = mode.cadView.changeLayer( getLayerName(mode) );
			switch(mode.drawmode){
				// Mode 0 links the circle to this object and places it at Progressiva unscaled,
				// with a tooltip showing it to at most two decimals. Mode 1 draws nothing.
				case 0:
					mode.cadView.setLink(this.csiType(),this.ID);
					mode.cadView.setTooltip("X="+this.Progressiva.ToString("0.##"));
				    mode.cadView.addCircle(this.Progressiva,0,1);
					break;
				case 1:
					break;
				case 2:
					// Mode 2 draws only when child objects are shown and multiplies Progressiva by
					// 100, so a point at 2.5 is drawn at 250. Its tooltip adds Ascissa, M and T.
					if (mode.bShowChildreen){
						mode.cadView.setLink(this.csiType(),this.ID);
						mode.cadView.setTooltip("X="+ExtStrings.ToString(this.Progressiva, 2) +"/"+ExtStrings.ToString(this.Ascissa, 2) + " M=" + ExtStrings.ToString(this.M, 2) + " T=" + ExtStrings.ToString(this.T, 2));
						mode.cadView.addCircle(this.Progressiva*100,0,1);
					}
					break;
			}
			// Restores the layer saved before the switch, for every draw mode.
			mode.cadView.changeLayer(layer);
		}
	}
}
