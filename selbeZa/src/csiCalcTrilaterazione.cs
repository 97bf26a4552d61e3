/*
 * Locates an unknown point P from two known points A and B and the measured distances AP and BP.
 * recalc builds points from A's and B's coordinates and passes them with AP and BP to
 * Topo.calcTrilaterazione3. It then stores the returned coordinates as EstP and NordP. init can
 * prefill A, B and P from up to three selected user points, and the Disegna action writes all
 * three back to the drawing as named points.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using Newtonsoft.Json;

namespace selbeZa {
	/* --------------------------- */
	/* -- csiCalcTrilaterazione -- */
	/* --------------------------- */
	public class csiCalcTrilaterazione : csiCalcIntersezione {
		#region scostamento parametri
		#region "D) Lati"
		/// <summary>
		/// Distance from A to P, passed unchanged with BP to Topo.calcTrilaterazione3 at every
		/// recalc.
		/// </summary>
		[SdMAttribute(uSdM.m,uSdM.m)]
		[DisplayName("AP")]
		[Description("Misura del lato AP")]
		[Category("D) Lati")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double AP {
			get { return getVarD("AP"); }
			set { setVar("AP", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("BP")]
		[Description("Misura del lato BP")]
		[Category("D) Lati")]
		[Decimal(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double BP {
			get { return getVarD("BP"); }
			set { setVar("BP", value); }
		}
		#endregion
		#endregion

		#region Nomi delle categorie
		private const string catVerticeA = "B) Vertice A noto";
		private const string catVerticeB = "C) Vertice B noto";
		private const string catLati = "D) Lati";
		private const string catVerticeP = "E) Vertice P incognito";
		#endregion

		#region Nomi degli errori
		private const string errDomain = "Impossibile effettuare il calcolo";
		private const string errData = "Dati non validi";
		private const string errInput = "Input non valido";
		#endregion

		#region CTOR
		/// <summary>
		/// This overload uses index 0 and skips init; the index overload always runs init, and the
		/// bInit overload runs it on request.
		/// </summary>
		public csiCalcTrilaterazione(csiComponent component) : base(component, 0) { }
		public csiCalcTrilaterazione(csiComponent component, int index) : base(component, index) { init(); }
		public csiCalcTrilaterazione(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
		#endregion

		#region Funzioni principali
		public override void setDefault() {
			base.setDefault();
		}
		public override void init() {
			base.init();
			if (component.getAssociateCADView(csiType()) != null) {
				// preinit da selection
				int count = component.getCountSelection("c$");
				// Prefill needs both an associated CAD view and a non-empty selection. The first
				// two selected user points become A and B and the third becomes P, while entries
				// of other types leave that point unchanged.
				if (count > 0) {
					csiObject[] list = component.getSelectionObjects("c$", e_xom.csiUserPnt);
					if (list != null) {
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
							NomeP = list[2].getVarS("Nome");
							setVar("EstP", list[2].getVarD("X"));
							setVar("NordP", list[2].getVarD("Y"));
						}
					}
				}
			}
		}
		#endregion

		public override int getIcon(int mode) {
			return 1155;
		}

		public override string objectName() {
			return "CalcTrilaterazione";
		}

		public override int csiType() {
			return e_xom.csiCalcTrilaterazione;
		}

		#region Comandi varii
		/// <summary>
		/// Returns only these two names to hide and does not call the base implementation.
		/// </summary>
		public override string[] getHideProperties() {
			List<string> names = new List<string>();
			names.AddRange(new string[] { "BAP", "ABP" });
			return names.ToArray();
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			if (base.ExecuteAction(sender, action, param1, param2, param3))
				return true;

			//recupero il tipo di azione
			string key = component.getCommandKey(getCommands(),action); 
			switch (key) {
				case "Disegna":
					// Drawing is delegated to Draw, which does nothing for a null view; the action
					// reports itself handled either way.
					Draw(component.getAssociateCADView(csiType()));
					return true;
			}
			return false;
		}
		/// <summary>
		/// Each of A, B and P is looked up by name: an existing user point is moved to the stored
		/// coordinates, and a missing one is created there and named. All three are then redrawn in
		/// the view's draw mode.
		/// </summary>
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

				// Aggiorno punto P
				csiPuntoTopografico ptP = (csiPuntoTopografico)component.getObject(e_xom.csiUserPnt, "Nome", NomeP);
				if (ptP == null) {
					ptP = csiPuntoTopografico.add(component, "", new point3D(EstP, NordP, 0));
					ptP.Nome = NomeP;
				} else {
					ptP.X = EstP;
					ptP.Y = NordP;
				}

				if (ptA != null && ptB != null && ptP != null) {
					// Disegno punti
					ptA.redraw(cadView.getCsiDrawMode());
					ptB.redraw(cadView.getCsiDrawMode());
					ptP.redraw(cadView.getCsiDrawMode());

					if (LineeCostruzione) {
					}

				}
			}
		}
		public override bool recalc(string name) {
			if (name.Equals("@create")) return true;

			// Post-init per risintonizzare oggetti
			point2D A = new point2D(EstA, NordA);
			point2D B = new point2D(EstB, NordB);
			point2D C = Topo.calcTrilaterazione3(A, B, AP, BP);
			setVar("EstP", C.x);
			setVar("NordP", C.y);
			return true;
		}

		#endregion
	}
}
