/*
 * Adds a third known point C to the intersection calculation and solves point P from A, B, C and
 * the angles BAP and ABP. The index constructor runs init, which pre-fills A, B, C and P from the
 * current selection when a CAD view is associated. recalc writes the solved P into EstP and NordP.
 * The "Disegna" action copies all four points into topographic point objects of the drawing and
 * redraws them.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using Newtonsoft.Json;

namespace selbeZa {
	/* ------------------- */
	/* -- csiCalcPothenot -- */
	/* ------------------- */
	public class csiCalcPothenot : csiCalcIntersezione {

		#region scostamento parametri

		#region "D) PuntoC"
		/// <summary>
		/// Point C has its own keys NomeC, EstC and NordC, next to the A, B and P values inherited
		/// from the base class.
		/// </summary>
		[DisplayName("Nome")]
		[Description("Nome del punto C")]
		[Category(catPuntoC)]
		public string NomeC { get { return getVarS("NomeC"); } set { setVar("NomeC", value); } }

		[SdMAttribute(uSdM.m,uSdM.m)]
		[DisplayName("Est/X")]
		[Description("Coordinata Est/X del punto C")]
		[Category(catPuntoC)]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double EstC { get { return getVarD("EstC"); } set { setVar("EstC", value); } }

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Nord/Y")]
		[Description("Coordinata Nord/Y del punto C")]
		[Category(catPuntoC)]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double NordC { get { return getVarD("NordC"); } set { setVar("NordC", value); } }
		#endregion
		#endregion

		#region Nomi delle categorie
		private const string catPuntoC = "D) Punto C";
		#endregion

		#region CTOR
		/// <summary>
		/// This constructor does not call init, so there is no pre-fill from the selection.
		/// </summary>
		public csiCalcPothenot(csiComponent component) : base(component, 0) { }
		public csiCalcPothenot(csiComponent component, int index) : base(component, index) { init(); }
		#endregion


		#region Funzioni principali
		public override void init() {
			base.init();

			// Pre-fill happens only when a CAD view is associated with this type.
			if (component.getAssociateCADView(csiType())!= null) {
				// preinit da selection
				int count = component.getCountSelection("c$"); 
				if (count > 0) {
					csiObject[] list = component.getSelectionObjects("c$", e_xom.csiUserPnt);
					if (list != null) {
						// The selection order sets the roles: first user point A, second B, third
						// C, fourth P. A slot whose object is not a user point keeps its values,
						// and later slots are still read.
						if (list.Length > 0 && list[0].csiType() == e_xom.csiUserPnt) {
							NomeA = list[0].getVarS("Nome");
							EstA = list[0].getVarD("X");
							NordA = list[0].getVarD("Y");
						}
						if (list.Length > 1 && list[1].csiType() == e_xom.csiUserPnt) {
							NomeB = list[1].getVarS("Nome");
							EstB = list[1].getVarD("X");
							NordB = list[1].getVarD("Y");
						}
						if (list.Length > 2 && list[2].csiType() == e_xom.csiUserPnt) {
							NomeC = list[2].getVarS("Nome");
							EstC = list[2].getVarD("X");
							NordC = list[2].getVarD("Y");
						}
						if (list.Length > 3 && list[3].csiType() == e_xom.csiUserPnt) {
							NomeP = list[3].getVarS("Nome");
							EstP = list[3].getVarD("X");
							NordP = list[3].getVarD("Y");
						}
					}
				}
			}
		}

		public override string objectName() {
			return "CalcPothenot";
		}

		public override int csiType() {
			return e_xom.csiCalcPothenot;
		}
		#endregion

		#region Icone
		public override int getIcon(int mode) {
			return 1160;
		}
		#endregion

		#region Comandi varii
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			// Recupero il tipo di azione
			string key = component.getCommandKey(getCommands(),action); 
			// Only the key "Disegna" is handled here; any other key goes to the base class.
			switch (key) {
				case "Disegna":
					Draw(component.getAssociateCADView(csiType()));
					return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override void Draw(IEdsCADView cadView) {
			if (cadView != null) {
				// Aggiorno punto A
				csiPuntoTopografico ptA = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeA);
				if (ptA == null) {
					ptA = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
					ptA.Nome = NomeA;
				} else {
					ptA.X = EstA;
					ptA.Y = NordA;
				}

				// Aggiorno punto B
				csiPuntoTopografico ptB = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeB);
				if (ptB == null) {
					ptB = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
					ptB.Nome = NomeB;
				} else {
					ptB.X = EstB;
					ptB.Y = NordB;
				}

				// Aggiorno punto C
				csiPuntoTopografico ptC = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeC);
				if (ptC == null) {
					ptC = csiPuntoTopografico.add(component, "", new point3D(EstC, NordC, 0));
					ptC.Nome = NomeC;
				} else {
					ptC.X = EstC;
					ptC.Y = NordC;
				}

				// Aggiorno punto P
				csiPuntoTopografico ptP = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeP);
				if (ptP == null) {
					ptP = csiPuntoTopografico.add(component, "", new point3D(EstP, NordP, 0));
					ptP.Nome = NomeP;
				} else {
					ptP.X = EstP;
					ptP.Y = NordP;
				}

				// All four points are redrawn in the view's current draw mode, and only when all
				// four objects are present.
				if (ptA != null && ptB != null && ptC != null && ptP != null) {
					// Disegno punti
					ptA.redraw(cadView.getCsiDrawMode());
					ptB.redraw(cadView.getCsiDrawMode());
					ptC.redraw(cadView.getCsiDrawMode());
					ptP.redraw(cadView.getCsiDrawMode());

					if (LineeCostruzione) {
					}
				}
			}
		}
		public override bool recalc(string name) {
			// During creation the name "@create" returns true without solving P.
			if (name.Equals("@create")) return true;
			// Post-init per risintonizzare oggetti
			tPoint A = new tPoint(EstA, NordA);
			tPoint B = new tPoint(EstB, NordB);
			tPoint C = new tPoint(EstC, NordC);
			// When the solver yields null, recalc returns false and EstP and NordP keep their
			// previous values.
			tPoint P = Topo.calcPothenot(A, B, C, new tAngle(BAP), new tAngle(ABP));
			if (P == null) return false;
			EstP = P.E();
			NordP = P.N();
			return true;
		}
		#endregion
	}
}
