/*
 * Holds one result row of a floor section calculation, with its position (Progressiva, Tratto,
 * Ascissa), its actions and its envelope values all kept in the component's variable store.
 * Sezione stores the parent section's name. getSezione resolves that parent by name, or falls back
 * to the component's current object of the parent type, and checkActionCommand and ExecuteAction
 * both go through it. checkActionCommand picks the list title, columns and mode from the parent's
 * Combinazione, while ExecuteAction recomputes the parent and asks it for the results chosen in a
 * ViewOption. Building a ViewOption rewrites the static choice lists on csiSezioneSolaio from the
 * project's standard, so every user of those lists sees the new contents.
 */
using System;

namespace selbeZa {
	#region csiSezioneCalcoloSolaioLC
	public class csiSezioneCalcoloSolaioLC : csiObject {
		public const string catGenerale = "A) Calcolo";
		public const string catCalcolo = "C) Calcolo";
		public const string catInviluppo = "I) Inviluppo";

		#region costruttori
		/// <summary>
		/// Builds the object on an existing component without running init, unlike the two
		/// constructors below.
		/// </summary>
		public csiSezioneCalcoloSolaioLC(csiComponent component)
			: base(component) {
		}
		public csiSezioneCalcoloSolaioLC(csiComponent component, int index)
			: base(component, index) {
			init();
		}
		/// <summary>
		/// With bInit false the base constructor still binds the index, but init is skipped, so the
		/// caller decides when defaults are read.
		/// </summary>
		public csiSezioneCalcoloSolaioLC(csiComponent component, int index, bool bInit)
			: base(component, index) {
			if (bInit) init();
		}
		#endregion
		public override void setDefault() {
			base.setDefault();
		}
		public override void init() {
			base.init();
		}
		public override string objectName() {
			return "SezioneCalcoloSolaioLC";
		}
		public override string objectListName() {
			return "SezioniCalcoloSolaiLC";
		}
		public override int csiType() {
			return 440;
		}
		public override int getIcon(int mode) {
			return 181;
		}
		/// <summary>
		/// The parent type number returned here is the same one getSezione searches for, and
		/// csiParentRelation pairs this row's Sezione with the parent's Nome.
		/// </summary>
		public override int csiParent() {
			return 439;
		}
		public override string[] csiParentRelation() {
			return new string[2] { "Sezione", "Nome" };
		}
		#region estrattori
		/// <summary>
		/// Looks the parent up by name first; when no section carries the stored name, it falls
		/// back to whichever object of the parent type is current in the component, which may also
		/// be null.
		/// </summary>
		public csiSezioneSolaioLC getSezione() {
			csiSezioneSolaioLC cba1 = (csiSezioneSolaioLC)component.getObject(439, "Nome", Sezione);
			if (!object.Equals(cba1, null)) return cba1;
			return (csiSezioneSolaioLC)component.getCurrentObject2(439);
		}
		#endregion
		#region checkActionCommand

		/// <summary>
		/// Only command 1 is adjusted; any other command, or a missing parent, returns ac exactly
		/// as it came in.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac) {
			if (ac.cmd == 1) {
				csiSezioneSolaioLC cba = getSezione();
				if (!object.Equals(cba, null)) {
					// Combinazione 4 or 5 selects the ultimate-limit-state layout (mode 1, ten
					// columns); every other value takes the else branch.
					if (cba.Combinazione == 4 || cba.Combinazione == 5) {
						//Inviluppo SLU
						if (cba.Combinazione == 4)
							ac.title = "Inviluppo SLU-U";
						else if (cba.Combinazione == 5)
							ac.title = "Inviluppo SLU-Us";

						// Each name in the list is a property declared below, so renaming one of
						// those properties breaks this column list.
						ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
						ac.mode = 1;
					} else {
						//Inviluppo SLE
						if (cba.Combinazione == 1) ac.title = "Inviluppo SLE-Qp";
						else if (cba.Combinazione == 2) ac.title = "Inviluppo SLE-F";
						else if (cba.Combinazione == 3) ac.title = "Inviluppo SLE-R";

						ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
						ac.mode = 2;
					}
				}
			}
			return ac;
		}
		#endregion

		/// <summary>
		/// The argument is cast straight to ViewOption, so any other type throws here, before
		/// anything is computed; the method returns true even when no parent was found or the
		/// results could not be read.
		/// </summary>
		public override bool ExecuteAction(object csiViewOptionObject) {
			ViewOption viewOption = (ViewOption)csiViewOptionObject;
			csiSezioneSolaioLC cba = getSezione();
			if (!object.Equals(cba, null)) {
				// The parent is recalculated first, so the results fetched next come from a fresh
				// model.
				cba.calculate();
				try {
					// Condizione is text from the view's list, e.g. "2" becomes 2; text that is
					// not a number throws inside the try and ends in the message below.
					cba.getRisultatiDiCalcolo(viewOption.comb, Convert.ToInt16(viewOption.Condizione));
				} catch {
					csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
				}
			}
			return true;
		}

		#region property
		/// <summary>
		/// Hidden from the property grid; getSezione matches this value against the parent's Nome.
		/// </summary>
		[System.ComponentModel.Browsable(false), System.ComponentModel.Description("Sezione"),
			System.ComponentModel.Category("A) Calcolo"), Position(1, -1), RefKey(2, "Sezione.Nome")]
		public string Sezione {
			get { return getVarS("Sezione"); }
			set { setVar("Sezione", value); }
		}

		/// <summary>
		/// draw uses this value as the x coordinate of the marker.
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.inch), System.ComponentModel.Description("Progressiva"),
		 System.ComponentModel.Category("C) Calcolo"), Position(2, -1)]
		public double Progressiva {
			get { return getVarD("Progressiva"); }
			set { setVar("Progressiva", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.inch), System.ComponentModel.Description("Tratto"), System.ComponentModel.Category("C) Calcolo")]
		public int Tratto {
			get { return getVarI("Tratto"); }
			set { setVar("Tratto", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.inch), System.ComponentModel.Description("Ascissa"), System.ComponentModel.Category("C) Calcolo")]
		public double Ascissa {
			get { return getVarD("Ascissa"); }
			set { setVar("Ascissa", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.inch), System.ComponentModel.Description("Posizione"),
		 System.ComponentModel.Category("C) Calcolo"), Position(0, -1)]
		public int Posizione {
			get { return getVarI("Posizione"); }
			set { setVar("Posizione", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento"),
		System.ComponentModel.Category("C) Calcolo"), Position(0, -1)]
		public double Momento {
			get { return getVarD("Momento"); }
			set { setVar("Momento", value); }
		}

		[SdMAttribute(uSdM.kN, uSdM.kN), System.ComponentModel.Description("Taglio"),
		System.ComponentModel.Category("C) Calcolo"), Position(0, -1)]
		public double Taglio {
			get { return getVarD("Taglio"); }
			set { setVar("Taglio", value); }
		}

		[SdMAttribute(uSdM.cmq, uSdM.cmq), System.ComponentModel.Description("Area di ferro inferiore"), System.ComponentModel.Category("C) Calcolo")]
		public double Afi {
			get { return getVarD("Afi"); }
			set { setVar("Afi", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Inviluppo inferiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double InvInf {
			get { return getVarD("InvInf"); }
			set { setVar("InvInf", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento resistente del cls inferiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double MrcInf {
			get { return getVarD("MrcInf"); }
			set { setVar("MrcInf", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento resistente del ferro inferiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double MrfInf {
			get { return getVarD("MrfInf"); }
			set { setVar("MrfInf", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento ultimo inferiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double MuInf {
			get { return getVarD("MuInf"); }
			set { setVar("MuInf", value); }
		}

		[SdMAttribute(uSdM.cmq, uSdM.cmq), System.ComponentModel.Description("Area di ferro superiore"), System.ComponentModel.Category("C) Calcolo")]
		public double Afs {
			get { return getVarD("Afs"); }
			set { setVar("Afs", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Inviluppo superiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double InvSup {
			get { return getVarD("InvSup"); }
			set { setVar("InvSup", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento resistente del cls superiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double MrcSup {
			get { return getVarD("MrcSup"); }
			set { setVar("MrcSup", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento resistente del ferro superiore"),	System.ComponentModel.Category("I) Inviluppo")]
		public double MrfSup {
			get { return getVarD("MrfSup"); }
			set { setVar("MrfSup", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento ultimo superiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double MuSup {
			get { return getVarD("MuSup"); }
			set { setVar("MuSup", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento traslato inferiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double InvInfTU {
			get { return getVarD("InvInfTU"); }
			set { setVar("InvInfTU", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento traslato superiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double InvSupTU {
			get { return getVarD("InvSupTU"); }
			set { setVar("InvSupTU", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento traslato inferiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double MomTraslInf {
			get { return getVarD("MomTraslInf"); }
			set { setVar("MomTraslInf", value); }
		}

		[SdMAttribute(uSdM.kNm, uSdM.kNm), System.ComponentModel.Description("Momento traslato superiore"), System.ComponentModel.Category("I) Inviluppo")]
		public double MomTraslSup {
			get { return getVarD("MomTraslSup"); }
			set { setVar("MomTraslSup", value); }
		}

		[SdMAttribute(uSdM.kN, uSdM.kN), System.ComponentModel.Description("Taglio massimo"), System.ComponentModel.Category("I) Inviluppo")]
		public double TMax {
			get { return getVarD("TMax"); }
			set { setVar("TMax", value); }
		}
		#endregion

		/// <summary>
		/// Draws this row as a small circle on its own layer, and puts the previously active layer
		/// back afterwards.
		/// </summary>
		public override void draw(csiDrawMode mode) {
			csiObject obj = component.getDrawObject(mode.cadView);
			// changeLayer returns the layer that was active, which is kept and restored at the end
			// so that later drawing is not left on this object's layer.
			mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
			string oldLayer = mode.cadView.changeLayer(objectName());
			if (mode.drawmode == 0) {
				mode.cadView.setLink(csiType(), ID);
				// With the "0.##" format a Progressiva of 2.5 shows as "X=2.5" and a Progressiva
				// of 3 as "X=3".
				mode.cadView.setTooltip("X=" + Progressiva.ToString("0.##"));
				mode.cadView.addCircle(Progressiva, 0.0, 1.0);
			} else if (mode.drawmode == 2) {
				// In drawmode 2 the marker appears only when child objects are being shown; other
				// drawmodes draw nothing.
				if (mode.bShowChildreen) {
					mode.cadView.setLink(csiType(), ID);
					mode.cadView.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2) + " M=" + ExtStrings.ToString(Momento, 2) + " T=" + ExtStrings.ToString(Taglio, 2));
					// Here Progressiva is multiplied by 100, so a value of 2.5 is drawn at x =
					// 250, while drawmode 0 above draws it at 2.5.
					mode.cadView.addCircle(Progressiva * 100, 0.0, 1.0);
				}
			}
			mode.cadView.changeLayer(oldLayer);
		}

		#region ViewOption
		/// <summary>
		/// Options object for ExecuteAction; its constructor also fills the shared combination and
		/// condition lists that its two string properties choose from.
		/// </summary>
		public class ViewOption {
			csiComponent component = null;
			public ViewOption(csiComponent component) {
				this.component = component;
				string cmd = csiParser.resolve(component, "Progetto.Normativa");

				// A standard whose text starts with "DM96" leaves a single "Ultima" entry; any
				// other standard gets five entries, from quasi-permanent through seismic ultimate.
				if (cmd.StartsWith("DM96")) {
					csiSezioneSolaio._ListofCombinazioni = new string[1];
					csiSezioneSolaio._ListofCombinazioni[0] = "Ultima";
				} else {
					csiSezioneSolaio._ListofCombinazioni = new string[5];
					csiSezioneSolaio._ListofCombinazioni[0] = "Quasi permanente";
					csiSezioneSolaio._ListofCombinazioni[1] = "Frequente";
					csiSezioneSolaio._ListofCombinazioni[2] = "Rara";
					csiSezioneSolaio._ListofCombinazioni[3] = "Ultima";
					csiSezioneSolaio._ListofCombinazioni[4] = "Ultima sismica";
				}

				// With cond = 2 the array has three slots, and the loop fills them with "1", "2"
				// and "3".
				int cond = 2;
				csiSezioneSolaio._ListofCondizioni = new string[cond + 1];
				for (int i = 1; i <= csiSezioneSolaio._ListofCondizioni.Length; i++)
					csiSezioneSolaio._ListofCondizioni[i - 1] = i.ToString();

				// Both choices start on the first entry of their freshly built lists.
				Combinazione = csiSezioneSolaio._ListofCombinazioni[0];
				Condizione = csiSezioneSolaio._ListofCondizioni[0];
			}

			/// <summary>
			/// Declares a fixed, exclusive list of standard values but returns null as the
			/// collection itself.
			/// </summary>
			class objStringConverter : System.ComponentModel.StringConverter {
				public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
					return true;
				}
				public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
					return true;
				}
				public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
					return null;
				}
			}

			[System.ComponentModel.Description("Combinazione"),
			 System.ComponentModel.TypeConverter(typeof(objStringConverter)), System.ComponentModel.Category("D) Calcolo")]
			public string Combinazione { get; set; }
			[System.ComponentModel.Description("Condizione"),
			 System.ComponentModel.TypeConverter(typeof(objStringConverter)), System.ComponentModel.Category("D) Calcolo")]
			public string Condizione { get; set; }

			/// <summary>
			/// Hidden from the grid; ExecuteAction passes this number to the parent section as the
			/// combination.
			/// </summary>
			[System.ComponentModel.Browsable(false)]
			public int comb {
				get {
					// A lookup result of 0 is turned into 1, so comb is never 0; every other
					// result passes through unchanged.
					int i = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
					if (i == 0) return 1;
					return i;
				}
			}
		} 
		#endregion
	} 
	#endregion
}
