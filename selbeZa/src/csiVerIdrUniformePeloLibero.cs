/*
 * Models a uniform-flow, free-surface hydraulic check on a section held in sez, with inputs and
 * results kept as named object variables through getVarD and setVar. Subclasses supply the
 * geometry by overriding createSez, and recalc, getChartData and draw call it before reading sez.
 * recalc derives Q from the depth h, or h from Q, at slope Pendenza/100, and updateUniforme then
 * fills the derived results. calcola_scala_deflusso and getChartData sample the section at fixed
 * depth steps to build the rating table and the h-Q curve. The Tipologia, Formula and Pendenza
 * setters run their checks and change hooks, which subclasses refine.
 */
using System;
using System.ComponentModel;	// DisplayName

namespace selbeZa {
			/// <summary> 
			/// Verifica Idraulica a Moto Uniforme con Pelo Libero 
			/// </summary>
		public class csiVerIdrUniformePeloLibero : csiObject {
			public const string catGenerale = "A) Generale";
			public const string catSezione  = "B) Sezione";
			public const string catTratto   = "C) Tratto";
			public const string catVerifica = "D) Verifica";
			public const string catMotoUniforme = "E) Moto uniforme";
			/// <summary>
			/// Section geometry used by every hydraulic calculation; it stays null unless an
			/// override of createSez assigns it, because the base createSez does nothing.
			/// </summary>
			public sezIdr sez = null;
			/// <summary>
			/// Costruttore </summary>
			public csiVerIdrUniformePeloLibero(csiComponent component) : base(component, 0) {
			}
			/// <summary>
			/// Costruttore </summary>
			/// <param name="component">componente di appartenenza</param>
			/// <param name="index">indice nella lista</param>
			public csiVerIdrUniformePeloLibero(csiComponent component, int index) : base(component, index) {
			}
			/// <summary>
			/// Inizializza l'oggetto </summary>
			public override void setDefault() {
					base.setDefault();
					// Copies the values of the component's object of this type, then replaces
					// Nome, Formula and Pendenza; setting Formula also runs onChangeScabrezza.
					copyFrom(component.getObject(csiType()));
					Nome = component.getNextName(csiType(), "");
					Formula = DefNet._ListofFormula[0];
					// Pendenza is a percentage, so 1 becomes a slope of 0.01 m/m wherever it is
					// divided by 100.
					Pendenza = 1;
			}
			public override bool isSingle() {
					// True when the model extension contains hydrocalc or mapps; the same test
					// hides Tipologia in getHideProperties.
					if(component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps"))
							return true;
					else
						return false;
			}
			public override bool extendedProperties() {
				return false;
			}
			public override int getArchivioMode(string key) {
				// Every key gets the same archive mode from the component.
				return component.dbmTipologie;
			}
			public override csiCheck getCheck(checkMode mode) {
				if(mode == checkMode.insert) {
					// On insert the name must not be used by another object of this type and must
					// not be empty; the duplicate test runs first.
					if(component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
					if(Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
					csiCheck.getTrue();
				} else if(mode == checkMode.verify){
					// Verify and chart modes both reject a zero slope; every other mode passes.
					if(Pendenza == 0) return csiCheck.getFalse("Pendenza nulla");
				} else if(mode == checkMode.chart){
					if(Pendenza == 0) return csiCheck.getFalse("Pendenza nulla");
					return csiCheck.getTrue();
				}
				return csiCheck.getTrue();
			}
			/// <summary>
			/// Copia le proprietà </summary>
			public override void copyFrom(csiObject csiObj) {
				base.copyFrom(csiObj);
				// The cast throws InvalidCastException when the source is not this type or a
				// subclass of it.
				csiVerIdrUniformePeloLibero obj = (csiVerIdrUniformePeloLibero)csiObj;
				Link		= obj.Link;
				Nome		= obj.Nome;
				// Values are copied through the property setters, so Tipologia is kept only if
				// checkChangeTipologia accepts it (never in this base class), Pendenza only inside
				// its range and h only from 0 to the current Htot.
				Tipologia	= obj.Tipologia;
				Formula		= obj.Formula;
				Pendenza	= obj.Pendenza;
				h			= obj.h;
				Q			= obj.Q;
			}
			/// <summary>
			/// Restituisce la rapprentazione della tabella </summary>
			public override string printObject(int mode) {
				// Rebuilds the rating table before printing, so the printout matches the current
				// inputs.
				calcola_scala_deflusso();
				return base.printObject(mode);
			}
			public override string find(object sender, string varname, string value) {
				if(varname.Equals("Tipologia")) {
					// Opens a picker over the component's tipologie list; when nothing is chosen
					// the text "(non assegnato)" is returned instead of a name.
					csiTipologia tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", 208, "", true);
					if(!object.Equals(tip, null))
						return tip.Nome;
					else
						return "(non assegnato)";
				} else {
					// Other properties keep the value they already had.
					return value;
				}
			}
			public override string[] getHideProperties() {
				System.Collections.Generic.List<string> props = new System.Collections.Generic.List<string>();
				if(component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps")) props.Add("Tipologia");
				return props.ToArray();
			}
			public override string[] getChartList() {
				return new string[] { "h-Q" };
			}
			public override csiChartData getChartData(csiChartMode mode) {
				csiChartData cd = null;
				// Rebuilds the geometry; without a section there is no chart.
				createSez();
				if(object.Equals(sez, null)) return null;
				double hTrat = sez.getHTot();
				cd = new csiChartData();
				if(mode.mode == 1) {
					cd.Title = "Scala Deflusso h-Q";
					csiSeriesDataChart csd = new csiSeriesDataChart("Q-h", "Q[mc/s]", "h/H", csiChartType.Line);
					// Depth steps of 0.01 m; the int cast truncates, so the last point is at or
					// just below the full height.
					int steps = (int)(hTrat / 0.01);
					for(int step = 1; step <= steps; step++) {
						double d = Math.Round(step * 0.01, 4);
						// Each point plots the discharge at depth d against the filling ratio
						// d/hTrat, so d 0.3 on a 0.6 section gives 0.5.
						double q_cedevole = sez.getQu(d, Pendenza / 100);
						csd.addPoint(Math.Round(q_cedevole, 4), d / hTrat);
					}
					cd.addSeries(csd);
				}
				// Any mode other than 1 returns chart data with no series.
				return cd;
			}
			public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands() {
				System.Collections.Generic.Dictionary<string, csiActionCommand> dict;
				dict = base.getCommands();
				// Base commands are kept; Dictionary.Add throws if a title added below already
				// exists among them.
				if(object.Equals(dict, null)) dict = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

				csiActionCommand csiAC;
				csiAC = new csiActionCommand(component, this);
				csiAC.cmd = 12;
				csiAC.ot_type	= csiType();
				csiAC.objID		= ID;
				csiAC.title		= "Scala di Deflusso - Grafico";
				csiAC.icon		= 250;
				csiAC.bDataEditView = true;
				csiAC.bCADView = true;
				csiAC.bDataListView	= true;
				dict.Add(csiAC.title, csiAC);

				csiAC = new csiActionCommand(component, this);
				// The table command takes the next number after those already present: 11 base
				// commands plus the graph command give 13.
				csiAC.cmd = dict.Count + 1;
				csiAC.bSend2obj = true;
				csiAC.ot_type	= csiType();
				csiAC.objID		= ID;
				csiAC.title		= "Scala di Deflusso - Tabella";
				csiAC.icon		= 345;
				csiAC.bDataEditView = true;
				csiAC.bCADView = true;
				csiAC.bDataListView	= true;
				dict.Add(csiAC.title, csiAC);

				csiAC = new csiActionCommand(component, this);
				// Command 1 in mode 2 is the list whose columns subclasses set in
				// checkActionCommand.
				csiAC.cmd = 1;
				csiAC.bRO		= true;
				csiAC.ot_type	= csiType();
				csiAC.objID		= ID;
				csiAC.mode		= 2;
				csiAC.title		= "Verifiche";
				csiAC.menu_group = "Verifiche";
				csiAC.icon		= getIcon(0);
				csiAC.bDataListView	= true;
				csiAC.bNoObjAction = true;
				csiAC.bListAction = true;
				dict.Add(csiAC.title, csiAC);

				// The draw command is left out only for hydrocalc models; mapps models still get
				// it.
				if(!component.getModelExt().Contains("hydrocalc")) {
					csiAC = new csiActionCommand(component, this);
					csiAC.cmd		= 5;		// draw
					csiAC.ot_type	= csiType();
					csiAC.objID		= ID;
					csiAC.icon		= 1058;
					csiAC.bDataEditView = true;
					csiAC.bDataListView	= true;
					csiAC.title		= "Disegna";
					dict.Add(csiAC.title, csiAC);
				}

				return dict;
			}
			public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
				// Rebuilds the command list to turn the action number into its title key, so the
				// numbering must match getCommands.
				string key = component.getCommandKey(getCommands(), action);
				if(key.Contains("Tabella")) {
					try {
						// Errors while building the table are ignored so the editor still opens,
						// possibly with a partial or empty table.
						calcola_scala_deflusso();
					} catch {
					}
					csiActionCommand.ShowListEditor(component, this, 3196, "Scala di deflusso", true);
					return true;
				} else {
					return base.ExecuteAction(sender, action, param1, param2, param3);
				}
			}
				/// <summary>
				/// Crea la sezione </summary>
			public virtual void createSez() {
			}
			/// <summary>
			/// Aggiunge i risultati alla sezione </summary>
			public void saveSez() {
				double d = 0;
				d = Corda;
				d = Chi;
				d = Ri;
				d = Sigma;
				d = Qc;
				d = hc;
				d = Vc;
				d = Zita;
				d = Froude;
				d = Franco;
				d = Gr;
				d = Ht;
			}
			/// <summary>
			/// Restituisce la scabrezza della sezione </summary>
			/// <param name="_formula">formula</param>
			public virtual double getScabrezza(string _formula) {
				double scabrezza = 0;
				// Reads the roughness parameter that matches the formula name from the tipologia;
				// an unknown formula or a missing tipologia leaves 0.
				csiTipologia tipologia = component.getTipologia(Tipologia, true);
				if(!Object.Equals(tipologia, null)) {
					if(_formula.Equals("Gauckler-Strickler"))	scabrezza = tipologia.getParameter("Kgs");
					else if(_formula.Equals("Manning-Strickler"))	scabrezza = tipologia.getParameter("Kms");
					else if(_formula.Equals("Chezy-Bazin"))		scabrezza = tipologia.getParameter("Kcb");
					else if(_formula.Equals("Chezy-Kutter"))		scabrezza = tipologia.getParameter("Kck");
					else if(_formula.Equals("Colebook-White")) 	scabrezza = tipologia.getParameter("Kcw");
				}
				// A zero falls back to the formula default, so Manning-Strickler with Kms 0 uses
				// DefNet's default value.
				if(scabrezza == 0)
						scabrezza = DefNet.getDefaultScabrezza(_formula);
				return scabrezza;
			}
			public virtual bool checkChangeTipologia(string newTipologia) {
				// The base accepts no tipologia, so the Tipologia setter ignores every assignment
				// unless a subclass overrides this.
				return false;
			}
			public virtual bool checkChangeTirante(double newTirante) {
					// Depth must lie from 0 to Htot inclusive; while Htot is still 0, only 0
					// passes.
					if(newTirante >= 0 && newTirante <= Htot) return true;
					else return false;
			}
			public virtual void onChangeTipologia() {
			}
			public virtual void onChangeScabrezza() {
			}
			public virtual void onChangeGeometria() {
				// Written through setVar, so the Tipologia setter's check does not apply.
				setVar("Tipologia", "(non assegnato)");
			}
			public void resetCalc() {
				setVar("V"	, 0);
				setVar("Qmax", 0);
			}
			public override bool recalc(string name) {
				// The hook runs before createSez, so any values it sets are in place when the
				// section is rebuilt.
				if(name == "Tipologia") onChangeTipologia();
				createSez();		// crea la sezione circolare
				setVar("Htot", sez.getHTot());
				setVar("Qmax", sez.getQuMax(Pendenza / 100d));
				// A change of depth, of tipologia or of the @test name keeps h and computes Q; any
				// other change keeps Q and solves for h.
				if(name.Equals("h") || name.Equals("Tipologia") || name.Equals("@test")) {
					try {
						setVar("Q"	, sez.getQu(h, Pendenza / 100d));
						updateUniforme();
					} catch {
						// Only Q, V and Qmax are zeroed; the other results keep their previous
						// values.
						Q = 0;
						resetCalc();
					}
				} else {				// controlla Q oppure Diametro
					// Without a positive discharge there is nothing to solve, and h stays as it
					// is.
					if(Q <= 0) return true;
					try {
						// Depth that carries Q at this slope, stored through setVar, so the Htot
						// range check in the h setter is skipped.
						setVar("h"	, sez.gethu(Q, Pendenza / 100d));
						updateUniforme();
					} catch {
						Q = 0;
						resetCalc();
					}
				}
				// Reports success even when a calculation failed.
				return true;
			}
			public void updateUniforme(){
				// Every value below uses h and Q as recalc just set them, and hc must be stored
				// before Vc reads it back.
				setVar("Sigma"	, sez.getSigma(h));
				setVar("Chi"	, sez.getChi(h));
				setVar("Corda"	, sez.getCorda(h));
				setVar("Ri"		, sez.getRi(h));
				setVar("hc"		, sez.gethc(Q));
				setVar("Vc"		, sez.getVc(hc));
				setVar("Froude"	, sez.getFr(h, Pendenza / 100d));
				setVar("Zita"	, sez.getZita(h));
				setVar("Qc"		, sez.getQc(h));
				// Filling percentage and freeboard: h 0.3 in a 0.6 section gives Gr 50 and Franco
				// 0.3.
				setVar("Gr"		, h / sez.getHTot() * 100d);
				setVar("Franco"	, sez.getHTot() - h);
				// Velocity is computed only for a positive slope; otherwise it is 0.
				if(!Object.Equals(sez, null) && Pendenza > 0) 
					setVar("V"	, sez.getVu(h, Pendenza / 100d));
				else
					setVar("V", 0.0);
				setVar("Ht"		, sez.getH(h, Q));
			}
			public void calcola_scala_deflusso(){
				// Clears the earlier rows of the list editor's table before new rows are added.
				component.clearData(3196);				// ListEditor
				// Unlike recalc, this reuses the existing section, so the geometry is rebuilt only
				// when sez is null.
				if(Object.Equals(sez, null))
						createSez();
				double passo = 0.1;
				// Passes the section to the row type through a static field that all rows share.
				csiVerIdrData.sez = sez;
				double hTot = sez.getHTot();
				// Rows come at 0.1 m steps; rounding to 4 decimals keeps 3 * 0.1 =
				// 0.30000000000000004 from counting as above 0.3. With hTot 0.35, rows are made at
				// 0.1, 0.2 and 0.3 only.
				for(int i = 1; Math.Round(i * passo, 4) <= hTot; i++) {
					double h = Math.Round(i * passo, 4);
					double Q = sez.getQu(h, Pendenza / 100);
					csiVerIdrData D = csiVerIdrData.add(component, h, Q, Pendenza);
				}
				// A section lower than one step gets a single row at its full height, for example
				// hTot 0.06.
				if(hTot > 0 && hTot < passo)
					csiVerIdrData.add(component, hTot, sez.getQu(hTot, Pendenza / 100), Pendenza);
			}

			#region /// PROPERTIES ///
			[Description("Nome della verifica"), Category(catGenerale)]
			[Position(1,1)]
			public string Nome {
				get { return getVarS("Nome");}
				set {
					setVar("Nome", value);
				}
			}
			[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[Description("Tipologia dell'elemento"), Category(catSezione), Position(-1,1), Refresh(true, false, false)]
			public string Tipologia {
				get { return getVarS("Tipologia"); }
				set {
					// Empty names are ignored, and the change hook runs only after the new value
					// is stored.
					if(!value.Equals("") && checkChangeTipologia(value)) {
						setVar("Tipologia", value);
						onChangeTipologia();
					}
				}
			}
			[TypeConverter(typeof(objStringConverter))]
			[Description("Formula di calcolo"), Category(catTratto), RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
			public string Formula {
				// Returns the first formula in the list when none is stored.
				get { return getCheckString("Formula", DefNet._ListofFormula[0]); }
				set { 
					setVar("Formula", value);
					// Each change of formula lets a subclass reset its roughness to the formula's
					// default.
					onChangeScabrezza();
				}
			}
			[SdM(uSdM.m, uSdM.ft), DisplayName("Altezza totale"),Description("Altezza totale della sezione"), Category(catSezione), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4)]
			public double Htot {
				// Read-only; recalc stores it from the section height.
				get { return getVarD("Htot");}
			}
			[SdM(uSdM.mc_sec, uSdM.mc_sec), Description("Portata massima"), Category(catTratto), TypeConverter(typeof(selneNorDoubleConverter))]
			public double Qmax {
				get { return getVarD("Qmax");}
			}
			[Description("Pendenza [%]"), Category(catTratto), Position(-1,1), Range("[0.01;100]")]
			public double Pendenza {
				get { return getVarD("Pendenza"); }
				set { 
					// Values outside 0.01 to 100 are not stored; the allowed range is shown and
					// the old slope is kept.
					if(checkRange("Pendenza", value)) setVar("Pendenza", value);
					else showRange("Pendenza");
				}
			}
			[SdM(uSdM.m, uSdM.yd), DisplayName("Tirante idrico"),Description("Tirante idrico"), Category(catVerifica), TypeConverter(typeof(selneNorDoubleConverter))]
			public double h {
				get { return getVarD("h");	}
				set { 
					// A depth outside 0 to Htot is dropped without a message.
					if(checkChangeTirante(value)) setVar("h", value);
				}
			}
			[SdM(uSdM.mc_sec, uSdM.mc_sec), Decimal(4), DisplayName("Portata"),Description("Portata"), Category(catVerifica), TypeConverter(typeof(selneNorDoubleConverter))]
			public double Q {
				get { return getVarD("Q"); }
				set { setVar("Q", value); }
			}
			[SdM(uSdM.m, uSdM.ft), Description("Corda"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Corda {
				// This result and those that follow are read-only and written by updateUniforme;
				// Browsable(false) keeps them out of the property grid.
				get { return getVarD("Corda");}
			}
			[SdM(uSdM.m, uSdM.ft), Description("Perimetro bagnato"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Chi {
				get { return getVarD("Chi");}
			}
			[SdM(uSdM.m, uSdM.ft), Description("Superficie bagnata"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Sigma {
				get { return getVarD("Sigma");}
			}
			[SdM(uSdM.m, uSdM.ft), Description("Raggio idraulico"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Ri {
				get { return getVarD("Ri");}
			}
			[SdM(uSdM.m, uSdM.ft), Description("Tirante critico"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double hc {
				get { return getVarD("hc");}
			}
			[SdM(uSdM.m, uSdM.ft), Description("Velocità critica"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Vc {
				get { return getVarD("Vc");}
			}
			[Description("Numero di Froude"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Froude {
				get { return getVarD("Froude");}
			}
			[SdM(uSdM.m, uSdM.ft), Description("Zita"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Zita {
				get { return getVarD("Zita");}
			}
			[SdM(uSdM.mc_sec, uSdM.mc_sec), Description("Portata di stato critico"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Qc {
				get { return getVarD("Qc");}
			}
			[Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Gr {
				get { return getVarD("Gr"); }
			}
			[Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Franco {
				get { return getVarD("Franco");}
			}
			[SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"),Description("Velocità"), Category(catVerifica), TypeConverter(typeof(selneNorDoubleConverter))]
			public double V {
				get { return getVarD("V"); }
			}
			[SdM(uSdM.m, uSdM.ft), Description("H totale"), Category(catMotoUniforme), TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false)]
			public double Ht {
				get { return getVarD("Ht"); }
			}
			#endregion
			#region /// DRAW ///
			public override void draw(csiDrawMode mode) {
				// Rebuilds the section from the current values; nothing is drawn without one.
				createSez();
				if(sez != null) {
					mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
					string sCurrentLayer = mode.cadView.changeLayer(getLayerName(mode));
					// Links the shapes that follow to this object's type and ID.
					mode.cadView.setLink(csiType(), ID);
					mode.cadView.setTooltip("Sezione");

					point2D[] vertici = sez.getPoints();
					if(vertici != null) {
						mode.cadView.addPolyline(csiColor.foreground, "", vertici, false);
						// End points of the water line at depth h; only the first two are used.
						point2D[] cordaPoints = sez.getCordaPoints(h);
						if(cordaPoints != null) {
							mode.cadView.setTooltip("Pelo libero h=" + h.ToString("0.##"));
							mode.cadView.setColor(csiColor.acqua);
							mode.cadView.addLine(cordaPoints[0].x, cordaPoints[0].y, cordaPoints[1].x, cordaPoints[1].y);
							// Restores the foreground color so later shapes are not drawn in the
							// water color.
							mode.cadView.setColor(csiColor.foreground);
						}
					}
					double cordaMax = sez.getCordaMax();
					double ymax = sez.getHTot();
					// The data text starts 0.1 above the top of the section, with a text height of
					// 0.02.
					drawDati(mode.cadView, 0, ymax + 0.1, 0.02);
					// Switches back to the layer that was current before drawing.
					mode.cadView.changeLayer(sCurrentLayer);
				}
			}
			public void drawDati(csiShape2D shape, double x, double y, double hCar) {
				shape.addText(x, y, "Nome: " + Nome, hCar, 0, "");
				// Each line sits two text heights below the previous one: with hCar 0.02 they fall
				// at y, y-0.04, y-0.08 and so on.
				shape.addText(x, y -2*hCar, "Q[mc/s]= " + Q.ToString("0.00"), hCar, 0, "");
				shape.addText(x, y -4*hCar, "h[m]= " + h.ToString("0.00"), hCar, 0, "");
				// Slope printed in m/m, so Pendenza 1 prints 0.0100.
				shape.addText(x, y -6*hCar, "J[m/m]= " + (Pendenza/100).ToString("0.0000"), hCar, 0, "");
				// Area and velocity are added only for a positive depth.
				if(h > 0) {
					shape.addText(x, y -8*hCar, "A[mq]= " + sez.getSigma(h).ToString("0.00"), hCar, 0, "");
					shape.addText(x, y -10*hCar, "V[m/s]= " + sez.getVu(h, Pendenza/100).ToString("0.00"), hCar, 0, "");
				}
			}
			/// <summary>
			/// Same text layout as the csiShape2D overload, written to a CAD view.
			/// </summary>
			public void drawDati(IEdsCADView cadview, double x, double y, double hCar) {
				cadview.addText(x, y, "Nome: " + Nome, hCar);
				cadview.addText(x, y -2*hCar, "Q[mc/s]= " + Q.ToString("0.00"), hCar);
				cadview.addText(x, y -4*hCar, "h[m]= " + h.ToString("0.00"), hCar);
				cadview.addText(x, y -6*hCar, "J[m/m]= " + (Pendenza/100).ToString("0.0000"), hCar);
				if(h > 0) {
					cadview.addText(x, y -8*hCar, "A[mq]= " + sez.getSigma(h).ToString("0.00"), hCar);
					cadview.addText(x, y -10*hCar, "V[m/s]= " + sez.getVu(h, Pendenza/100).ToString("0.00"), hCar);
				}
			}
			#endregion

			#region ==================== converter ======================
			class objStringConverter : StringConverter {
				public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
					return true;
				}
				/// <summary>
				/// Exclusive values make the grid offer only the listed values, with no free text.
				/// </summary>
				public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
					return true;
				}
				public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
					// Only Formula gets the formula list; any other property gets none.
					if(context.PropertyDescriptor.Name.Equals("Formula"))
						return new StandardValuesCollection(DefNet._ListofFormula);
					else
						return null;
				}
			}
			#endregion
		}
}
