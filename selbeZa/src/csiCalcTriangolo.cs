/*
 * Solves a plane triangle ABC from one of five combinations of known sides and angles, keeping
 * every value in the variable store behind getVar/setVar rather than in fields. recalc picks a
 * solver from the Input string, and the solver fills in the missing sides and angles. recalc then
 * derives area, perimeter and vertex coordinates from those values, with A fixed and AC laid along
 * the east axis. Angles are in gon, and each conversion to radians multiplies by π/200. init can
 * prefill the vertices from up to three selected user points, and the Disegna action writes the
 * vertices back as named points and redraws them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using Newtonsoft.Json;

namespace selbeZa {
	/* --------------------- */
	/* -- csiCalcTriangolo -- */
	/* --------------------- */
	public class csiCalcTriangolo : csiCalcObject {
		#region scostamento variabili
		#region "A) Generale"
		/// <summary>
		/// Makes the property grid offer Input as a closed drop-down list of the _ListofInput
		/// strings, since the values are marked exclusive; any other property gets no list.
		/// </summary>
		private class objStringConverter : StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				if (context.PropertyDescriptor.Name.Equals("Input"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofInput);
				return null;
			}
		}
		/// <summary>
		/// Input modes in the order recalc tests them, and index 0 (three sides) is the default
		/// that init writes. The strings are compared literally, so a stored object whose text no
		/// longer matches an entry reaches no solver.
		/// </summary>
		public static string[] _ListofInput = new string[] { "AB,BC,AC", "AB,BC,b", "AB,BC,a", "AB,a,b", "AB,a,c" };

		[DisplayName("Tipo inserimento")]
		[Description("Parametri di input:\nAB,BC,b: due lati + angolo compreso\nAB,a,c: un lato + 2 angoli non adiacenti")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Input { get { return getVarS("Input"); } set { setVar("Input", value); } }

		#endregion

		#region "B) VerticeA"
		// A è il vertice non adiacente ad un lato noto
		[DisplayName("Nome")]
		[Description("Nome del vertice A")]
		[Category("B) Vertice A")]
		public string NomeA { get { return getVarS("NomeA"); } set { setVar("NomeA", value); } }

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Est/X")]
		[Description("Coordinata Est/X del vertice A")]
		[Category("B) Vertice A")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double EstA { get { return getVarD("EstA"); } set { setVar("EstA", value); } }

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Nord/Y")]
		[Description("Coordinata Nord/Y del vertice A")]
		[Category("B) Vertice A")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double NordA { get { return getVarD("NordA"); } set { setVar("NordA", value); } }

		/// <summary>
		/// Angle at vertex A in gon (200 for a straight angle), as every solver and recalc convert
		/// it with π/200.
		/// </summary>
		[SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
		[DisplayName("Angolo")]
		[Description("Lettura dell'angolo in A")]
		[Category("B) Vertice A")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double AngoloA { get { return getVarD("AngoloA"); } set { setVar("AngoloA", value); } }
		#endregion

		#region "C) VerticeB"
		[DisplayName("Nome")]
		[Description("Nome del vertice B")]
		[Category("C) Vertice B")]
		public string NomeB { get { return getVarS("NomeB"); } set { setVar("NomeB", value); } }

		/// <summary>
		/// recalc overwrites this coordinate and NordB from A, AB and AngoloA, so a typed value is
		/// replaced at the next recalculation.
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Est/X")]
		[Description("Coordinata Est/X del vertice B")]
		[Category("C) Vertice B")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double EstB { get { return getVarD("EstB"); } set { setVar("EstB", value); } }

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Nord/Y")]
		[Description("Coordinata Nord/Y del vertice B")]
		[Category("C) Vertice B")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double NordB { get { return getVarD("NordB"); } set { setVar("NordB", value); } }

		[SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
		[DisplayName("Angolo")]
		[Description("Lettura dell'angolo in B")]
		[Category("C) Vertice B")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double AngoloB { get { return getVarD("AngoloB"); } set { setVar("AngoloB", value); } }
		#endregion

		#region "D) VerticeC"
		[DisplayName("Nome")]
		[Description("Nome del vertice C")]
		[Category("D) Vertice C")]
		public string NomeC { get { return getVarS("NomeC"); } set { setVar("NomeC", value); } }

		/// <summary>
		/// recalc resets C to A shifted east by AC, so typed values here do not survive a
		/// recalculation.
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Est/X")]
		[Description("Coordinata Est/X del vertice C")]
		[Category("D) Vertice C")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double EstC { get { return getVarD("EstC"); } set { setVar("EstC", value); } }

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Nord/Y")]
		[Description("Coordinata Nord/Y del vertice C")]
		[Category("D) Vertice C")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double NordC { get { return getVarD("NordC"); } set { setVar("NordC", value); } }

		[SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
		[DisplayName("Angolo")]
		[Description("Lettura dell'angolo in C")]
		[Category("D) Vertice C")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double AngoloC { get { return getVarD("AngoloC"); } set { setVar("AngoloC", value); } }
		#endregion

		#region "E) Lati"
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("AB")]
		[Description("Misura del lato AB")]
		[Category("E) Lati")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double AB { get { return getVarD("AB"); } set { setVar("AB", value); } }

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("BC")]
		[Description("Misura del lato BC")]
		[Category("E) Lati")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double BC { get { return getVarD("BC"); } set { setVar("BC", value); } }

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("AC")]
		[Description("Misura del lato AC")]
		[Category("E) Lati")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double AC { get { return getVarD("AC"); } set { setVar("AC", value); } }
		#endregion

		#region "A) Generale"
		/// <summary>
		/// Read-only; recalc writes it as ½·AB·BC·sin(AngoloB). For sides 3, 4, 5 this gives
		/// 0.5·3·4·sin(100 gon) = 6.
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Area")]
		[Description("Area")]
		[Category("A) Generale")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Area { get { return getVarD("Area"); } }

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Perimetro")]
		[Description("Perimetro")]
		[Category("A) Generale")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Perimetro { get { return getVarD("Perimetro"); } }
		#endregion

		#endregion

		#region Nomi delle categorie
		private const string catVerticeA = "B) Vertice A";
		private const string catVerticeB = "C) Vertice B";
		private const string catVerticeC = "D) Vertice C";
		private const string catLati = "E) Lati";
		private const string catCalcolo = "F) Calcolo";
		#endregion

		#region Nomi degli errori
		private const string errDomain = "Impossibile effettuare il calcolo";
		private const string errData = "Dati non validi";
		private const string errInput = "Input non valido";
		#endregion

		#region CTOR
		/// <summary>
		/// This overload uses index 0 and skips init, so nothing is prefilled; the index overload
		/// always runs init, and the bInit overload runs it on request.
		/// </summary>
		public csiCalcTriangolo(csiComponent component) : base(component, 0) { }
		public csiCalcTriangolo(csiComponent component, int index) : base(component, index) { init(); }
		public csiCalcTriangolo(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
		#endregion

		#region Funzioni principali
		public override void setDefault() {
			base.setDefault();
		}
		public override void init() {
			base.init();
			IEdsCADView cadView = component.getAssociateCADView(csiType());
			if (cadView != null) {
				// preinit da selection
				int count = component.getCountSelection("c$");
				// Up to three selected user points become A, B and C in selection order, and an
				// entry of another type leaves that vertex unchanged. Input is then forced to
				// three sides, and the sides are taken from geometry.calcDist on the stored
				// coordinates, so that recalc can solve the angles.
				if (count > 0) {
					csiObject[] list = component.getSelectionObjects("c$", e_xom.csiUserPnt);
					if (list != null) {
						if (list.Length > 0 && list[0].csiType() == e_xom.csiUserPnt) {
							setVar("NomeA", list[0].getVarS("Nome"));
							setVar("EstA", list[0].getVarD("X"));
							setVar("NordA", list[0].getVarD("Y"));
						}
						if (list.Length > 1 && list[1].csiType() == e_xom.csiUserPnt) {
							setVar("NomeB", list[1].getVarS("Nome"));
							setVar("EstB", list[1].getVarD("X"));
							setVar("NordB", list[1].getVarD("Y"));
						}
						if (list.Length > 2 && list[2].csiType() == e_xom.csiUserPnt) {
							setVar("NomeC", list[2].getVarS("Nome"));
							setVar("EstC", list[2].getVarD("X"));
							setVar("NordC", list[2].getVarD("Y"));
						}
					}
					setVar("Input", _ListofInput[0]);
					setVar("AB", geometry.calcDist(EstA, NordA, EstB, NordB));
					setVar("BC", geometry.calcDist(EstB, NordB, EstC, NordC));
					setVar("AC", geometry.calcDist(EstA, NordA, EstC, NordC));
				}
			} else {
				// Without a CAD view, an empty or "0" Input would match none of recalc's modes, so
				// it is reset to three sides; any other stored value is kept.
				if (Input.Equals("") || Input.Equals("0")) setVar("Input", _ListofInput[0]);
			}
		}

		public override string objectName() {
			return "CalcTriangolo";
		}

		public override int csiType() {
			return e_xom.csiCalcTriangolo;
		}
		#endregion

		#region Icone
		public override int getIcon(int mode) {
			return 1155;
		}
		#endregion

		#region comandi custom
		public override Dictionary<string, csiActionCommand> getCommands() {
			Dictionary<string, csiActionCommand> list = base.getCommands();
			if (list == null) list = new Dictionary<string, csiActionCommand>();

			// Disegna is offered only with an associated CAD view. Its command number is
			// list.Count + 1, for example 3 when the base returned two commands.
			if (component.getAssociateCADView(csiType()) != null) {
				csiActionCommand cmd;
				cmd = new csiActionCommand(component, this);
				cmd.bSend2obj = true;
				cmd.cmd = list.Count + 1;
				cmd.icon = 1058;
				cmd.ot_type = this.csiType();
				cmd.title = "Disegna";
				cmd.bDataEditView = true;
				cmd.bDataListView = true;
				list.Add(cmd.title, cmd);
			}
			return list;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			if (base.ExecuteAction(sender, action, param1, param2, param3))
				return true;

			string key = component.getCommandKey(getCommands(), action);
			switch (key) {
				// Reloads vertex coordinates from user points with matching names, and a name with
				// no point leaves that vertex as it is. This case leaves the switch and returns
				// false, unlike Disegna.
				case "Aggiorna":
					csiPuntoTopografico ptA = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeA);
					if (ptA != null) {
						EstA = ptA.X;
						NordA = ptA.Y;
					}
					csiPuntoTopografico ptB = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeB);
					if (ptB != null) {
						EstB = ptB.X;
						NordB = ptB.Y;
					}
					csiPuntoTopografico ptC = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeC);
					if (ptC != null) {
						EstC = ptC.X;
						NordC = ptC.Y;
					}
					break;

				// For each vertex, the user point is found by name and moved, or created at the
				// vertex coordinates and named. The points are then redrawn in the view's draw
				// mode. The action returns true even without a CAD view.
				case "Disegna":
					IEdsCADView cadView = component.getAssociateCADView(csiType());
					if (cadView != null) {
						// Aggiorno punto A
						csiPuntoTopografico ptTriA = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeA);
						if (ptTriA == null) {
							ptTriA = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
							ptTriA.Nome = NomeA;
						} else {
							ptTriA.X = EstA;
							ptTriA.Y = NordA;
						}

						// Aggiorno punto B
						csiPuntoTopografico ptTriB = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeB);
						if (ptTriB == null) {
							ptTriB = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
							ptTriB.Nome = NomeB;
						} else {
							ptTriB.X = EstB;
							ptTriB.Y = NordB;
						}

						// Aggiorno punto C
						csiPuntoTopografico ptTriC = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeC);
						if (ptTriC == null) {
							ptTriC = csiPuntoTopografico.add(component, "", new point3D(EstC, NordC, 0));
							ptTriC.Nome = NomeC;
						} else {
							ptTriC.X = EstC;
							ptTriC.Y = NordC;
						}

						if (ptTriA != null && ptTriB != null && ptTriC != null) {
							ptTriA.redraw(cadView.getCsiDrawMode());
							ptTriB.redraw(cadView.getCsiDrawMode());
							ptTriC.redraw(cadView.getCsiDrawMode());
						}

					}
					return true;
			}
			return false;
		}
		public override bool recalc(string name) {
			if (name.Equals("@create")) return true;

			// Recalc input
			if (Input.Equals(_ListofInput[0])) calc3L();
			else if (Input.Equals(_ListofInput[1])) calc2L_Acompreso();
			else if (Input.Equals(_ListofInput[2])) calc2L_Aadiacente();
			else if (Input.Equals(_ListofInput[3])) calc1L_Aadiacenti();
			else if (Input.Equals(_ListofInput[4])) calc1L_Anonadiacenti();
			else {
				csiActionCommand.ShowMessage(component, this, "Selezionare il tipo di input");
				return true;
			}

			// Recalc area
			setVar("Area", 0.5 * AB * BC * Math.Sin(AngoloB * Math.PI / 200));

			// Recalc peri
			setVar("Perimetro", AC + AB + BC);

			// Recalc punti 
			EstB = EstA + AB * Math.Cos(AngoloA * Math.PI / 200);
			// B is placed at distance AB from A in direction AngoloA, counted from the east axis.
			// With A=(0,0), AB=3 and AngoloA≈59.0334 gon, cos=0.6 and sin=0.8 give B=(1.8, 2.4).
			NordB = NordA + AB * Math.Sin(AngoloA * Math.PI / 200);

			// C lies on the east axis at distance AC from A, so the angle at A opens from AC to
			// AB. For AC=5, C=(5, 0), and the B–C distance is sqrt(3.2²+2.4²)=4, which equals BC.
			EstC = EstA + AC;
			NordC = NordA;

			return true;
		}

		/// <summary>
		/// Law of cosines for all three angles, with each cosine checked against [-1, 1] before
		/// Acos, since sides that cannot close a triangle push it outside that range. For sides 3,
		/// 4, 5: cosA=(25+9-16)/30=0.6 gives 59.0334 gon, cosB=0 gives 100 gon, and cosC=0.8 gives
		/// 40.9666 gon, summing to 200. A side that is not positive skips the solver without a
		/// message.
		/// </summary>
		public void calc3L() {
			if (AC > 0 && AB > 0 && BC > 0) {
				// Teorema di Carnot
				try {
					double dCosA = (AC * AC + AB * AB - BC * BC) / (2 * AC * AB);
					if (dCosA < -1 || dCosA > 1) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					AngoloA = Math.Acos(dCosA) * 200 / Math.PI;

					double dCosB = (BC * BC + AB * AB - AC * AC) / (2 * BC * AB);
					if (dCosB < -1 || dCosB > 1) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					AngoloB = Math.Acos(dCosB) * 200 / Math.PI;

					double dCosC = (BC * BC + AC * AC - AB * AB) / (2 * BC * AC);
					if (dCosC < -1 || dCosC > 1) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					AngoloC = Math.Acos(dCosC) * 200 / Math.PI;
				} catch {
					csiActionCommand.ShowMessage(component, this, errDomain);
				}
			}
		}
		/// <summary>
		/// Two sides with the included angle B: AC comes from the law of cosines, then A and C
		/// follow as in calc3L. For AB=3, BC=4 and AngoloB=100 gon, AC=sqrt(9+16-0)=5.
		/// </summary>
		public void calc2L_Acompreso() {
			if (AB > 0 && BC > 0 && AngoloB > 0) {
				// Teorema di Carnot
				try {
					AC = Math.Sqrt(BC * BC + AB * AB - 2 * BC * AB * Math.Cos(AngoloB * Math.PI / 200));

					double dCosA = (AC * AC + AB * AB - BC * BC) / (2 * AC * AB);
					if (dCosA < -1 || dCosA > 1) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					AngoloA = Math.Acos(dCosA) * 200 / Math.PI;

					double dCosC = (BC * BC + AC * AC - AB * AB) / (2 * BC * AC);
					if (dCosC < -1 || dCosC > 1) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					AngoloC = Math.Acos(dCosC) * 200 / Math.PI;
				} catch {
					csiActionCommand.ShowMessage(component, this, errDomain);
				}
			}
		}
		/// <summary>
		/// AB, BC and angle A, which lies opposite BC: the law of sines gives sin C = AB/BC·sin A.
		/// Asin returns only angles up to 100 gon, so only the triangle with acute C is produced. B
		/// is what remains of 200 and must be positive. Example: sin A=0.8 gives sin C=0.6,
		/// C≈40.9666, B≈100 and AC=5.
		/// </summary>
		public void calc2L_Aadiacente() {
			if (AB > 0 && BC > 0 && AngoloA > 0) {
				// Teorema dei seni
				try {
					double dSinC = (AB / BC) * Math.Sin(AngoloA * Math.PI / 200);
					if (dSinC < -1 || dSinC > 1) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					AngoloC = Math.Asin(dSinC) * 200 / Math.PI;
					AngoloB = 200 - AngoloA - AngoloC;
					if (AngoloB <= 0) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					// Teorema di Carnot
					AC = Math.Sqrt(BC * BC + AB * AB - 2 * BC * AB * Math.Cos(AngoloB * Math.PI / 200));
				} catch {
					csiActionCommand.ShowMessage(component, this, errDomain);
				}
			}
		}
		/// <summary>
		/// AB with both adjacent angles: C = 200 − A − B must be positive, then BC = AB·sin A / sin
		/// C and AC follows from the law of cosines. With AB=3, A≈59.0334 and B=100: C≈40.9666,
		/// BC=3·0.8/0.6=4 and AC=5.
		/// </summary>
		public void calc1L_Aadiacenti() {
			if (AB > 0 && AngoloA > 0 && AngoloB > 0) {
				try {
					AngoloC = 200 - AngoloA - AngoloB;
					if (AngoloC <= 0) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					BC = AB * Math.Sin(AngoloA * Math.PI / 200) / Math.Sin(AngoloC * Math.PI / 200);
					AC = Math.Sqrt(BC * BC + AB * AB - 2 * BC * AB * Math.Cos(AngoloB * Math.PI / 200));

				} catch {
					csiActionCommand.ShowMessage(component, this, errDomain);
				}
			}
		}
		/// <summary>
		/// AB with angle A and the opposite angle C. BC comes from the law of sines before B = 200
		/// − A − C is checked, then AC comes from the law of cosines. An exception here is not
		/// shown as a message but thrown as a new Exception carrying errDomain.
		/// </summary>
		public void calc1L_Anonadiacenti() {
			if (AB > 0 && AngoloA > 0 && AngoloC > 0) {
				try {
					BC = AB * Math.Sin(AngoloA * Math.PI / 200) / Math.Sin(AngoloC * Math.PI / 200);
					AngoloB = 200 - AngoloA - AngoloC;
					if (AngoloB <= 0) {
						csiActionCommand.ShowMessage(component, this, errDomain);
						return;
					}
					AC = Math.Sqrt(BC * BC + AB * AB - 2 * BC * AB * Math.Cos(AngoloB * Math.PI / 200));
				} catch {
					throw new Exception(errDomain);
				}
			}
		}
		#endregion
	}
}
