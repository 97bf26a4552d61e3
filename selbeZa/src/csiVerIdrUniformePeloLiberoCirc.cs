/*
 * Checks uniform free-surface flow in a circular conduit of diameter D and roughness K, building a
 * sezCirc in createSez. The defaults fill D, K and h only where they are zero. A new tipologia
 * supplies D and K. A change of D sets the depth to the full section height before the base recalc
 * derives Q from it.
 */
using System;
using System.ComponentModel;	// DisplayName

namespace selbeZa {
		/// <summary> 
		/// Classe principale delle sezioni circolari </summary>
		public class csiVerIdrUniformePeloLiberoCirc : csiVerIdrUniformePeloLibero {
			/// <summary>
			/// Costruttore </summary>
			public csiVerIdrUniformePeloLiberoCirc(csiComponent component) : base(component, 0) {
			}
			/// <summary>
			/// Costruttore </summary>
			/// <param name="component">componente di appartenenza</param>
			/// <param name="index">indice nella lista</param>
			public csiVerIdrUniformePeloLiberoCirc(csiComponent component, int index) : base(component, index) {
				// This constructor always fills the zero defaults, the three-argument one only
				// when bInit is true, and the single-argument one never.
				init();
			}
			public csiVerIdrUniformePeloLiberoCirc(csiComponent component, int index, bool bInit) : base(component, index) {
				if(bInit) init();
			}
			public override void setDefault() {
					base.setDefault();
					// Values copied from the component's object of this type come after the base
					// defaults; the checks below then fill any that are still zero.
					copyFrom(component.getObject(csiType()));
					Nome = component.getNextName(csiType(), "");
					if(Pendenza == 0) Pendenza = 1;
					if(D == 0)	setVar("D", 0.6);
					if(K == 0)	setVar("K", 70);
					// The default depth follows the diameter: D 0.6 gives h 0.48.
					if(h == 0)	setVar("h", 0.8 * D);
			}
			public override void init() {
				base.init();
				if(D == 0)	setVar("D", 0.6);
				if(K == 0)	setVar("K", 70);
				// If D is not positive, the depth falls back to 0.1.
				if(h == 0)	if(D > 0) setVar("h", 0.8 * D); else setVar("h", 0.1);
			}
			public override string objectName() {
				return "VerIdrUniformePeloLiberoCirc";
			}
			public override int csiType() {
				return 3259;
			}
			public override int getIcon(int mode) {
				return 76;
			}
			/// <summary>
			/// Copia le proprietà </summary>
			public override void copyFrom(csiObject csiObj) {
				base.copyFrom(csiObj);
				csiVerIdrUniformePeloLiberoCirc obj = (csiVerIdrUniformePeloLiberoCirc)csiObj;
				// Copied after the base, so the formula setter's reset of K is overwritten; zero
				// source values leave the current ones in place.
				if(obj.K != 0)	 K = obj.K;
				if(obj.D != 0)	 D = obj.D;
			}
			public override csiActionCommand checkActionCommand(csiActionCommand ac) {
				if(ac.cmd == 1) {
					if(ac.mode == 0 || ac.mode == 1)
						ac.columns = "Nome;Diametro;K;Pendenza;" + "Qmax";
					else if(ac.mode == 2)
						ac.columns = "Nome;Diametro;K;Pendenza;"  + "Qmax;Q;h";
				}
				return ac;
			}
			public override void createSez() {
					sez = new sezCirc(Nome, D, DefNet.getTipoFormula(Formula), K);
			}
			public override bool checkChangeTipologia(string NewTipologia) {
				csiTipologia tip = component.getTipologia(NewTipologia, true);
				// Accepts only a tipologia with a 2D shape, a positive inner diameter and a
				// positive Kgs.
				if(!Object.Equals(tip, null) && tip.Forma2D != null && tip.Forma2D.getDiametroInterno(uSdM_L.m) > 0) 
					if(tip.Forma2D.getDiametroInterno(uSdM_L.m) > 0 && tip.getParameter("Kgs") > 0)
						return true;
				csiActionCommand.ShowMessage(component, this, "Tipologia non corretta");
				return false;
			}
			public override void onChangeTipologia() {
				csiTipologia tip = component.getTipologia(Tipologia, true);
				// D is the inner diameter in meters rounded to 4 decimals and K is Kgs; h and Q
				// are cleared.
				setVar("D", Math.Round(tip.Forma2D.getDiametroInterno(uSdM_L.m), 4));
				setVar("K", tip.getParameter("Kgs"));
				h = 0;
				Q = 0;
			}
			public override void onChangeScabrezza() {
				// Uses setVar, so the K setter's check is not applied.
				setVar("K", DefNet.getDefaultScabrezza(Formula));
			}
			public override bool recalc(string name) {
				if(name.Equals("D")) {
					createSez();		// crea la sezione circolare
					// A new diameter assigns the full height to h through its setter, then recalc
					// proceeds as a depth change and computes Q at that depth.
					h = sez.getHTot();
					return base.recalc("h");
				} else {
					return base.recalc(name);
				}
			}

			#region /// PROPERTIES ///
			[SdMAttribute(uSdM.m, uSdM.yd)]
			[DisplayName("Diametro")]
			[Description("Diametro")]
			[Category("B) Sezione")]
			public double D {
				get { return getVarD("D"); }
				set { setVar("D", value); }
			}
			[DisplayName("Scabrezza")]
			[Description("Coefficiente di scabrezza")]
			[Category("C) Tratto")]
			public double K {
				get { return getVarD("K"); }
				set { 
					// A rejected value is shown as a message and K stays unchanged.
					string msg = DefNet.checkScabrezza(Formula, value); 
					if(!msg.Equals(""))
						csiActionCommand.ShowMessage(component, this, msg);
					else
						setVar("K", value);
				}
			}
			#endregion
			public override void draw(csiDrawMode mode) {
				base.draw(mode);
			}
			}
}
