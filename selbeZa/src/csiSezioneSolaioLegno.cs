/*
 * Models a wooden floor section: a line crossing a wall, a wooden floor field and a second wall,
 * whose Elementi hold those three objects in that order. calculate builds the SolaioInLegno model,
 * sets the safety factors, runs Verifica, regenerates the span rows, fills the SLU and SLE result
 * rows, and then works out secondary beam and boarding checks by hand, storing them in variables
 * that read-only properties expose. The model lives in the static csiSezioneSolaio.solaio, so all
 * sections share it and the result methods read whatever model it holds at that moment. add and
 * setWizardData build a one-span layout of wall, field and wall; add takes its span and boarding
 * sizes from static strings that setImportProperty writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;

using selbeZa;

namespace selbeZa
{
		#region csiSezioneSolaioLegno
		/// <summary>
		/// Sezione di solaio in legno
		/// </summary>
		public class csiSezioneSolaioLegno : csiSezioneSolaio
		{
			/// <summary>
			/// Same number that csiType returns.
			/// </summary>
			public const int ot_Type = (int)csiTypes.ot_SezioneSolaioLegno;
			/// <summary>
			/// Property-grid categories for the secondary beam and boarding groups below.
			/// </summary>
			public const string catCalcoloTraviS = "D.1) Calcolo travi secondarie";
			public const string catCalcoloAssito = "D.2) Calcolo assito";

			#region MEMBERS
			/// <summary>
			/// Tipi legno disponibili
			/// </summary>
			public static string[] _ListofTipoLegno = new[] { "Massiccio", "Lamellare incollato", "Pannelli di particelle o fibre", "Compensato" };
			/// <summary>
			/// getGammaMatSLU maps the four positions of _ListofTipoLegno to factors, so their
			/// order matters; for orditura, the Orditura getter picks index 1, "doppia", when the
			/// secondary beam has both width and height above zero, and otherwise index 0.
			/// </summary>
			public static string[] _ListofTipoOrditura = new[] { "semplice", "doppia" };

			/// <summary>
			/// Opzioni di converiosne properietà stringa
			/// </summary>
			class objStringConverter : StringConverter
			{
				public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
				{

					// true means show a combobox
					return true;
				}
				public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
				{

					// true will limit to list. false will show the list, 
					// but allow free-form entry
					return true;
				}
				/// <summary>
				/// Chooses the drop-down list from the property's name: ClasseServizio and
				/// DurataCarico use the NTC08 lists and TipoLegno uses _ListofTipoLegno; any other
				/// property using this converter, such as Orditura, gets null.
				/// </summary>
				public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
				{
					if (context.PropertyDescriptor.Name.Equals("ClasseServizio"))
						return new StandardValuesCollection(NTC08._ListofClasseServizio);
					else if (context.PropertyDescriptor.Name.Equals("TipoLegno"))
						return new StandardValuesCollection(csiSezioneSolaioLegno._ListofTipoLegno);
					else if (context.PropertyDescriptor.Name.Equals("DurataCarico"))
						return new StandardValuesCollection(NTC08._ListofDurataCarico);

					else
						return null;
				}
			}
			#endregion MEMBERS
			/// <summary>
			/// Partial factors for G1, G2 and Q at SLU, used both by the model and by the hand
			/// checks in calculate, and copied onto the project by setParametriDiCalcolo.
			/// </summary>
			double gammaG1slu = 1.3;
			double gammaG2slu = 1.5;
			double gammaQslu = 1.5;

			#region CSI
			/// <summary>
			/// This constructor neither resets the shared floor list nor runs init.
			/// </summary>
			public csiSezioneSolaioLegno(csiComponent component) : base(component) { }
			public csiSezioneSolaioLegno(csiComponent component, int index) : base(component, index)
			{
				// _ListofPiani is static on csiSezioneSolaio, so clearing it here affects every
				// section that reads it.
				csiSezioneSolaio._ListofPiani = null;
				init();
			}
			public csiSezioneSolaioLegno(csiComponent component, int index, bool bInit)
			  : base(component, index)
			{
				csiSezioneSolaio._ListofPiani = null;
				if (bInit)
					init();
			}

			public override void setDefault()
			{
				base.setDefault();

				// The three material names are tipologia names; the fmk, fvk and rom getters below
				// look their parameters up by these names.
				MatTraviPrincipali = "C27";
				MatTraviSecondarie = "C27";
				MatAssito = "C27";
			}

			public override void init()
			{
				base.init();

				// A Kcr of 0 is replaced by 1.0 because the shear area in calculate is Kcr times
				// width times height, which would be zero otherwise.
				Condizione = 1;

				if (Kcr == 0)
					Kcr = 1.0;
			}

			public override string objectName()
			{
				return "SezioneSolaioLegno";
			}

			public override string objectListName()
			{
				return "SezioniSolaiLegno";
			}


			/// <summary>
			/// Identificativo dell'oggetto
			/// </summary>
			/// <returns></returns>
			public override int csiType()
			{
				return (int)csiTypes.ot_SezioneSolaioLegno;
			}

			/// <summary>
			/// Properietà nascoste
			/// </summary>
			/// <returns></returns>
			public override string[] getHideProperties()
			{
				// Always hides the geometry, span and combination properties; the secondary beam
				// group is hidden as well unless Orditura is "doppia".
				List<string> props = new List<string>();
				props.AddRange(new string[]{
					"Piano",
					"X",
					"Y",
					"X2",
					"Y2",
					"rotZ",
					"VisualizzaArea",
					"Elementi",
					"SbalzoSx",
					"SbalzoDx",

					"MaxCombinazioni",
					"MaxCondizioni",
					"Combinazione",
					"NomeCombinazione",
					"Condizione"
				});

				// Reading Orditura recomputes it from B_ts and H_ts and writes it back, so this
				// test reflects the current field tipologia.
				if (!Orditura.Equals("doppia"))
					props.AddRange(new string[] { "MatTraviSecondarie", "fmk_ts", "fvk_ts", "rom_ts", "B_ts", "H_ts", "I_ts", "Q_ts", "M_ts", "T_ts", "sigma_ts", "tau_ts", "Verifica_ts" });

				return props.ToArray();
			}

			/// <summary>
			/// Copia i valori da un oggetto simile
			/// </summary>
			/// <param name="csiObj"></param>
			public override void copyFrom(csiObject csiObj)
			{
				base.copyFrom(csiObj);

				// The cast throws if csiObj is not a wooden section.
				csiSezioneSolaioLegno obj = (csiSezioneSolaioLegno)csiObj;

				TipoLegno = obj.TipoLegno;
				// Orditura has no setter, so the value is written directly; its getter overwrites
				// it from B_ts and H_ts the next time it is read.
				setVar("Orditura", obj.Orditura);
				ClasseServizio = obj.ClasseServizio;
				DurataCarico = obj.DurataCarico;
				VerResFuoco = obj.VerResFuoco;
				MatTraviPrincipali = obj.MatTraviPrincipali;
				MatTraviSecondarie = obj.MatTraviSecondarie;
				MatAssito = obj.MatAssito;
			}

			/// <summary>
			/// Tipo opzioni di stampa
			/// </summary>
			public override csiTypes getPrintOptions()
			{
				return csiTypes.ot_OpzioniStampaSolaio;
			}

			/// <summary>
			/// Tipo opzioni progetto
			/// </summary>
			public override csiTypes getProjectOptions()
			{
				return csiTypes.ot_ProgettoSolaioLegno;
			}

			public override object getViewOptionObject(IEdsView view)
			{
				return null;
			}

			public override csiCheck getCheck(csiObject.checkMode mode)
			{
				return csiCheck.getTrue();
			}			
			
			/// <summary>
			/// Ritorna il tooltip
			/// </summary>
			/// <param name="drawmode"></param>
			/// <returns></returns>
			public override string getTooltip(csiDrawMode drawmode)
			{
				// For a section named "S1" this gives "Sez.S1".
				string tt = string.Empty;
				tt += "Sez." + Nome;
				return tt;
			}

			/// <summary>
			/// E' sostituibile con altro oggetto alternativo?
			/// </summary>
			/// <returns></returns>
			public override bool isAlternativeNew()
			{
				return true;
			}

			/// <summary>
			/// Consente la redifinizione della funzione di ricerca
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="varname"></param>
			/// <param name="value">Valore di default</param>
			/// <returns>Nuovo valore</returns>
			public override string find(object sender, string varname, string value)
			{
				// The three material properties open a list of tipologie filtered to Categoria
				// 'Legnami'; the picked name is returned, or an empty string when nothing is
				// picked.
				if (varname.Equals("MatTraviPrincipali"))
				{
					csiTipo tmp = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", (int)csiTypes.ot_Tipologia, "Categoria = 'Legnami'", false);
					if (!Object.Equals(tmp, null))
					{
						// Each of these getters writes its looked-up value back through setVarD,
						// so reading them refreshes the stored copies; the read values themselves
						// are discarded.
						double kk = fmk_tp;
						kk = fvk_tp;
						kk = rom_tp;
						return tmp.Nome;
					}
					else return "";
				}

				else if (varname.Equals("MatTraviSecondarie"))
				{
					csiTipo tmp = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", (int)csiTypes.ot_Tipologia, "Categoria = 'Legnami'", false);
					if (!Object.Equals(tmp, null))
					{
						double kk = fmk_ts;
						kk = fvk_ts;
						kk = rom_ts;
						return tmp.Nome;
					}
					else return "";
				}

				else if (varname.Equals("MatAssito"))
				{
					csiTipo tmp = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", (int)csiTypes.ot_Tipologia, "Categoria = 'Legnami'", false);
					if (!Object.Equals(tmp, null))
					{
						double kk = fmk_ass;
						kk = fvk_ass;
						kk = rom_ass;
						return tmp.Nome;
					}
					else return "";
				}

				// Any other variable keeps the value it was given.
				return value;
			}

			/// <summary>
			/// Consente il caricamento dati esterni
			/// </summary>
			/// <returns></returns>
			public override bool canLoadExternalData(int mode)
			{
				return true;
			}
			/**
			 * Intercetta il valore d'impostazione
			 */
			public override void setImportProperty(string key, string value)
			{
				// Four import keys are held in static strings for add to read later; every other
				// key is written as a variable.
				if (key.Equals("luce"))
				{
					makeLuce = value;
				}
				else if (key.Equals("travi principali"))
				{
					makeTraviP = value;
				}
				else if (key.Equals("travi secondarie"))
				{
					makeTraviS = value;
				}
				else if (key.Equals("assito"))
				{
					makeAssito = value;
				}
				else
				{
					// A key that setVar rejects is ignored, so an import does not stop on an
					// unknown field.
					try {
						setVar(key, value);
					}
					catch (Exception) {
					}
				}
			}

			/// <summary>
			/// Static import values, shared by all instances; they keep the last imported value
			/// until the next import overwrites them.
			/// </summary>
			static string makeLuce = "300cm";
			static string makeTraviP = "14cm x 20cm / 60cm";
			static string makeTraviS = "";
			static string makeAssito = "30cm x 3cm";

			/// <summary>
			/// Create l'oggetto al posto di csiDrawing
			/// </summary>
			public override bool add(csiObject obj)
			{
				// All sizes are in cm: the span defaults to 300 and the boarding to 30 by 3.
				double luce = 300.0;
				double trB = 14.0;
				double trH = 20.0;
				double I = 60.0; //interasse
				double trBS = 0.0;
				double trHS = 0.0;
				double IS = 50.0; //interasse
				double asB = 3.0;
				double asH = 30.0;

				string[] data;
				try {
					// An empty string keeps the default; any other text is converted in cm.
					if (!makeLuce.Equals("")) luce = ExtConvert.ToDoubleUL(makeLuce, uSdM_L.cm);

					if (!makeAssito.Equals("")) {
							// "30cm x 3cm" splits on 'x' into two parts, the first going to asH
							// and the second to asB; any other number of parts keeps the defaults.
							data = makeAssito.Split('x');
						if (data != null && data.Length == 2) {
							asH = ExtConvert.ToDoubleUL(data[0], uSdM_L.cm);
							asB = ExtConvert.ToDoubleUL(data[1], uSdM_L.cm);
						}
					}
				}
				catch (Exception) {
					// A value that cannot be converted aborts before anything is created.
					return false;
				}

				// muroheight is how far the section line reaches past each wall and also the y the
				// line is drawn at; alp is the wall length and field depth.
				double muroheight = 50.0;
				double alp = 100.0;

				// The layout goes on floor 1; without it nothing is built and the method returns
				// false.
				csiPiano piano = (csiPiano)component.getObject((int)csiTypes.ot_Piano, 1);
				if (piano != null) 
				{
						csiMuro muro2 = csiMuro.add(component, piano.Nome, new point3D(0, 0, 0), new point3D(0, alp, 0), false);
						muro2.Tipologia = "STR12-40";

						// The first wall's thickness, in cm, sets where the field starts and where
						// the second wall goes.
						double thick2 = muro2.getTipologia().Forma3D.getLarghezza(uSdM_L.cm);

						csiCampoSolaioLegno inserto = csiCampoSolaioLegno.add(component);
						// The field is a rectangle from x = thick2, luce wide and alp deep.
						csiRappresentazioneArea.createRectangle(inserto, thick2, 0, luce, alp);

						csiTipologia ins = new csiTipologia(component);
						// A new tipologia with the next free "T" name is created and assigned to
						// the field.
						ins.Nome = component.getNextName(ins.csiType(), "T");
						ins.Elemento = inserto.objectName();
						component.addNewObject(ins);
						inserto.Tipologia = ins.Nome;

						// The second wall stands at 1.5 × thick2 + luce; with thick2 = 30 and luce
						// = 300 it is at x = 345.
						csiMuro muro = csiMuro.add(component, piano.Nome, new point3D(thick2 + thick2 / 2.0 + luce, 0, 0), new point3D(thick2 + thick2 / 2.0 + luce, alp, 0), false);
						muro.Tipologia = component.getTipologia("STR12-40", true).Nome;


						// With the same numbers the section line runs at y = 50 from x = −80 to x
						// = 395, so it crosses both walls.
						csiSezioneSolaioLegno cs = csiSezioneSolaioLegno.add(component, new point3D(-muroheight - thick2, muroheight, 0), new point3D(thick2 + thick2 / 2.0 + luce + muroheight, muroheight, 0), true);
						cs.Piano = piano.Nome;

						// Order wall, field, wall: getCampo and getNomeTipologiaCampo expect
						// exactly three elements with the field in the middle.
						string elements = muro2.csiType().ToString() + "." + muro2.ID.ToString() + ";" +
										  inserto.csiType().ToString() + "." + inserto.ID.ToString() + ";" +
										  muro.csiType().ToString() + "." + muro.ID.ToString();
						cs.setElements(elements);
						cs.bAuto = true;

						return true;
				}
				return false;
			}

			/// <summary>
			/// Lista comandi
			/// </summary>
			public override Dictionary<string, csiActionCommand> getCommands()
			{
				// Starts from the base commands, or from an empty dictionary when the base returns
				// none.
				Dictionary<string, csiActionCommand> list = base.getCommands();
				if (object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();
				csiActionCommand ac = null;

				//Risultati resistenza al fuoco
				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				// Numbers continue after the base list: if the base has 3 commands, these get 4,
				// 5, 6 and, with the fire check, 7.
				ac.cmd = list.Count + 1;
				ac.bDataEditView = true;
				ac.icon = 0x465;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Resistenza al fuoco";				
				// The title is the key, so a title already used by a base command makes
				// Dictionary.Add throw.
				list.Add(ac.title, ac);

				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = list.Count + 1;
				ac.bCADView = true;
				ac.icon = 0x497;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "SLU";
				list.Add(ac.title, ac);

				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = list.Count + 1;
				ac.bCADView = true;
				ac.icon = 0x496;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "SLE";
				list.Add(ac.title, ac);

				// The fire results command exists only while VerResFuoco is on.
				if (VerResFuoco) {
					ac = new csiActionCommand(component, this);
					ac.bSend2obj = true;
					ac.cmd = list.Count + 1;
					ac.bCADView = true;
					ac.icon = 0x4e4;
					ac.ot_type = csiType();
					ac.objID = ID;
					ac.title = "FUOCO";
					list.Add(ac.title, ac);
				}

				return list;
			}

			public override List<string> getViewMode(int drawmode)
			{
				// Only the 2D draw mode offers view modes; any other mode gets null.
				if (drawmode != csiDrawMode.draw_2D) return null;

				List<string> list = new List<string>();
				list.Add("Schema");
				list.Add("Sezione");
				list.Add("Diagrammi");

				return list;
			}

			/// <summary>
			/// Esegue azione su view
			/// </summary>
			/// <param name="action"></param>
			/// <param name="param1"></param>
			/// <param name="param2"></param>
			/// <param name="param3"></param>
			/// <returns></returns>
			public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
			{
				// action is mapped back to one of the titles built by getCommands.
				string key = component.getCommandKey(getCommands(), action);

				if (key.Equals("Verifica"))
				{
					try {
						// "Verifica" runs calculate through ExecuteProcess, and any exception is
						// shown as a message.
						csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
					}
					catch (Exception ex) {
						csiActionCommand.ShowMessage(component, this, ex.Message);
					}
				
					return true;
				}
				else if (key.Equals("SLU"))
				{
					// Each result command first regenerates the rows, makes this section current,
					// and then opens the result list of the matching row type with command 1.
					getRisultatiSLU();
				  
				   component.setCurrentObject(this.csiType(), index);

				   csiActionCommand ac1 = new csiActionCommand(component, this);
				   ac1.cmd = 1;
				   ac1.bHideParentCombo = true;
				   ac1.ot_type = sezioneSldL.stSlSLU.ot_type;
				   ac1.title = "Verifiche di resistenza SLU";
				   component.handleCommand(ac1);
				
				   return true;
				}
				else if (key.Equals("SLE"))
				{
				   getRisultatiSLE();
				   
				   component.setCurrentObject(this.csiType(),index);

				   csiActionCommand ac1 = new csiActionCommand(component, this);
				   ac1.cmd = 1;
				   ac1.bHideParentCombo = true;
				   ac1.ot_type = sezioneSldL.stSlSLE.ot_type;
				   ac1.title = "Verifiche di resistenza SLE";
				   component.handleCommand(ac1);
				   return true;
				}
				else if (key.Equals("FUOCO"))
				{
					getRisultatiFUOCO();
					   
				   component.setCurrentObject(this.csiType(),index);

				   csiActionCommand ac1 = new csiActionCommand(component, this);
				   ac1.cmd = 1;
				   ac1.bHideParentCombo = true;
				   ac1.ot_type = sezioneSldL.stSlF.ot_type;
				   ac1.title = "Verifiche di resistenza FUOCO";
				   component.handleCommand(ac1);
				   return true;
				}
				else 
				if (key.Equals("Resistenza al fuoco")) {
					// Makes sure the fire-resistance record keyed by this section's ID exists and
					// opens its editor; the branch does not return, so the base ExecuteAction also
					// runs.
					component.checkSingleObj(3246, "ID", ID.ToString());
				  csiActionCommand.ShowDataEdit(component, this, 3246, ID);
				}

				// Keys not handled above, including the fire-resistance one, end here.
				return base.ExecuteAction(sender, action, param1, param2, param3);
			}

			/// <summary>
			/// Ritorna dei parametri aggiuntivi relativi al comando
			/// </summary>
			/// <param name="ac"></param>
			public override csiActionCommand checkActionCommand(csiActionCommand ac)
			{
				if (ac.cmd == 1) {
					// In list mode the section list shows name, wood type, orditura and total
					// span.
					if (ac.mode == (int)csiActionCommand.actionMode.act_List) ac.columns = "Nome;TipoLegno;Orditura;Ltot";
				}

				return ac;
			}

			/// <summary>
			/// Ritorna il filtro di oggetti correlati con questo
			/// </summary>
			/// <returns></returns>
			public override List<int> getFilter()
			{
				// Walls and wooden fields are the objects related to this section.
				List<int> list = new List<int>();
				list.Add((int)csiTypes.ot_Muro);
				list.Add((int)csiTypes.ot_CampoSolaioLegno);
				return list;
			}

			public override Solaio createSolaio()
			{
				// Model used by creaSchemaDiCalcolo; the result methods cast
				// csiSezioneSolaio.solaio to SolaioInLegno.
				return new SolaioInLegno(true);
			}

			public override double[] getGammaMatSLU()
			{
				// Single-value array: positions 0 and 2 give 1.5, position 1 gives 1.45, position
				// 3 gives 1.4, and unknown text keeps 1.5.
				double[] v = { 1.5 };
				if (TipoLegno.Equals(_ListofTipoLegno[0])) v[0] = 1.5;
				else if (TipoLegno.Equals(_ListofTipoLegno[1])) v[0] = 1.45;
				else if (TipoLegno.Equals(_ListofTipoLegno[2])) v[0] = 1.5;
				else if (TipoLegno.Equals(_ListofTipoLegno[3])) v[0] = 1.4;
				return v;
			}

			public override double[] getGammaMatSLE()
			{
				return null;
			}
			/// <summary>
			/// kmod dalla tab 4.4.V - pag 114 NTC08
			/// </summary>
			/// <returns></returns>
			public override double getKmod()
			{
				// Returns 0.60 unless a branch below matches; e.g. "Compensato" with the third
				// service class and the fourth duration gives 0.70.
				double kmod = 0.60;				
				// Solid wood is matched only with the first service class and glulam only with the
				// second; any other pair, and "Pannelli di particelle o fibre", which contains
				// none of the tested words, falls back to 0.60.
				if (TipoLegno.ToLower().Contains("massiccio") && ClasseServizio.Equals(NTC08._ListofClasseServizio[0]))
				{
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0])) return 0.60;
					else if (DurataCarico.Equals(NTC08._ListofDurataCarico[1])) return 0.70;
					else if (DurataCarico.Equals(NTC08._ListofDurataCarico[2])) return 0.80;
					else if (DurataCarico.Equals(NTC08._ListofDurataCarico[3])) return 0.90;					
					else if (DurataCarico.Equals(NTC08._ListofDurataCarico[4])) return 1.10;
				}
				else if (TipoLegno.ToLower().Contains("lamellare") && ClasseServizio.Equals(NTC08._ListofClasseServizio[1]))
				{
					if (DurataCarico.Equals(NTC08._ListofDurataCarico[0])) return 0.60;
					else if (DurataCarico.Equals(NTC08._ListofDurataCarico[1])) return 0.70;
					else if (DurataCarico.Equals(NTC08._ListofDurataCarico[2])) return 0.80;
					else if (DurataCarico.Equals(NTC08._ListofDurataCarico[3])) return 0.90;					
					else if (DurataCarico.Equals(NTC08._ListofDurataCarico[4])) return 1.10;
				}
				else if (TipoLegno.ToLower().Contains("compensato"))
				{
					if (ClasseServizio.Equals(NTC08._ListofClasseServizio[0]))
					{
						if (DurataCarico.Equals(NTC08._ListofDurataCarico[0])) return 0.60;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[1])) return 0.70;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[2])) return 0.80;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[3])) return 0.90;						
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[4])) return 1.10;
					}
					else if (ClasseServizio.Equals(NTC08._ListofClasseServizio[1]))
					{
						if (DurataCarico.Equals(NTC08._ListofDurataCarico[0])) return 0.60;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[1])) return 0.70;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[2])) return 0.80;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[3])) return 0.90;						
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[4])) return 1.10;
					}
					else if (ClasseServizio.Equals(NTC08._ListofClasseServizio[2]))
					{
						if (DurataCarico.Equals(NTC08._ListofDurataCarico[0])) return 0.50;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[1])) return 0.55;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[2])) return 0.65;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[3])) return 0.70;						
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[4])) return 0.90;
					}
				}
				else if (TipoLegno.ToLower().Contains("truciolato"))
				{
					if (ClasseServizio.Equals(NTC08._ListofClasseServizio[0]))
					{
						if (DurataCarico.Equals(NTC08._ListofDurataCarico[0])) return 0.30;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[1])) return 0.45;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[2])) return 0.65;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[3])) return 0.85;						
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[4])) return 1.10;
					}
					else if (ClasseServizio.Equals(NTC08._ListofClasseServizio[1]))
					{
						if (DurataCarico.Equals(NTC08._ListofDurataCarico[0])) return 0.20;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[1])) return 0.30;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[2])) return 0.45;
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[3])) return 0.60;						
						else if (DurataCarico.Equals(NTC08._ListofDurataCarico[4])) return 0.80;
					}
				}
				return kmod;
			}

			public double getKdef()
			{
				// 2.25 is returned when neither the wood type nor the service class matches; for
				// solid or glulam wood the three classes give 0.6, 0.8 and 2.0.
				double kdef = 2.25;
				if (TipoLegno.ToLower().Contains("massiccio") || TipoLegno.ToLower().Contains("lamellare"))
				{
					if (ClasseServizio.Equals(NTC08._ListofClasseServizio[0])) return 0.6;
					else if (ClasseServizio.Equals(NTC08._ListofClasseServizio[1])) return 0.8;
					else if (ClasseServizio.Equals(NTC08._ListofClasseServizio[2])) return 2.0;
				}
				else if (TipoLegno.ToLower().Contains("compensato"))
				{
					if (ClasseServizio.Equals(NTC08._ListofClasseServizio[0])) return 0.8;
					else if (ClasseServizio.Equals(NTC08._ListofClasseServizio[1])) return 1.0;
					else if (ClasseServizio.Equals(NTC08._ListofClasseServizio[2])) return 2.5;
				}
				return kdef;
			}
			

			/// <summary>
			/// Salva gli elementi selezionati
			/// </summary>
			/// <param name="list"></param>
			public override void saveElements(csiObjectInSelection[] list)
			{
				// Keeps only selected products that pass checkSection and lie at a positive
				// distance, then hands them to the base.
				List<csiObjectInSelection> nl = new List<csiObjectInSelection>();

				foreach (csiObjectInSelection ois in list)
				{
					csiProduct obj = (csiProduct)ois.getCsiObject(component);
					if (!obj.checkSection(this)) {
						// The first product that fails checkSection ends the loop, so later
						// selections are dropped even if they would pass.
						break; //esce se gli elementi selezionati non sono visibili
					}

					// Products at zero or negative distance are skipped, but the loop continues.
					double dist = getDist(obj);
					if (dist <= 0)
						continue;

					nl.Add(ois);
				}

				base.saveElements(nl.ToArray());
			}

			public override csiTypes getTipoAppoggio()
			{
				return csiTypes.ot_Muro;
			}

			public override csiTypes getTipoCampo()
			{
				return csiTypes.ot_CampoSolaioLegno;
			}

			public csiCampoSolaioLegno getCampo()
			{
				// Returns the middle element only when Elementi has exactly three entries and the
				// middle one is of the field type; any other layout gives null.
				if ((Elementi != null) && (Elementi.Length == 3) && (Elementi[1].ot_type == (int)getTipoCampo()))
				{
					return (csiCampoSolaioLegno)component.getObject((int)getTipoCampo(), "ID", Elementi[1].objID.ToString());
				}
				return null;
			}

			public string getNomeTipologiaCampo()
			{
				// Name of the field's tipologia, or an empty string; the B, H and interasse
				// getters read their parameters through it.
				if ((Elementi != null) && (Elementi.Length == 3) && (Elementi[1].ot_type == (int)getTipoCampo()))
				{
					csiCampoSolaioLegno campo = (csiCampoSolaioLegno)component.getObject((int)getTipoCampo(), "ID", Elementi[1].objID.ToString());
					if (campo != null && campo.Tipologia != null)
						return campo.getTipologia().Nome;
					else return "";
				}
				return "";
			}

			/// <summary>
			/// Ritorna l'oggetto bidimensionale consigliato
			/// </summary>
			/// <returns></returns>
			public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
			{
				return null;
			}

			/// <summary>
			/// Ritorna l'oggetto tridimensionale consigliato
			/// </summary>
			/// <returns></returns>
			public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
			{
				return null;
			}

			/// <summary>
			/// Crea una sezione di solaio in legno
			/// </summary>
			public static csiSezioneSolaioLegno add(csiComponent component, point3D pt, point3D pt2, bool bReg)
			{
				// Builds and defaults the object, with both line ends taken from x and y only; it
				// is registered only when bReg is true.
				csiSezioneSolaioLegno obj = new csiSezioneSolaioLegno(component);
				obj.createDataRow();
				obj.setDefault();
				obj.X = pt.x;
				obj.Y = pt.y;
				obj.X2 = pt2.x;
				obj.Y2 = pt2.y;
				if (bReg) component.addNewObject(obj);
				return obj;
			}


			/// <summary>
			/// Posiziona l'oggetto alle coordinate specificate
			/// </summary>
			/// <param name="mode"></param>
			/// <param name="X1"></param>
			/// <param name="Y1"></param>
			/// <param name="X2"></param>
			/// <param name="Y2"></param>
			public override void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
			{
				// Stored coordinates are relative to the reference point, so the absolute targets
				// have rif subtracted; syncronize(false) and syncronize(true) bracket the change.
				csiRifInfo rif = getRif();

				syncronize(false);
				X = X1 - rif.x;
				Y = Y1 - rif.y;
				this.X2 = X2 - rif.x;
				this.Y2 = Y2 - rif.y;
				syncronize(true);
			}

			/// <summary>
			/// Movimento relativo
			/// </summary>
			/// <param name="dx"></param>
			/// <param name="dy"></param>
			public override void moveLocation(csiDrawMode mode, double dx, double dy)
			{
				// Shifts both ends by the same amount, which keeps the line's length and
				// direction.
				syncronize(false);
				X += dx;
				Y += dy;
				X2 += dx;
				Y2 += dy;
				syncronize(true);
			}

			/// <summary>
			/// Crea lo schema di calcolo per il diagramma
			/// </summary>
			public override void prepareForDiagrammi()
			{
				// Same model order as calculate (schema, parameters, standard check, Verifica,
				// span rows, SLU rows), but without messages or exception handling.
				creaSchemaDiCalcolo(Inclinazione, false, false);
				setParametriDiCalcolo();
				checkNormativa();
				csiSezioneSolaio.solaio.Verifica();
				generaSezioniDiCalcolo();
				getRisultatiSLU();
			}

			/// <summary>
			/// Ritorna vero se l'oggetto è stato calcolato
			/// </summary>
			/// <returns></returns>
			public override bool isCalcolato()
			{
				// Always reports calculated, so no caller is asked to rerun the calculation first.
				return true;
			}

			/// <summary>
			/// Numero di condizioni da analizzare per le isolinee
			/// </summary>
			/// <returns></returns>
			public override int getNumCondizioni()
			{
				return 1;
			}
			#endregion CSI

			#region Calcolo
			/// <summary>
			/// Setta i parametri di calcolo
			/// </summary>
			public void setParametriDiCalcolo()
			{
				//setta normativa,materiali,parametri di sicurezza e coeff parziali su solaio
				component.addMessage("#PARAMETRI DI CALCOLO: ");

				// Needs the model to exist already, since the model fields below are written
				// directly.
				component.addMessage("Opzioni progetto: ");
				component.addMessage("Tipo solaio: " + progetto.getVarS("TipoSolaio"));
				component.addMessage("Normativa: " + progetto.getVarS("Normativa"));

				// A standard starting with "NTC" sets Metodo 1; any other standard sets 0.
				if (progetto.getVarS("Normativa").StartsWith("NTC")) csiSezioneSolaio.solaio.Metodo = 1;
				else csiSezioneSolaio.solaio.Metodo = 0;

				component.addMessage("Opzioni materiali: ");
				component.addMessage("Legno: " + TipoLegno + " >> gammaSLU =" + getGammaMatSLU()[0].ToString("0.##"));

				component.addMessage("Opzioni azioni: ");
				// The model receives the three SLU factors from the fields above.
				csiSezioneSolaio.solaio.setCoefficientiAzioniSLU(gammaG1slu, gammaG2slu, gammaQslu);

				component.addMessage("Coeff.azioni SLU: G1=" + gammaG1slu.ToString("0.##"));
				component.addMessage("Coeff.azioni SLU: G2=" + gammaG2slu.ToString("0.##"));
				component.addMessage("Coeff.azioni SLU: Q=" + gammaQslu.ToString("0.##"));

				//variabili appoggiate per la stampa
				progetto.setVar("gammaG1", gammaG1slu);
				progetto.setVar("gammaG2", gammaG2slu);
				progetto.setVar("gammaQ", gammaQslu);
			}

			/// <summary>
			/// Call from user
			/// </summary>
			/// <returns></returns>
			public override bool calculate()
			{
				//clear
				component.clearMessages();

				// Order matters: schema, parameters, Verifica, span rows, then result rows,
				// because each step reads what the step before produced.
				component.addMessage("******** VERIFICA SCHEMA SOLAIO <" + Nome + "> ********");
				//creazione schema e carichi su solaio
				try {
					creaSchemaDiCalcolo(Inclinazione, false, false);
				}
				catch (Exception ex) {
					component.addMessage(ex.ToString());
					return false;
				}

				// creaSchemaDiCalcolo may leave no model, in which case the else branch reports it
				// and returns false.
				if (csiSezioneSolaio.solaio != null) {

					setParametriDiCalcolo();

					// Open SLU and SLE views are cleared in modes 0 and 2 before the new results
					// arrive.
					component.ClearViews(0, (int)csiTypes.ot_SldLSLU);
					component.ClearViews(0, (int)csiTypes.ot_SldLSLE);
					component.ClearViews(2, (int)csiTypes.ot_SldLSLU);
					component.ClearViews(2, (int)csiTypes.ot_SldLSLE);

					checkNormativa();

					component.ClearViews(0, (int)csiTypes.ot_SldLSLE);
					component.ClearViews(0, sezioneSldL.stSldL.ot_type);
					component.ClearViews(0, (int)csiTypes.ot_SldLSLU);

					try {
						//calcolo solaio
						csiSezioneSolaio.solaio.Verifica();
					}
					catch (Exception ex) {
						// The log is saved before the error is reported, so it exists even when
						// Verifica fails.
						csiSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
						component.addError("Errore: " + ex.Message);
						return false;
					}
					csiSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");

					generaSezioniDiCalcolo();					

					// Combination and condition counts are copied from the freshly computed model.
					MaxCombinazioni = csiSezioneSolaio.solaio.getMaxCombinazione();
					MaxCondizioni = csiSezioneSolaio.solaio.getMaxCondizione();

					// Without a field in the middle of Elementi the section has no span and the
					// calculation stops here.
					csiCampoSolaioLegno campo = getCampo();
					if (Object.Equals(campo, null)) {
						component.addError("Errore: Nessuna campata");
						return false;
					}

					component.setCurrentObject((int)csiTypes.ot_CampoSolaioLegno, campo.index);

					component.addMessage("#CARATTERISTICHE GEOMETRICHE");
					component.addMessage("Luce del solaio [m]: " + csiSezioneSolaio.solaio.getLtot().ToString());
					component.addMessage("Inclinazione del solaio [°]: " + Inclinazione.ToString());
					component.addMessage("TRAVI PRINCIPALI");
					component.addMessage("-B=" + campo.TraveB.ToString() + " cm");
					component.addMessage("-H=" + campo.TraveH.ToString() + " cm");
					component.addMessage("TAVOLATO");
					component.addMessage("-Spessore=" + campo.AssitoH.ToString() + " cm");
					component.addMessage("-Larghezza=" + campo.AssitoB.ToString() + " cm");

					component.addMessage("#ANALISI DEI CARICHI a metro lineare di solaio");
					// Only loads above zero are listed.
					if (campo.G1>0) {
						component.addMessage("CARICHI PERMANENTI");
						component.addMessage("-G1=" + campo.G1.ToString() + " kN/mq");
					}
					if (campo.G2 > 0) {
						component.addMessage("CARICHI PERMANENTI NON STRUTTURALI");
						component.addMessage("-G2=" + campo.G2.ToString() + " kN/mq");
					}
					if (campo.Qk > 0) {
						component.addMessage("CARICHI VARIABILI");
						component.addMessage("-Qk=" + campo.Qk.ToString() + " kN/mq");
					}
					if (campo.Qneve > 0) {
						component.addMessage("NEVE");
						component.addMessage("-Qneve=" + campo.Qneve.ToString() + " kN/mq");
					}
					if (campo.Qvento > 0) {
						component.addMessage("VENTO");
						component.addMessage("-Qvento=" + campo.Qvento.ToString() + " kN/mq");
					}

					component.addMessage("#VERIFICHE S.L.U.");

					getRisultatiSLU();

					csiObject[] verslus = component.getObjects(sezioneSldL.stSlSLU.ot_type);
					// The check passes only when exactly three objects of the SLU row type exist
					// in the component.
					if (Object.Equals(verslus, null) || !(verslus.Length == 3)) {
						component.addError("Errore: Nessun risultato o risultati errati SLU");
						return false;
					}

					// Loads are scaled by the cosine of the slope: 0° gives 1, 30° about 0.866.
					double k = Math.Cos(Inclinazione * Math.PI / 180.0);

					csiSezioneVerificaSolaioLegnoSLU ver;
					csiSezioneVerificaSolaioLegnoSLU verSec;

					//verifiche travi principali
					ver = (csiSezioneVerificaSolaioLegnoSLU)verslus[0];
					// The main-beam messages take Q, M, sigma and fmd from the second row, and T,
					// tau and fvd from the first.
					verSec = (csiSezioneVerificaSolaioLegnoSLU)verslus[1];
					component.addMessage("VERIFICA TRAVI PRINCIPALI");
					
					component.addMessage("Q=" + verSec.Q.ToString() + " kN/m (carico a metro x interasse)");
					component.addMessage("Verifica alle tensioni normali in mezzeria");						
						component.addMessage("M=" + verSec.M.ToString() + " kNm");
					component.addMessage("sigma=" + verSec.sigma.ToString() + " N/mmq");
					component.addMessage("fmd=" + verSec.fmd.ToString() + " N/mmq");
					if (verSec.sigma<=verSec.fmd)
					   component.addMessage(">> SEZIONE VERIFICATA");
					else
					   component.addMessage(">> SEZIONE NON VERIFICATA");
					
					component.addMessage("Verifica a taglio");
					component.addMessage("T=" + ver.T.ToString() + " kN");
					component.addMessage("tau=" + ver.tau.ToString() + " N/mmq");
					if (ver.tau <= ver.fvd)
					   component.addMessage(">> SEZIONE VERIFICATA");
					else
					   component.addMessage(">> SEZIONE NON VERIFICATA");
					
					
					//trave secondaria
					if (Orditura.Equals("doppia")) {
						component.addMessage("VERIFICA TRAVI SECONDARIE");
						
						component.addMessage("Verifica alle tensioni normali in mezzeria");

						component.addMessage("Verifica a taglio");
					}

					// Shared by the secondary beam and boarding checks below, which overwrite them
					// in turn.
					double p, q, Gv, I, Es, G, G1, Q, M, T, Wy, sigma, A, tau, y, PDK, PDQ, kdef, fIst, fQp, cmax, umax;
					string verifica;

					component.addMessage("VERIFICA TAVOLATO");
					component.addMessage("Verifica alle tensioni normali in mezzeria");

					component.addMessage("Verifica a taglio");

					component.addMessage("VERIFICA SOVRACCARICHI VERTICALI CONCENTRATI");

					component.addMessage("#VERIFICHE S.L.E.");

					getRisultatiSLE();

					// SLE rows only need to exist here; they are not counted.
					csiObject[] sles = component.getObjects(sezioneSldL.stSlSLE.ot_type);
					if (Object.Equals(sles, null)) {
						component.addError("Errore: Nessun risultato SLE");
						return false;
					}

					verifica = "";
					component.addMessage("VERIFICA TRAVI PRINCIPALI");
					if (Orditura.Equals("doppia")) {
						component.addMessage("VERIFICA TRAVI SECONDARIE");
						// Secondary beam of width p and height q, in cm, spanning the main-beam
						// spacing I_tp converted from cm to m.
						p = B_ts;
						q = H_ts;
						Gv = I_tp/100.0;
						// Second moment of area in cm⁴: p = 10 and q = 20 gives 10 × 8000 / 12 ≈
						// 6667.
						I = p * Math.Pow(q, 3) / 12.0;

						Es = component.getTipologiaParameter(MatTraviSecondarie, "E0mean", 0, true);
						// Self weight per metre: section area in m² times rom / 100; with 10 × 20
						// cm and rom = 420, G = 0.1 × 0.2 × 4.2 = 0.084.
						G = p / 100.0 * q / 100.0 * (rom_ts / 100.0);

						// The beam's own weight spread over its span, G / Gv, is taken out of the
						// field's G2.
						G1 = campo.G2 - G / Gv;
						// Factored line load: self weight with gammaG1, and G1 and Qk spread over
						// the width p / 100 with gammaG2 and gammaQ.
						Q = gammaG1slu * G + gammaG2slu * G1 * p / 100.0 + gammaQslu * campo.Qk * p / 100.0;

						Q = Q * k;

						// Simply supported beam: with Q = 2 kN/m and Gv = 0.6 m, M = 2 × 0.36 / 8
						// = 0.09 kNm and T = 2 × 0.6 / 2 = 0.6 kN.
						M=(Q)*Math.Pow(Gv,2)/8.0;
						T=Q*Gv/2.0;

						//modulo di resistenza
						Wy = p * Math.Pow(q, 2) / 6.0;
						// kNm × 10⁶ gives Nmm and cm³ × 1000 gives mm³: with Wy = 666.7 cm³ and M
						// = 0.09, sigma ≈ 90000 / 666700 ≈ 0.135 N/mm².
						sigma = M * 1000 * 1000 / (Wy * 1000.0);
						A = Kcr * p * q;
						// Rectangular shear peak of 1.5 T / A, with kN → N and cm² → mm²: with T =
						// 0.6 and A = 200 cm², tau = 1800 / 40000 = 0.045 N/mm².
						tau = 3 * (T * 1000) / (2 * A * 100);
						y = getGammaMatSLU()[0];

						//carico totale caratteristico
						PDK = G + G1 * p / 100.0 + campo.Qk * p / 100.0;
						PDK = PDK * k;
						//carico quasi-permanente
						PDQ = G + G1 * p / 100.0 + campo.Qk * p / 100.0;
						PDQ = PDQ * k;

						kdef = getKdef();

						//freccia istantanea e quasi-permanente
						fIst = 5 * PDK * Math.Pow(Gv * 1000, 4) / (384 * Es * I * 100000);
						fQp = 5 * PDQ * Math.Pow(Gv * 1000, 4) / (384 * Es * I * 100000);
						// Final deflection: the instantaneous value plus kdef times the
						// quasi-permanent value.
						cmax = fIst + kdef * fQp;
						// Span / 300 in mm, rounded to two decimals: Gv = 0.6 m gives 2.0.
						umax = Math.Round(Gv * 1000 / 300.0, 2);
						
						verifica = "";
						// Each failed check appends its text, characteristic strengths being
						// divided by the material factor y; if none fails the result is
						// "soddisfatta".
						if (sigma>fmk_ts/y) verifica += "sigma>fmd";
						if (tau>fvk_ts/y) verifica += " tau>fvd";
						if (cmax>umax) verifica += " U>Umax("+umax.ToString()+")";
						if (verifica.Equals("")) verifica = "soddisfatta";

						component.addMessage("Q=" + Math.Round(Q, 2).ToString() + " kN/m (carico a metro x interasse)");
						component.addMessage("M=" + Math.Round(M, 2).ToString() + " kNm");
						component.addMessage("T=" + Math.Round(T, 2).ToString() + " kN");
						component.addMessage("Sigma=" + Math.Round(sigma, 2).ToString() + " N/mmq");
						component.addMessage("Tau=" + Math.Round(tau, 2).ToString() + " N/mmq");
						component.addMessage("Umax=" + Math.Round(cmax, 2).ToString() + " mm");
						component.addMessage("VERIFICA >> "+verifica);

						// Stores the figures for the read-only properties of the secondary beam
						// group.
						setVar("Q_ts", Q);
						setVar("M_ts", M);
						setVar("T_ts", T);
						setVar("Sigma_ts", sigma);
						setVar("Tau_ts", tau);
						setVar("Verifica_ts", verifica);					
					}

					// A S S I T O
					component.addMessage("VERIFICA ASSITO");
					// The boarding check repeats the beam formulas with the boarding's width,
					// thickness and material.
					p = B_ass;
					q = H_ass;
					// The boarding spans between main beams, or between secondary beams when
					// Orditura is "doppia".
					Gv = I_tp / 100.0;
					if (Orditura.Equals("doppia"))
						Gv = I_ts / 100.0;
					I = p * Math.Pow(q, 3) / 12.0;

					Es = component.getTipologiaParameter(MatAssito, "E0mean", 0, true);
					G = p / 100.0 * q / 100.0 * (rom_ass / 100.0);

					G1 = campo.G2 - G / Gv;
					Q = gammaG1slu * G + gammaG2slu * G1 * p / 100.0 + gammaQslu * campo.Qk * p / 100.0;

					Q = Q * k;

					M = (Q) * Math.Pow(Gv, 2) / 8.0;
					T = Q * Gv / 2.0;

					//modulo di resistenza
					Wy = p * Math.Pow(q, 2) / 6.0;
					sigma = M * 1000 * 1000 / (Wy * 1000.0);
					A = Kcr * p * q;
					tau = 3 * (T * 1000) / (2 * A * 100);
					y = getGammaMatSLU()[0];

					//carico totale caratteristico
					PDK = G + G1 * p / 100.0 + campo.Qk * p / 100.0;
					PDK = PDK * k;
					//carico quasi-permanente
					PDQ = G + G1 * p / 100.0 + campo.Qk * p / 100.0;
					PDQ = PDQ * k;

					kdef = getKdef();

					//freccia istantanea e quasi-permanente
					fIst = 5 * PDK * Math.Pow(Gv * 1000, 4) / (384 * Es * I * 100000);
					fQp = 5 * PDQ * Math.Pow(Gv * 1000, 4) / (384 * Es * I * 100000);
					cmax = fIst + kdef * fQp;
					umax = Math.Round(Gv * 1000 / 300.0, 2);

					verifica = "";
					// Same pass and fail rule as for the secondary beams, using the boarding
					// material's fmk and fvk.
					if (sigma > fmk_ass / y) verifica += "sigma>fmd";
					if (tau > fvk_ass / y) verifica += " tau>fvd";
					if (cmax > umax) verifica += " U>Umax(" + umax.ToString() + ")";
					if (verifica.Equals("")) verifica = "soddisfatta";

					component.addMessage("Q=" + Math.Round(Q, 2).ToString() + " kN/m (carico a metro x interasse)");
					component.addMessage("M=" + Math.Round(M, 2).ToString() + " kNm");
					component.addMessage("T=" + Math.Round(T, 2).ToString() + " kN");
					component.addMessage("Sigma=" + Math.Round(sigma, 2).ToString() + " N/mmq");
					component.addMessage("Tau=" + Math.Round(tau, 2).ToString() + " N/mmq");
					component.addMessage("Umax=" + Math.Round(cmax, 2).ToString() + " cm");
					component.addMessage("VERIFICA >> " + verifica);

					setVar("Q_ass", Q);
					setVar("M_ass", M);
					setVar("T_ass", T);
					setVar("Sigma_ass", sigma);
					setVar("Tau_ass", tau);
					setVar("Verifica_ass", verifica);

					if (VerResFuoco) {
						component.addMessage("#VERIFICA INCENDIO");
						// Fire data are found through the record whose ID equals this section's
						// ID; when none exists, only the heading is written.
						csiResistenzaFuocoSolaioLegno fu = (csiResistenzaFuocoSolaioLegno)component.getObject((int)csiTypes.ot_ResFuocoSolaioLegno, "ID", ID.ToString());
						if (fu != null) {
							component.addMessage("Spessore di carbonizzazione dchar=" + Math.Round(fu.dchar, 2) + " mm");
							component.addMessage("Profondità di carbonizzazione def=" + Math.Round(fu.def, 2) + " mm");
						}
					}
					component.addMessage("Calcolo effettuato con successo");
				}
				else {
					component.addMessage("Impossibile creare lo schema");
					return false;
				}
				return true;
			}

			public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
			{
				// Returns a new point with the same coordinates, so callers cannot change pt
				// through the result.
				point3D ptCur = new point3D(pt.x,pt.y,pt.z);
				return ptCur;
			}

			/// <summary>
			/// Genera le sezioni di calcolo
			/// </summary>
			public void generaSezioniDiCalcolo()
			{
				csiSezioneVerificaSolaioLegnoSLU ver = null;

				// Clears every SLU row of that type, not only this section's, before the span rows
				// are rebuilt.
				component.clearData(sezioneSldL.stSlSLU.ot_type);
				generaTratti();
			}

			/// <summary>
			/// Funzione che genera i tratti della sezione
			/// </summary>
			public override void generaTratti()
			{
				// Span rows are rebuilt from scratch for this section, one per model span,
				// counting from 1.
				component.clearData(csiConst.ot_SolaioSezTratto, "Sezione", Nome);
				string nomeAppoggio;
				csiObject obj;
				int i;
				for (i = 1; i <= csiSezioneSolaio.solaio.getNumLuci(); i++) {
					csiTrattoSezioneSolaio ele = new csiTrattoSezioneSolaio(component);
					// Field linked to span i; its loads are copied onto the row at the end of the
					// loop.
					csiCampoSolaio campo = (csiCampoSolaio)csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkLuce(i));
					ele.createDataRow();
					ele.setDefault();
					ele.Sezione = Nome;
					ele.setVar("CampoSolaio", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkLuce(i)).getName());

					// Naming example with a left cantilever and three spans: span 1 "Sbalzo a
					// sinistra" (none, support 1), span 2 "Campata 1" (supports 1, 2), span 3
					// "Campata 2" (supports 2, 3).
					if (i == 1) {
						if (csiSezioneSolaio.solaio.bSbalzoSx) {
							ele.Nome = "Sbalzo a sinistra";
							ele.setVar("Appoggio1", "");
							nomeAppoggio = csiSezioneSolaio.solaio.getLinkAppoggio(1);
							obj = csiObjectLink.getCsiObject(component, nomeAppoggio);
							if (!Object.Equals(obj, null)) ele.setVar("Appoggio2", obj.getVarS("Nome"));
						}
						else {
							ele.Nome = "Campata 1";
							nomeAppoggio = csiSezioneSolaio.solaio.getLinkAppoggio(1);
							obj = csiObjectLink.getCsiObject(component, nomeAppoggio);
							if (!Object.Equals(obj, null)) ele.setVar("Appoggio1", obj.getVarS("Nome"));
							nomeAppoggio = csiSezioneSolaio.solaio.getLinkAppoggio(2);
							obj = csiObjectLink.getCsiObject(component, nomeAppoggio);
							if (!Object.Equals(obj, null)) ele.setVar("Appoggio2", obj.getVarS("Nome"));
						}
					}
					else if (i == csiSezioneSolaio.solaio.getNumLuci()) {
						// A right cantilever has only its inner support; the support index drops
						// by one when there is also a left cantilever.
						if (csiSezioneSolaio.solaio.bSbalzoDx) {
							int n1 = i;
							if (csiSezioneSolaio.solaio.bSbalzoSx) n1 = i - 1;
							ele.Nome = "Sbalzo a destra";
							ele.setVar("Appoggio1", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(n1)).getVarS("Nome"));
							ele.setVar("Appoggio2", "");

						}
						else {
							if (csiSezioneSolaio.solaio.bSbalzoSx) {
								ele.Nome = "Campata " + (i - 1).ToString();
								ele.setVar("Appoggio1", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
								ele.setVar("Appoggio2", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(i)).getVarS("Nome"));
							}
							else {
								ele.Nome = "Campata " + i.ToString();
								ele.setVar("Appoggio1", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(i)).getVarS("Nome"));
								ele.setVar("Appoggio2", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
							}
						}
					}
					else {
						// With a left cantilever, span numbers and support indices run one below
						// the model index i; without one, span i sits between supports i and i +
						// 1.
						if (csiSezioneSolaio.solaio.bSbalzoSx) {
							ele.Nome = "Campata " + (i - 1).ToString();
							ele.setVar("Appoggio1", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
							ele.setVar("Appoggio2", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(i)).getVarS("Nome"));
						}
						else {
							ele.Nome = "Campata " + i.ToString();
							ele.setVar("Appoggio1", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(i)).getVarS("Nome"));
							ele.setVar("Appoggio2", csiObjectLink.getCsiObject(component, csiSezioneSolaio.solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
						}
					}
					ele.Luce = csiSezioneSolaio.solaio.getLuceTratto(i);
					ele.H = csiSezioneSolaio.solaio.getHTratto(i);
					ele.Lt = csiSezioneSolaio.solaio.getLtTratto(i);
					ele.It = csiSezioneSolaio.solaio.getItTratto(i);
					ele.setVar("G1", campo.G1);
					ele.setVar("G2", campo.G2);
					ele.setVar("Qk", campo.Qk);
					ele.setVar("TipoQk", campo.TipoQk);
					ele.setVar("Qneve", campo.Qneve);
					ele.setVar("Qvento", campo.Qvento);
					// Load, moment and shear values from the model are divided by 100 before they
					// are stored on the row.
					ele.Q = csiSezioneSolaio.solaio.getQ(i)/100.0;
					ele.M1 = csiSezioneSolaio.solaio.getM1(i) / 100.0;
          ele.M2 = csiSezioneSolaio.solaio.getM2(i) / 100.0;
          ele.T1 = csiSezioneSolaio.solaio.getT1(i) / 100.0;
          ele.T2 = csiSezioneSolaio.solaio.getT2(i) / 100.0;
					ele.M12 = csiSezioneSolaio.solaio.getM12(i) / 100.0;
					component.addNewObject(ele);
				}
			}

			public override void checkNormativa()
			{
			}
			#endregion Calcolo

			#region RISULTATI
			
			/// <summary>
			/// Genea delle sezioni di calcolo in base ai risultati
			/// </summary>
			public void getRisultatiSLU()
			{
				// Returns without touching any rows when no model exists.
				if (csiSezioneSolaio.solaio == null) return;

				csiSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
				// Fixes combination 4 and condition 1 before reading, so the rows do not depend on
				// what the model was last set to.
				csiSezioneSolaio.solaio.setCombinazione(4);
				csiSezioneSolaio.solaio.setCondizione(1);

				// Only this section's SLU rows are removed.
				component.clearData(sezioneSldL.stSlSLU.ot_type, "Sezione", Nome);
				csiSezioneVerificaSolaioLegnoSLU ver;
				double pos = 0;
				for (int i = 1; i <= csiSezioneSolaio.solaio.getNumLuci(); i++) {
					double[] prog = csiSezioneSolaio.solaio.getProgVerificheSLU(i);
					// Spans whose abscissa array is null get no rows.
					if (prog != null) {
						for (int j = 1; j <= prog.Length; j++) {
							ver = new csiSezioneVerificaSolaioLegnoSLU(component);
							ver.createDataRow();
							ver.setDefault();
							ver.setVar("Sezione", Nome);
							ver.fill((SolaioInLegno)csiSezioneSolaio.solaio, i, prog[j - 1]);
							component.addNewObject(ver);
						}
					}
					pos += csiSezioneSolaio.solaio.getLuceTratto(i);
				}
			}

			public void getRisultatiSLE()
			{
				if (csiSezioneSolaio.solaio == null) return;

				csiSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
				// No combination is set here, so the rows follow the model's current combination;
				// every span must return an abscissa array.
				csiSezioneSolaio.solaio.setCondizione(1);

				component.clearData(sezioneSldL.stSlSLE.ot_type, "Sezione", Nome);
				csiSezioneVerificaSolaioLegnoSLE ver;
				double pos = 0;
				for (int i = 1; i <= csiSezioneSolaio.solaio.getNumLuci(); i++) {
					double[] prog = csiSezioneSolaio.solaio.getProgVerificheSLE(i);
					for (int j = 1; j <= prog.Length; j++) {
						ver = new csiSezioneVerificaSolaioLegnoSLE(component);
						ver.createDataRow();
						ver.setDefault();
						ver.Sezione = Nome;
						ver.fill((SolaioInLegno)csiSezioneSolaio.solaio, i, prog[j - 1]);
						component.addNewObject(ver);
					}
					pos += csiSezioneSolaio.solaio.getLuceTratto(i);
				}
			}

			public void getRisultatiFUOCO()
			{
				// Uses combination 4 and condition 1 like the SLU pass.
				if (Object.Equals(csiSezioneSolaio.solaio, null)) return;

				csiSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
				csiSezioneSolaio.solaio.setCombinazione(4);
				csiSezioneSolaio.solaio.setCondizione(1);

				component.clearData(sezioneSldL.stSlF.ot_type, "Sezione", Nome);
				csiSezioneVerificaSolaioLegnoFUOCO ver;
				double pos = 0;
				for (int i = 1; i <= csiSezioneSolaio.solaio.getNumLuci(); i++) {
					double[] prog = csiSezioneSolaio.solaio.getProgVerificheFUOCO(i);
					if (prog != null) {
						for (int j = 1; j <= prog.Length; j++) {
							ver = new csiSezioneVerificaSolaioLegnoFUOCO(component);
							ver.createDataRow();
							ver.setDefault();
							ver.setVar("Sezione", Nome);
							double d1 = 0;
							double d2 = 0;
							csiResistenzaFuocoSolaioLegno fu = (csiResistenzaFuocoSolaioLegno)component.getObject((int)csiTypes.ot_ResFuocoSolaioLegno, "ID", ID.ToString());
							if (fu != null) {
								// Charring inputs come from def divided by 10: def = 35 gives d1 =
								// 7 and d2 = 3.5, or d2 = 7 when Pos is "4 lati".
								d1 = 2 * fu.def / 10.0;
								d2 = fu.def / 10.0;
								if (fu.Pos.Equals("4 lati")) d2 += fu.def / 10.0;
							}
							ver.fill((SolaioInLegno)csiSezioneSolaio.solaio, i, prog[j - 1],d1,d2);
							component.addNewObject(ver);
						}
					}
					pos += csiSezioneSolaio.solaio.getLuceTratto(i);
				}
			}

			/// <summary>
			/// Returns an empty array, so no positions are offered.
			/// </summary>
			public override string[] getPosizioni()
			{
				List<string> v = new List<string>();
				return v.ToArray();
			}
			#endregion RISULTATI

			public void makeResults(csiPrintDocument print)
			{
				csiObject opt = component.getObject((int)getPrintOptions(), 1);
				// Nothing happens without the print options object with index 1.
				if (Object.Equals(opt, null)) return;
				csiPrintDocument.Document doc = null;
				bool[] bRes = new[] { true, true, true, true, true };

				// The three blocks write the same five slots, so when the standard starts with
				// "NTC", bRes ends up holding the Verifiche flags.
				if (progetto.getVarS("Normativa").StartsWith("NTC")) {
					bRes[0] = opt.getVarB("CondizioniQP");
					bRes[1] = opt.getVarB("CondizioniF");
					bRes[2] = opt.getVarB("CondizioniR");
					bRes[3] = opt.getVarB("CondizioniU");
					bRes[4] = opt.getVarB("CondizioniUS");
				}
				if (progetto.getVarS("Normativa").StartsWith("NTC")) {
					bRes[0] = opt.getVarB("InviluppiQP");
					bRes[1] = opt.getVarB("InviluppiF");
					bRes[2] = opt.getVarB("InviluppiR");
					bRes[3] = opt.getVarB("InviluppiU");
					bRes[4] = opt.getVarB("InviluppiUS");
				}
				if (progetto.getVarS("Normativa").StartsWith("NTC")) {
					bRes[0] = opt.getVarB("VerificheQP");
					bRes[1] = opt.getVarB("VerificheF");
					bRes[2] = opt.getVarB("VerificheR");
					bRes[3] = opt.getVarB("VerificheU");
					bRes[4] = opt.getVarB("VerificheUS");
				}
			}

			public override void onAlternativeNewObject()
			{
				// Creates an unregistered section at the origin and hands it to the wizard, which
				// then calls setWizardData.
				csiSezioneSolaioLegno obj = add(component, new point3D(0, 0), new point3D(0, 0), false);
				if (obj != null)
					csiActionCommand.ShowWizard(component, this, obj);
				else csiActionCommand.ShowMessage(component, this, "Impossibile creare l'elemento");
			}

			public override void setWizardData(object data)
			{
				csiWizardDataSezioneSolaio wizdata = data as csiWizardDataSezioneSolaio;

				// Only the one-span case builds anything; other span counts leave the component
				// unchanged.
				if (wizdata.NumCampate == 1) {
					double muroheight = 50.0;
					double alp = 100.0;

					csiPiano piano = (csiPiano)component.getObject((int)csiTypes.ot_Piano, 1);
					if (piano != null)
					{
							csiMuro muro2 = csiMuro.add(component, piano.Nome, new point3D(0, 0, 0), new point3D(0, alp, 0), false);
							muro2.Tipologia = wizdata.tMuro;

							double thick2 = muro2.getTipologia().Forma3D.getLarghezza(uSdM_L.cm);

							csiCampoSolaioLegno inserto = csiCampoSolaioLegno.add(component);
							// The wizard span is multiplied by 100 to give the layout's cm: 3.5
							// gives a 350 wide field.
							csiRappresentazioneArea.createRectangle(inserto, thick2, 0, wizdata.LuciCampate[0]*100, alp);
							inserto.Tipologia = wizdata.tSolaio;

							// Same geometry as add, with the wizard's wall and floor tipologie in
							// place of the import values.
							csiMuro muro = csiMuro.add(component, piano.Nome, new point3D(thick2 + thick2 / 2.0 + wizdata.LuciCampate[0]*100, 0, 0), new point3D(thick2 + thick2 / 2.0 + wizdata.LuciCampate[0]*100, alp, 0), false);
							muro.Tipologia = wizdata.tMuro;

							csiSezioneSolaioLegno cs = csiSezioneSolaioLegno.add(component, new point3D(-muroheight - thick2, muroheight, 0), new point3D(thick2 + thick2 / 2.0 + wizdata.LuciCampate[0]*100 + muroheight, muroheight, 0), true);
							cs.Piano = piano.Nome;

							string elements = muro2.csiType().ToString() + "." + muro2.ID.ToString() + ";" +
											  inserto.csiType().ToString() + "." + inserto.ID.ToString() + ";" +
											  muro.csiType().ToString() + "." + muro.ID.ToString();
							cs.setElements(elements);
							cs.bAuto = true;
						}
					}
			}

			#region PROPERTIES
			[DisplayName("Tipo di legno")]
			[Description("Tipo di legno")]
			[Category("A) Generale")]
			[TypeConverter(typeof(objStringConverter))]
			public string TipoLegno
			{
				// Falls back to the first wood type when the stored value is missing or not valid.
				get { return getCheckString("TipoLegno", _ListofTipoLegno[0]); }
				set { setVar("TipoLegno", value); }
			}

			[DisplayName("Orditura")]
			[Description("Tipo di solaio")]
			[Category("A) Generale")]
			[TypeConverter(typeof(objStringConverter))]
			public string Orditura
			{
				get
				{
					// Derived on every read from the secondary beam size, and written back, so the
					// stored value always follows the field tipologia.
					string ord = _ListofTipoOrditura[0];
					if (B_ts > 0 && H_ts > 0) ord = _ListofTipoOrditura[1];
					return setVarS("Orditura", ord);
				}
			}

			[DisplayName("Classe di servizio")]
			[Description("Classe di servizio")]
			[Category("A) Generale")]
			[TypeConverter(typeof(objStringConverter))]
			public string ClasseServizio
			{
				// Defaults to the first NTC08 service class; getKmod and getKdef compare against
				// these list entries.
				get { return getCheckString("ClasseServizio", NTC08._ListofClasseServizio[0]); }
				set { setVar("ClasseServizio", value); }
			}

			[DisplayName("Durata del carico")]
			[Description("Durata del carico prevalente")]
			[Category("A) Generale")]
			[TypeConverter(typeof(objStringConverter))]
			public string DurataCarico
			{
				get { return getCheckString("DurataCarico", NTC08._ListofDurataCarico[0]); }
				set { setVar("DurataCarico", value); }
			}

			[DisplayName("Verifica di resistenza al fuoco")]
			[Description("Verifica di resistenza al fuoco")]
			[Category("A) Generale")]
			[TypeConverter(typeof(edsBooleanConverter))]
			public bool VerResFuoco
			{
				get { return getVarB("VerResFuoco"); }
				set { setVar("VerResFuoco", value); }
			}

			[DisplayName("Coeff.rid a taglio")]
			[Description("Coeff.di riduzione della larghezza della trave nella verifica a taglio per effetto della fessurazione")]
			[Category("A) Generale")]
			public double Kcr
			{
				// init replaces 0 with 1.0, because calculate multiplies the shear area by this
				// factor.
				get { return getVarD("Kcr"); }
				set { setVar("Kcr", value); }
			}

			[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
			[DisplayName("Legno travi principali")]
			[Description("Legno utilizzato per le travi principali")]
			[Category("D) Calcolo")]
			public string MatTraviPrincipali
			{
				get { return getVarS("MatTraviPrincipali"); }
				set { setVar("MatTraviPrincipali", value); }
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("fmk")]
			[Description("Resistenza a flessione")]
			[Category("D) Calcolo")]
			public double fmk_tp
			{
				// Read from the main-beam material's "Fmk" parameter, defaulting to 0, and stored
				// on every read.
				get { return setVarD("fmk_tp", component.getTipologiaParameter(MatTraviPrincipali, "Fmk", 0, true)); }
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("fvk")]
			[Description("Resistenza a taglio")]
			[Category("D) Calcolo")]
			public double fvk_tp
			{
				get { return setVarD("fvk_tp", component.getTipologiaParameter(MatTraviPrincipali, "Fvk", 0, true)); }
			}

			[SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
			[DisplayName("rom")]
			[Description("Massa volumica media")]
			[Category("D) Calcolo")]
			public double rom_tp
			{
				get { return setVarD("rom_tp", component.getTipologiaParameter(MatTraviPrincipali, "rom", 0, true)); }
			}

			[SdMAttribute(uSdM.cm, uSdM.cm)]
			[DisplayName("B")]
			[Description("Larghezza della sezione")]
			[Category("D) Calcolo")]
			public double B_tp
			{
				// Sizes come from the field tipologia; with no field the name is empty and the
				// default 0 is used.
				get { return setVarD("B_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_b", 0, true)); }
			}

			[SdMAttribute(uSdM.cm, uSdM.cm)]
			[DisplayName("H")]
			[Description("Altezza della sezione")]
			[Category("D) Calcolo")]
			public double H_tp
			{
				get { return setVarD("H_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_h", 0, true)); }
			}

			[SdMAttribute(uSdM.cm, uSdM.cm)]
			[DisplayName("Interasse")]
			[Description("Interasse della sezione")]
			[Category("D) Calcolo")]
			public double I_tp
			{
				get { return setVarD("I_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It", 0, true)); }
			}

			[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
			[DisplayName("Legno travi secondarie")]
			[Description("Legno utilizzato per le travi secondarie")]
			[Category(catCalcoloTraviS)]
			public string MatTraviSecondarie
			{
				get { return getVarS("MatTraviSecondarie"); }
				set { setVar("MatTraviSecondarie", value); }
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("fmk")]
			[Description("Resistenza a flessione")]
			[Category(catCalcoloTraviS)]
			public double fmk_ts
			{
				get
				{
					// Stays 0 when no tipologia with the secondary material name exists.
					double val = 0;
					csiTipologia tip = component.getTipologia(MatTraviSecondarie, true);
					if (tip != null) val = tip.getParameter("Fmk");
					return setVarD("fmk_ts", val);
				}
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("fvk")]
			[Description("Resistenza a taglio")]
			[Category(catCalcoloTraviS)]
			public double fvk_ts
			{
				get
				{
					double val = 0;
					csiTipologia tip = component.getTipologia(MatTraviSecondarie, true);
					if (tip != null) val = tip.getParameter("Fvk");
					return setVarD("fvk_ts", val);
				}
			}

			[SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
			[DisplayName("rom")]
			[Description("Massa volumica media")]
			[Category(catCalcoloTraviS)]
			public double rom_ts
			{
				get
				{
					double val = 0;
					csiTipologia tip = component.getTipologia(MatTraviSecondarie, true);
					if (tip != null) val = tip.getParameter("rom");
					return setVarD("rom_ts", val);
				}
			}

			[SdMAttribute(uSdM.cm, uSdM.cm)]
			[DisplayName("B")]
			[Description("Larghezza della sezione")]
			[Category(catCalcoloTraviS)]
			public double B_ts
			{
				get { return setVarD("B_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_b", 0, true)); }
			}

			[SdMAttribute(uSdM.cm, uSdM.cm)]
			[DisplayName("H")]
			[Description("Altezza della sezione")]
			[Category(catCalcoloTraviS)]
			public double H_ts
			{
				get { return setVarD("H_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_h", 0, true)); }
			}

			[SdMAttribute(uSdM.cm, uSdM.cm)]
			[DisplayName("Interasse")]
			[Description("Interasse della sezione")]
			[Category(catCalcoloTraviS)]
			public double I_ts
			{
				get { return setVarD("I_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_It", 0, true)); }
			}

			[SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
			[DisplayName("Carico")]
			[Description("Carico totale sull'assito")]
			[Category(catCalcoloTraviS)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double Q_ts
			{
				// Read-only; filled by calculate, and only when Orditura is "doppia".
				get { return getVarD("Q_ts"); }
			}

			[SdMAttribute(uSdM.kNm, uSdM.kNm)]
			[DisplayName("Momento")]
			[Description("Momento sull'assito")]
			[Category(catCalcoloTraviS)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double M_ts
			{
				get { return getVarD("M_ts"); }
			}

			[SdMAttribute(uSdM.kN, uSdM.kN)]
			[DisplayName("Taglio")]
			[Description("Carico totale sull'assito")]
			[Category(catCalcoloTraviS)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double T_ts
			{
				get { return getVarD("T_ts"); }
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("Sigma")]
			[Description("Sigma in condizione ultima")]
			[Category(catCalcoloTraviS)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double sigma_ts
			{
				get { return getVarD("sigma_ts"); }
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("Tau")]
			[Description("Tau in condizione ultima")]
			[Category(catCalcoloTraviS)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double tau_ts
			{
				get { return getVarD("tau_ts"); }
			}

			[DisplayName("Verifica")]
			[Description("Verifica sigma<=fmt tau<=fvd")]
			[Category(catCalcoloTraviS)]
			public string Verifica_ts
			{
				get { return getVarS("Verifica_ts"); }
			}

			[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
			[DisplayName("Legno assito")]
			[Description("Legno utilizzato per l'assito")]
			[Category(catCalcoloAssito)]
			public string MatAssito
			{
				get { return getVarS("MatAssito"); }
				set { setVar("MatAssito", value); }
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("fmk")]
			[Description("Resistenza a flessione")]
			[Category(catCalcoloAssito)]
			public double fmk_ass
			{
				get
				{
					double val = 0;
					csiTipologia tip = component.getTipologia(MatAssito, true);
					if (tip != null) val = tip.getParameter("Fmk");
					return setVarD("fmk_ass", val);
				}
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("fvk")]
			[Description("Resistenza a taglio")]
			[Category(catCalcoloAssito)]
			public double fvk_ass
			{
				get
				{
					double val = 0;
					csiTipologia tip = component.getTipologia(MatAssito, true);
					if (tip != null) val = tip.getParameter("Fvk");
					return setVarD("fvk_ass", val);
				}
			}

			[SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
			[DisplayName("rom")]
			[Description("Massa volumica media")]
			[Category(catCalcoloAssito)]
			public double rom_ass
			{
				get
				{
					double val = 0;
					csiTipologia tip = component.getTipologia(MatAssito, true);
					if (tip != null) val = tip.getParameter("rom");
					return setVarD("rom_ass", val);
				}
			}

			[SdMAttribute(uSdM.cm, uSdM.cm)]
			[DisplayName("B")]
			[Description("Larghezza della sezione")]
			[Category(catCalcoloAssito)]
			public double B_ass
			{
				get { return setVarD("B_ass", component.getTipologiaParameter(getNomeTipologiaCampo(), "assito_b", 0, true)); }
			}

			[SdMAttribute(uSdM.cm, uSdM.cm)]
			[DisplayName("H")]
			[Description("Altezza della sezione")]
			[Category(catCalcoloAssito)]
			public double H_ass
			{
				get { return setVarD("H_ass", component.getTipologiaParameter(getNomeTipologiaCampo(), "assito_h", 0, true)); }
			}

			[SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
			[DisplayName("Carico")]
			[Description("Carico totale sull'assito")]
			[Category(catCalcoloAssito)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double Q_ass
			{
				// Read-only; calculate fills it on every successful run.
				get { return getVarD("Q_ass"); }
			}

			[SdMAttribute(uSdM.kNm, uSdM.kNm)]
			[DisplayName("Momento")]
			[Description("Momento sull'assito")]
			[Category(catCalcoloAssito)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double M_ass
			{
				get { return getVarD("M_ass"); }
			}

			[SdMAttribute(uSdM.kN, uSdM.kN)]
			[DisplayName("Taglio")]
			[Description("Carico totale sull'assito")]
			[Category(catCalcoloAssito)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double T_ass
			{
				get { return getVarD("T_ass"); }
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("Sigma")]
			[Description("Sigma in condizione ultima")]
			[Category(catCalcoloAssito)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double sigma_ass
			{
				get { return getVarD("sigma_ass"); }
			}

			[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
			[DisplayName("Tau")]
			[Description("Tau in condizione ultima")]
			[Category(catCalcoloAssito)]
			[TypeConverter(typeof(selneNorDoubleConverter))]
			public double tau_ass
			{
				get { return getVarD("tau_ass"); }
			}

			[DisplayName("Verifica")]
			[Description("Verifica sigma<=fmt tau<=fvd")]
			[Category(catCalcoloAssito)]
			public string Verifica_ass
			{
				get { return getVarS("Verifica_ass"); }
			}
			#endregion PROPERTIES
		}
		#endregion csiSezioneSolaioLegno
}
