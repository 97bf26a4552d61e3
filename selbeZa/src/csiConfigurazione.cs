/*
 * Defines the data objects used to compare named configurations of a model. csiConfigurazione
 * holds the configurations. Its static setConfigurationModel applies each csiVoceConfigurazione
 * entry to the model objects it matches and records their prior values. restoreModel reverses
 * those changes. raffronta runs the comparison: startResult rebuilds one csiVoceConfronto row per
 * csiParametroConfigurazione. It then recalculates the plain model and each configuration in turn
 * (apply, recalc, restore). After each run, retrieveResult writes the values it reads into column
 * Valore0 for the model or Valore{i} for configuration i. csiParametroConfigurazione fills its
 * property-grid drop-downs from static arrays shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace selbeZa
{
	#region csiConfigurazione
	/// <summary>
	/// One named configuration record. Nome is its key: getCheck checks it on insert, and entries
	/// and comparison columns use it to refer to this configuration.
	/// </summary>
	public class csiConfigurazione : csiObject
	{
		#region csiConfigurazione(csiComponent component) &&
		/// <summary>
		/// Builds the object at index 0 without calling init, so it does not become the component's
		/// current object. The index constructors do call init.
		/// </summary>
		public csiConfigurazione(csiComponent component)
			: base(component, 0)
		{

		}
		#endregion

		#region csiConfigurazione(csiComponent component, int index) &&
		public csiConfigurazione(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		/// <summary>
		/// bInit lets a caller skip init and so avoid changing the component's current object.
		/// </summary>
		public csiConfigurazione(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) init();
		}
		#endregion

		#region init &&
		public override void init()
		{
			base.init();
			// Registers this instance as the component's current object after base initialisation,
			// so any constructor that runs init changes the component's selection as a side
			// effect.
			component.setCurrentObject(this);
		}
		#endregion
		#region setDefault &&
		public override void setDefault()
		{
			base.setDefault();
		}
		#endregion

		#region objectName &&
		public override string objectName()
		{
			return "Configurazione";
		}
		#endregion
		#region objectListName &&
		public override string objectListName()
		{
			return "Configurazioni";
		}
		#endregion
		#region csiType &&
		public override int csiType()
		{
			return csiObjectsType.cso_configurazione;
		}
		#endregion
		#region getCheck &&
		/// <summary>
		/// On insert, rejects a Nome that already exists, counted through the component. In any
		/// mode, rejects an empty Nome. The duplicate test runs first, so it wins when both would
		/// fail.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
				return csiCheck.getFalse("Nome già utilizzato");
			else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
			else return csiCheck.getTrue();
		}
		#endregion

		#region getCommands &&
		/// <summary>
		/// Builds the list afresh on every call. cmd numbers come from commands.Count + 1, so the
		/// order of the Add calls fixes them as 1, 2 and 3. ExecuteAction maps an action number
		/// back to a title through getCommandKey. Keys are the titles, so titles must stay unique.
		/// </summary>
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd = null;

			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true; cmd.cmd = commands.Count + 1; cmd.title = "Voci della configurazione";
			cmd.bDataEditView = true; cmd.bDataListView = true; cmd.icon = 264;
			commands.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true; cmd.cmd = commands.Count + 1; cmd.bNoObjAction = true;
			cmd.title = "Parametri da raffrontare"; cmd.bDataListView = true; cmd.icon = (int)csiResourceIcon.gpi_table_delete;
			commands.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true; cmd.cmd = commands.Count + 1; cmd.bNoObjAction = true;
			cmd.title = "Raffronta"; cmd.bDataListView = true; cmd.icon = (int)csiResourceIcon.gpi_collections_accept;
			commands.Add(cmd.title, cmd);


			return commands;
		}
		#endregion



		#region ExecuteAction &&
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Dispatches on a substring of the command title, so renaming a title in getCommands
			// changes which branch runs.
			string thisAction = component.getCommandKey(getCommands(), action);

			if (thisAction.Contains("Voci"))
			{
				// Inside the grid editor, the entries open in a list editor directly. Elsewhere, a
				// default entry bound to this configuration is prepared first, and then a filtered
				// list command is issued.
				if (sender.GetType().Name == "frmDataGridEditor")
				{
					csiActionCommand.ShowListEditor(component, this, csiObjectsType.cso_voceConfigurazione, "Voci di configurazione", true);
				}
				else
				{
					csiVoceConfigurazione model = (csiVoceConfigurazione)component.getObject(csiObjectsType.cso_voceConfigurazione);
					if (!Object.Equals(model, null))
					{
						// Resets the template entry and pre-fills it with this Nome, so entries
						// created from the list belong to this configuration.
						model.createDataRow(false); model.init(); model.setDefault(); model.Configurazione = this.Nome;
						component.setDefaultObject(model);
					}
					// Makes this configuration current again, by type and index, before the
					// command is handed to the component.
					component.setCurrentObject(this.csiType(), index);

					csiActionCommand cmd = new csiActionCommand(component, this);
					// Quotes Nome and doubles any single quote in it, so l'acqua becomes
					// Configurazione='l''acqua'. A null Nome gives an empty literal.
					cmd.cmd = 1; cmd.ot_type = csiObjectsType.cso_voceConfigurazione; cmd.filter = "Configurazione='" + (this.Nome ?? "").Replace("'", "''") + "'";
					cmd.title = "Voci di configurazione"; cmd.bDataEditView = true; cmd.bDataListView = true; cmd.icon = (int)csiResourceIcon.gpi_collections_folder_green;
					component.handleCommand(cmd);
				}
				return true;
			}
			else if (thisAction.Contains("Parametri"))
			{
				// Prepares the same default template as the entries branch, but with no
				// configuration filter: the comparison parameters are not tied to any
				// configuration.
				csiParametroConfigurazione model = (csiParametroConfigurazione)component.getObject(csiObjectsType.cso_parametroConfigurazione);
				if (!Object.Equals(model, null))
				{
					model.createDataRow(false); model.init(); model.setDefault();
					component.setDefaultObject(model);
				}

				csiActionCommand cmd = new csiActionCommand(component, this);
				cmd.cmd = 1; cmd.ot_type = csiObjectsType.cso_parametroConfigurazione; cmd.title = "Parametri di visualizzazione";
				cmd.bDataEditView = true; cmd.bDataListView = true; cmd.icon = (int)csiResourceIcon.gpi_collections_folder_green;
				component.handleCommand(cmd);
				return true;
			}
			else if (thisAction.Contains("Raffronta"))
			{
				// Runs the comparison, then falls through to the base handler, whereas the other
				// two branches return true directly.
				raffronta();
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion

		#region setConfigurationModel &&
		/// <summary>
		///  Setta il modello per la configurazione richiesta
		/// </summary>
		/// <param name="component">componente chiamante</param>
		/// <param name="configName">nome della configurazione da settare</param>
		public static void setConfigurationModel(csiComponent component, string configName)
		{
			// Does nothing if no configuration has this name. Otherwise it walks the
			// configuration's entries. Each entry selects target objects by TipoElemento and
			// Filtro, then applies TipoOperazione to them, saving prior values in ValoreOriginale
			// for restoreModel.
			csiConfigurazione config = (csiConfigurazione)component.getObject(csiObjectsType.cso_configurazione, "Nome", configName);

			if (config != null)
			{
				csiObject[] vociConf = component.getObjects(csiObjectsType.cso_voceConfigurazione, "Configurazione", configName);

				if (vociConf != null)
				{
					foreach (csiObject objConf in vociConf)
					{
						csiVoceConfigurazione voce = (csiVoceConfigurazione)objConf;
						// Skips entries whose TipoElemento resolves to no known type (0).
						int csiObjTypeToConfig = component.getCsiTypeByName(voce.TipoElemento);

						if (csiObjTypeToConfig == 0)
						{
							continue;
						}

						csiObject[] arrObj = null;
						// An empty filter skips the entry; it does not match everything.
						if (voce.Filtro.Equals(""))
						{
							continue;
						}
						// Filtro is read three ways. If it contains =, LIKE, a quote, < or >, it
						// is passed as a filter expression and bFiltro is set. Otherwise '*'
						// selects every object of the type. Any other text is an exact Nome:
						// Filtro C12 selects the object named C12, while Nome LIKE 'C%' goes
						// through as an expression.
						if ((voce.Filtro.Contains("=") ||
							voce.Filtro.Contains("LIKE") ||
							 voce.Filtro.Contains("'")  ||
							 voce.Filtro.Contains("<")  ||
							 voce.Filtro.Contains(">")) )
						{
							arrObj = component.getObjects(csiObjTypeToConfig, voce.Filtro);
							voce.bFiltro = true;
						}
						else if (voce.Filtro.Contains("*")) arrObj = component.getObjects(csiObjTypeToConfig);
						else arrObj = component.getObjects(csiObjTypeToConfig, "Nome", voce.Filtro);

						// A missing or empty selection applies nothing.
						if (arrObj != null && arrObj.Length > 0)
						{
							// With exactly one target, all operations are available, including
							// setting Tipologia and replacing a value. With several targets, only
							// disabling and the four arithmetic operations run.
							if (arrObj.Length == 1)
							{
								// Operations are matched by substring in this order, so text
								// containing two keywords takes the first branch that matches.
								// Disabling casts the target to csiProduct, so the entry's type
								// must yield csiProduct objects.
								if (voce.TipoOperazione.Contains("Disabilita elemento"))
								{
									((csiProduct)arrObj[0]).Disabilitato = true;
								}
								else if (voce.TipoOperazione.Contains("tipologia"))
								{
									// Saves the old Tipologia so restoreModel can write it back.
									voce.ValoreOriginale = arrObj[0].getVarS("Tipologia");
									arrObj[0].setVarS("Tipologia", voce.Valore);
								}
								else if (voce.TipoOperazione.Contains("Cambia valore"))
								{
									voce.ValoreOriginale = arrObj[0].getVarS(voce.Proprietà);
									arrObj[0].setVarS(voce.Proprietà, voce.Valore);
								}
								else if (voce.TipoOperazione.Contains("Aumenta"))
								{
									voce.ValoreOriginale = arrObj[0].getVarS(voce.Proprietà);
									// Reads the property as text, converts it and Valore to
									// double, and writes a double back. For example, original 10
									// and Valore 2.5 give 12.5 for Aumenta, 7.5 for Diminuisci, 25
									// for Moltiplica and 4 for Dividi.
									double value = component.convertToDouble(voce.ValoreOriginale);
									value += component.convertToDouble(voce.Valore);
									arrObj[0].setVarD(voce.Proprietà, value);
								}
								else if (voce.TipoOperazione.Contains("Diminuisci"))
								{
									voce.ValoreOriginale = arrObj[0].getVarS(voce.Proprietà);
									double value = component.convertToDouble(voce.ValoreOriginale);
									value -= component.convertToDouble(voce.Valore);
									arrObj[0].setVarD(voce.Proprietà, value);
								}
								else if (voce.TipoOperazione.Contains("Moltiplica"))
								{
									voce.ValoreOriginale = arrObj[0].getVarS(voce.Proprietà);
									double value = component.convertToDouble(voce.ValoreOriginale);
									value *= component.convertToDouble(voce.Valore);
									arrObj[0].setVarD(voce.Proprietà, value);
								}
								else if (voce.TipoOperazione.Contains("Dividi"))
								{
									voce.ValoreOriginale = arrObj[0].getVarS(voce.Proprietà);
									double value = component.convertToDouble(voce.ValoreOriginale);
									// Both operands are double, so a Valore of 0 gives infinity or
									// NaN here, not an exception.
									value /= component.convertToDouble(voce.Valore);
									arrObj[0].setVarD(voce.Proprietà, value);
								}
							}
							else
							{
								// ValoreOriginale is overwritten on every pass, so after the loop
								// it holds only the last object's prior value. restoreModel
								// reverses the arithmetic from Valore, not from ValoreOriginale.
								voce.num = arrObj.Length;
								foreach (csiObject obj in arrObj)
								{
									if (voce.TipoOperazione.Contains("Disabilita elemento"))
									{
										((csiProduct)obj).Disabilitato = true;
									}
									else if (voce.TipoOperazione.Contains("Aumenta"))
									{
										voce.ValoreOriginale = obj.getVarS(voce.Proprietà);
										double value = component.convertToDouble(voce.ValoreOriginale);
										value += component.convertToDouble(voce.Valore);
										obj.setVarD(voce.Proprietà, value);
									}
									else if (voce.TipoOperazione.Contains("Diminuisci"))
									{
										voce.ValoreOriginale = obj.getVarS(voce.Proprietà);
										double value = component.convertToDouble(voce.ValoreOriginale);
										value -= component.convertToDouble(voce.Valore);
										obj.setVarD(voce.Proprietà, value);
									}
									else if (voce.TipoOperazione.Contains("Moltiplica"))
									{
										voce.ValoreOriginale = obj.getVarS(voce.Proprietà);
										double value = component.convertToDouble(voce.ValoreOriginale);
										value *= component.convertToDouble(voce.Valore);
										obj.setVarD(voce.Proprietà, value);
									}
									else if (voce.TipoOperazione.Contains("Dividi"))
									{
										voce.ValoreOriginale = obj.getVarS(voce.Proprietà);
										double value = component.convertToDouble(voce.ValoreOriginale);
										value /= component.convertToDouble(voce.Valore);
										obj.setVarD(voce.Proprietà, value);
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion
		#region restoreModel &&
		/// <summary>
		///  Ripristina il modello alla condizione iniziale
		/// </summary>
		/// <param name="component">componente chiamante</param>
		/// <param name="configName">nome della configurazione dal quale ripristinare il modello</param>
		public static void restoreModel(csiComponent component, string configName)
		{
			// Uses the same lookup, the same skipping of unresolved types and empty filters, and
			// the same three-way reading of Filtro as setConfigurationModel. Both therefore select
			// the same objects, provided the data has not changed in between.
			csiConfigurazione config = (csiConfigurazione)component.getObject(csiObjectsType.cso_configurazione, "Nome", configName);

			if (config != null)
			{
				csiObject[] vociConf = component.getObjects(csiObjectsType.cso_voceConfigurazione, "Configurazione", configName);
				if (vociConf != null)
				{
					foreach (csiObject objConf in vociConf)
					{
						csiVoceConfigurazione voce = (csiVoceConfigurazione)objConf;
						int csiObjTypeToConfig = component.getCsiTypeByName(voce.TipoElemento);
						if (csiObjTypeToConfig == 0) continue;
						csiObject[] arrObj = null;
						if (voce.Filtro.Equals("")) continue;
						if ((voce.Filtro.Contains("=") ||
							voce.Filtro.Contains("LIKE") ||
							voce.Filtro.Contains("'") ||
							voce.Filtro.Contains("<") ||
							voce.Filtro.Contains(">")) )
						{
							arrObj = component.getObjects(csiObjTypeToConfig, voce.Filtro);
							voce.bFiltro = true;
						}
						else if (voce.Filtro.Contains("*")) arrObj = component.getObjects(csiObjTypeToConfig);
						else arrObj = component.getObjects(csiObjTypeToConfig, "Nome", voce.Filtro);

						// Every target found is restored; an empty array simply skips the loop.
						if (arrObj != null)
						{
							foreach (csiObject obj in arrObj)
							{
								// Sets Disabilitato to false regardless of its value before the
								// configuration was applied.
								if (voce.TipoOperazione.Contains("Disabilita elemento"))
								{
									((csiProduct)obj).Disabilitato = false;
								}
								else if (voce.TipoOperazione.Contains("tipologia"))
								{
									// Restores the saved value only when the selection has exactly
									// one object, matching the single-target case in which
									// setConfigurationModel recorded it.
									if (arrObj.Length == 1) obj.setVarS("Tipologia", voce.ValoreOriginale);
								}
								else if (voce.TipoOperazione.Contains("Cambia valore"))
								{
									if (arrObj.Length == 1) obj.setVarS(voce.Proprietà, voce.ValoreOriginale);
								}
								else if (voce.TipoOperazione.Contains("Aumenta"))
								{
									double numero2 = Convert.ToDouble(voce.Valore);
									double valoreAttuale = obj.getVarD(voce.Proprietà);
									double valFinale = valoreAttuale - numero2;
									obj.setVar(voce.Proprietà, valFinale);
								}
								else if (voce.TipoOperazione.Contains("Diminuisci"))
								{
									double numero2 = Convert.ToDouble(voce.Valore);
									double valoreAttuale = obj.getVarD(voce.Proprietà);
									double valFinale = valoreAttuale + numero2;
									obj.setVar(voce.Proprietà, valFinale);
								}
								else if (voce.TipoOperazione.Contains("Moltiplica"))
								{
									double numero2 = Convert.ToDouble(voce.Valore);
									double valoreAttuale = obj.getVarD(voce.Proprietà);
									double valFinale = valoreAttuale / numero2;
									obj.setVar(voce.Proprietà, valFinale);
								}
								else if (voce.TipoOperazione.Contains("Dividi"))
								{
									double numero2 = Convert.ToDouble(voce.Valore);
									double valoreAttuale = obj.getVarD(voce.Proprietà);
									double valFinale = valoreAttuale * numero2;
									obj.setVar(voce.Proprietà, valFinale);
								}

							}
						}
					}
				}
			}
		}
		#endregion

		#region makeTable &&
		/// <summary>
		///  Crea la tabella con Titolo i nomi delle configurazioni e Riga i parametri da raffrontare
		/// </summary>
		/// <returns></returns>
		public DataTable makeTable()
		{
			// Returns null if either list is missing. Otherwise it builds a table with columns
			// Parametro and Modello plus one column per configuration, named by Nome with
			// Descrizione as caption. It adds one row per parameter, with every value cell set to
			// "0". Column names must be unique, so two configurations with the same Nome make
			// Columns.Add throw.
			csiObject[] configs = component.getObjects(csiObjectsType.cso_configurazione);
			csiObject[] params_ = component.getObjects(csiObjectsType.cso_parametroConfigurazione);
			if (configs == null || params_ == null) return null;

			DataColumn dtCol;
			DataTable dt = new DataTable("Raffronto");
			dtCol = dt.Columns.Add("Parametro", typeof(System.String));
			dtCol = dt.Columns.Add("Modello", typeof(System.String));
			for (int i = 1; i <= configs.Length; i++)
			{
				dtCol = dt.Columns.Add(configs[i - 1].getVarS("Nome"), typeof(System.String));
				dtCol.Caption = configs[i - 1].getVarS("Descrizione");
			}

			string[] values = null;

			for (int i = 1; i <= params_.Length; i++)
			{
				csiParametroConfigurazione param = params_[i - 1] as csiParametroConfigurazione;
				values = new string[dt.Columns.Count];
				// The label joins type, element and property with dots, for example
				// Condotta.C12.lunghezza_calc.
				values[0] = param.TipoElemento + "." + param.Elemento + "." + param.Proprietà ;
				values[1] = "0";
				// Fills indices 2 to configs.Length + 1, the configuration columns. With the two
				// leading cells, this covers every column of the row.
				for (int j = 1; j <= configs.Length; j++) values[j + 1] = "0";
				dt.Rows.Add(values);
			}
			return dt;
		}
		#endregion

		#region retrieveResult &&
		/// <summary>
		/// Stores each parameter's value in column configName of row i-1. This relies on the
		/// component returning the parameters in the same order as when makeTable built the rows. A
		/// missing object leaves its cell unchanged, and any read or assignment error is swallowed.
		/// </summary>
		private void retrieveResult(DataTable t, string configName)
		{
			csiObject[] params_ = component.getObjects(csiObjectsType.cso_parametroConfigurazione);
			if (params_ != null)
			{
				for (int i = 1; i <= params_.Length; i++)
				{
					csiParametroConfigurazione param = params_[i - 1] as csiParametroConfigurazione;
					// Finds the object by the dotted name TipoElemento.Elemento.
					csiObject obj = csiObjectLink.getCsiObjectByName(component, param.TipoElemento+"."+param.Elemento);
					if (obj != null)
					{
						try
						{
							string val = obj.getVarS(param.Proprietà);
							t.Rows[i - 1][configName] = val;
						}
						catch { }
					}
				}
			}
		}
		#endregion

		#region startResult &&
		/// <summary>
		/// Clears all comparison rows, then adds one row per parameter with a blank model value and
		/// one blank per configuration. Returns false, leaving no rows, if configurations or
		/// parameters are missing.
		/// </summary>
		private bool startResult()
		{
			component.clearData(csiObjectsType.cso_voceConfronto);
			csiObject[] configs = component.getObjects(csiObjectsType.cso_configurazione);
			csiObject[] params_ = component.getObjects(csiObjectsType.cso_parametroConfigurazione);

			if (configs != null && params_ != null)
			{
				List<string> lu = new List<string>();
				// The foreach casts every parameter object to csiParametroConfigurazione.
				foreach (csiParametroConfigurazione param in params_)
				{
					lu.Clear();
					// This label puts an arrow before the property, for example
					// Condotta.C12->lunghezza_calc, unlike the dotted label in makeTable.
					lu.Add(param.TipoElemento + "." + param.Elemento + "->" + param.Proprietà);
					lu.Add("");
					// list[0] is the label and list[1] the model value. add fills only Valore0 to
					// Valore5, so configurations beyond the fifth get no slot.
					foreach (csiObject conf in configs) lu.Add("");
					csiObject res = csiVoceConfronto.add(component, lu.ToArray());
				}
				return true;
			}
			return false;
		}
		#endregion
		#region retrieveResult &&
		/// <summary>
		/// Writes each parameter's current value into column Valore{config} of the comparison row
		/// at index i, pairing row i with parameter i-1. config 0 means the unmodified model.
		/// </summary>
		private void retrieveResult(int config, string configName)
		{
			csiObject[] params_ = component.getObjects(csiObjectsType.cso_parametroConfigurazione);

			if (params_ != null)
			{
				for (int i = 1; i <= params_.Length; i++)
				{
					csiParametroConfigurazione param = params_[i - 1] as csiParametroConfigurazione;
					csiObject obj = csiObjectLink.getCsiObjectByName(component, param.TipoElemento + "." + param.Elemento);
					if (obj != null)
					{
						try
						{
							// Double properties are formatted with the property's decimal count
							// from getDec; other types are read as text. Any error, including a
							// null type, is swallowed and leaves the cell as it was.
							Type tp = obj.getPropertyType(param.Proprietà);
							string val = "";
							if(tp.Name== "Double") val = ExtConvert.ToString(obj.getVarD(param.Proprietà), obj.getDec(param.Proprietà));
							else val = obj.getVarS(param.Proprietà);
							csiVoceConfronto voce = (csiVoceConfronto)component.getObject(csiObjectsType.cso_voceConfronto, i);
							if (voce != null) voce.setVarS("Valore" + config.ToString(), val);
						}
						catch { }
					}
				}
			}
		}
		#endregion

		#region raffronta &&
		/// <summary>
		/// Recalculates the unchanged model and stores its values as Valore0. Then, for each
		/// configuration, it applies the configuration, recalculates, calls restoreModel and only
		/// then reads values into Valore{i}. The values read are therefore those present after
		/// restoring and before the next recalculation.
		/// </summary>
		private void raffronta()
		{
			List<csiObjectMsgLink> messages = new List<csiObjectMsgLink>();

			DataTable dt = makeTable();

			string configName = "(non assegnato)";	
			if (!configName.Equals("(non assegnato)")) restoreModel(component, configName);
			// Nothing runs or is shown if startResult finds no configurations or parameters.
			if (startResult())
			{
				csiObject[] configs = component.getObjects(csiObjectsType.cso_configurazione);
				if (configs != null)
				{
					// Progress messages are collected here and added to component.messages in one
					// AddRange after all runs.
					messages.Add(new csiObjectMsgLink("Calcolo modello"));
					component.ExecuteAction(this, (int)csiActionExecute.cae_RecalcNetwork, 0, 0, "");
					retrieveResult(0, "Modello");
					// The index starts at 1 because Valore0 already holds the model run. The third
					// configuration, for example, fills Valore3.
					for (int i = 1; i <= configs.Length; i++)
					{
						string nomeConfig = configs[i - 1].getVarS("Nome");
						setConfigurationModel(component, nomeConfig);
						messages.Add(new csiObjectMsgLink("Calcolo configurazione: " + nomeConfig + "(" + configs[i - 1].getVarS("Descrizione") + ")"));
						component.ExecuteAction(this, (int)csiActionExecute.cae_RecalcNetwork, 0, 0, "");
						restoreModel(component, nomeConfig);
						retrieveResult(i, nomeConfig);
					}
					component.messages.AddRange(messages.ToArray());

					csiActionCommand.ShowListEditor(component, this, csiObjectsType.cso_voceConfronto, "Raffronto", false);
				}
			}
		}
		#endregion

		#region csiConfigurazione PROPERTIES &&
		#region Nome &&
		[Description("Nome"), Category("A) Generale"), Position(1, 1, 1)]
		public string Nome
		{
			get { return getVarS("Nome"); }
			// Writes the name only if checkPrimaryKey accepts it. Otherwise it calls
			// showPrimaryKey and the old name stays.
			set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
		}
		#endregion

		#region Descrizione &&
		[Description("Descrizione"), Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		#endregion

		#region Disabilitato &&
		[Description("Elemento disabilitato"), Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool Disabilitato
		{
			get { return getVarB("Disabilitato"); }
			set { setVar("Disabilitato", value); }
		}
		#endregion
		#endregion
	}
	#endregion

	#region csiVoceConfronto
	/// <summary>
	/// One comparison row. Parametro labels it, Valore0 holds the model value and Valore1 to
	/// Valore5 hold one value per configuration, all stored as text.
	/// </summary>
	public class csiVoceConfronto : csiObject
	{
		#region csiVoceConfronto(csiComponent component) &&
		public csiVoceConfronto(csiComponent component)
			 : base(component, 0)
		{
		}
		#endregion
		#region csiVoceConfronto(csiComponent component, int index) &&
		public csiVoceConfronto(csiComponent component, int index)
			 : base(component, index)
		{
			init();
		}

		public csiVoceConfronto(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) init();
		}
		#endregion

		#region init &&
		public override void init()
		{
			base.init();
		}
		#endregion
		#region setDefault &&
		public override void setDefault()
		{
			base.setDefault();
			// copyFrom only casts its argument and copies no field, so the row keeps the defaults
			// set by the base class.
			copyFrom(component.getObject(csiType()));
		}
		#endregion

		#region objectName &&
		public override string objectName()
		{
			return "VoceConfronto";
		}
		#endregion
		#region objectListName &&
		public override string objectListName()
		{
			return "Confronto";
		}
		#endregion
		#region csiType &&
		public override int csiType()
		{
			return csiObjectsType.cso_voceConfronto;
		}
		#endregion
		#region getCheck &&
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}
		#endregion
		#region copyFrom(csiObject csiObj) &&
		public override void copyFrom(csiObject csiObj)
		{
			csiVoceConfronto linea = (csiVoceConfronto)csiObj;
		}
		#endregion
		#region getHideProperties &&
		public override string[] getHideProperties()
		{
			// Hides the value columns the configuration count cannot fill, but never Valore1. For
			// example, 3 configurations hide Valore4 and Valore5, and 0 configurations hide
			// Valore2 to Valore5.
			List<string> hprop = new List<string>(base.getHideProperties());
			int n = component.getDataCount(csiObjectsType.cso_configurazione);
			if (n < 5) hprop.Add("Valore5");
			if (n < 4) hprop.Add("Valore4");
			if (n < 3) hprop.Add("Valore3");
			if (n < 2) hprop.Add("Valore2");
			return hprop.ToArray();
		}
		#endregion

		#region add &&
		/// <summary>
		/// Creates a row and fills Parametro and Valore0 to Valore5 by position from list, ignoring
		/// anything after the seventh entry. A shorter list leaves the remaining values at their
		/// defaults. The row is then registered with the component.
		/// </summary>
		public static csiVoceConfronto add(csiComponent component, string[] list)
		{
			csiVoceConfronto voce = new csiVoceConfronto(component);
			voce.createDataRow(); voce.setDefault();
			if (list.Length > 0) voce.Parametro = list[0];
			if (list.Length > 1) voce.Valore0 = list[1];
			if (list.Length > 2) voce.Valore1 = list[2];
			if (list.Length > 3) voce.Valore2 = list[3];
			if (list.Length > 4) voce.Valore3 = list[4];
			if (list.Length > 5) voce.Valore4 = list[5];
			if (list.Length > 6) voce.Valore5 = list[6];

			component.addNewObject(voce);
			return voce;
		}
		#endregion

		#region getCommands &&
		/// <summary>
		///  Aggiunge ai comandi quello per chiamare i grafici del raffronto
		/// </summary>
		/// <returns></returns>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Starts from the base commands, or from an empty dictionary when the base returns
			// null. Adds a chart command that carries this row's ID but is flagged as a list
			// action.
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd = null;

			cmd = new csiActionCommand(component, this);
			cmd.cmd = (int)csiActionExecute.cae_graphUpdate;
			cmd.ot_type = csiType(); cmd.objID = ID;
			cmd.title = "Grafici"; cmd.icon = (int)csiResourceIcon.gpc_financial_graph;
			cmd.bDataListView = true; cmd.bListAction = true; cmd.bNoObjAction = true;
			commands.Add(cmd.title, cmd);

			return commands;
		}
		#endregion

		#region getChartList &&
		public override string[] getChartList()
		{
			return new string[] { "Raffronto" };
		}
		#endregion

		#region getChartData &&
		/// <summary>
		/// Builds one bar series per comparison row, with x running from 0 to configs.Length and y
		/// read from Valore{x} as a double. With two configurations, for example, each series has
		/// points at 0 (the model), 1 and 2.
		/// </summary>
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData cd = null;
			cd = new csiChartData();
			cd.Title = "Raffronto";

			csiObject[] configs = component.getObjects(csiObjectsType.cso_configurazione);
			csiObject[] voci = component.getObjects(csiType());

			foreach (csiObject voceR in voci)
			{
				csiSeriesDataChart serie = new csiSeriesDataChart(voceR.getVarS("Parametro"), "Configurazioni", "Valori", csiChartType.Bar);
				for (int i = 0; i <= configs.Length; i++) serie.addPoint(i, voceR.getVarD("Valore" + i.ToString()));
				cd.addSeries(serie);
			}

			return cd;
		}
		#endregion

		#region csiMVoceConfronto PROPERTIES &&
		#region Parametro &&
		[DisplayName("Parametro da raffrontare"), Description("Parametro da raffrontare"), Category("A) Generale")]
		public string Parametro
		{
			get { return getVarS("Parametro"); }
			set { setVar("Parametro", value); }
		}
		#endregion

		#region Valore0 &&
		[DisplayName("Valore modello"), Description("Valore del parametro nel modello"), Category("A) Generale")]
		public string Valore0
		{
			get { return getVarS("Valore0"); }
			set { setVar("Valore0", value); }
		}
		#endregion

		#region Valore1 &&
		[DisplayName("Valore configurazione 1"), Description("Valore del parametro nella configurazione 1"), Category("A) Generale")]
		public string Valore1
		{
			get { return getVarS("Valore1"); }
			set { setVar("Valore1", value); }
		}
		#endregion

		#region Valore2 &&
		[DisplayName("Valore configurazione 2"), Description("Valore del parametro nella configurazione 2"), Category("A) Generale")]
		public string Valore2
		{
			get { return getVarS("Valore2"); }
			set { setVar("Valore2", value); }
		}
		#endregion

		#region Valore3 &&
		[DisplayName("Valore configurazione 3"), Description("Valore del parametro nella configurazione 3"), Category("A) Generale")]
		public string Valore3
		{
			get { return getVarS("Valore3"); }
			set { setVar("Valore3", value); }
		}
		#endregion

		#region Valore4 &&
		[DisplayName("Valore configurazione 4"), Description("Valore del parametro nella configurazione 4"), Category("A) Generale")]
		public string Valore4
		{
			get { return getVarS("Valore4"); }
			set { setVar("Valore4", value); }
		}
		#endregion

		#region Valore5 &&
		[DisplayName("Valore configurazione 5"), Description("Valore del parametro nella configurazione 5"), Category("A) Generale")]
		public string Valore5
		{
			get { return getVarS("Valore5"); }
			set { setVar("Valore5", value); }
		}
		#endregion
		#endregion
	}
	#endregion

	#region csiParametroConfigurazione
	/// <summary>
	/// Names one value to compare: the object found by TipoElemento.Elemento and one of its
	/// properties, Proprietà. The drop-down choices for both properties come from static arrays
	/// shared by every instance.
	/// </summary>
	public class csiParametroConfigurazione : csiObject
	{
		#region csiParametroConfigurazione(csiComponent component) &&
		public csiParametroConfigurazione(csiComponent component)
			 : base(component, 0)
		{
		}
		#endregion
		#region csiParametroConfigurazione(csiComponent component, int index) &&
		public csiParametroConfigurazione(csiComponent component, int index)
			 : base(component, index)
		{
			init();
		}

		public csiParametroConfigurazione(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) init();
		}
		#endregion

		#region init &&
		public override void init()
		{
			base.init();
		}
		#endregion
		#region setDefault &&
		public override void setDefault()
		{
			base.setDefault();
			// Copies TipoElemento from the component's object of this type. That setter calls
			// onChangeElemento, so the Proprietà choices are rebuilt as well.
			copyFrom(component.getObject(csiType()));
		}
		#endregion

		#region objectName &&
		public override string objectName()
		{
			return "ParametroConfigurazione";
		}
		#endregion
		#region objectListName &&
		public override string objectListName()
		{
			return "ParametriConfigurazione";
		}
		#endregion
		#region csiType &&
		public override int csiType()
		{
			return csiObjectsType.cso_parametroConfigurazione;
		}
		#endregion
		#region getCheck &&
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}
		#endregion

		#region copyFrom(csiObject csiObj) &&
		public override void copyFrom(csiObject csiObj)
		{
			csiParametroConfigurazione param = (csiParametroConfigurazione)csiObj;
			TipoElemento = param.TipoElemento;
		}
		#endregion

		#region changeProprietà &&
		public void changeProprietà()
		{
			// The code treats the result of ExtStrings.indexOf as 1-based, with values above 0
			// meaning found, so position 1 maps to _ListofVarsElemento[0]. That comma-separated
			// entry becomes the shared Proprietà choices, and the first one is selected.
			int iElem = ExtStrings.indexOf(TipoElemento, _ListofTipoElemento);
			if (iElem > 0)
			{
				string vars = _ListofVarsElemento[iElem - 1];
				_ListofProprietà = vars.Split(',');
				Proprietà = _ListofProprietà[0];
			}
		}
		#endregion
		#region onChangeElemento &&
		public void onChangeElemento()
		{
			// Rebuilds the Proprietà choices, starting with (non assegnato). It appends the
			// element type's compare parameters only if the type resolves and the component's
			// object of that type implements IConfigurableElement.
			List<string> props = new List<string>();
			props.Add("(non assegnato)");
			int csiElemType = component.getCsiTypeByName(TipoElemento);
			if (csiElemType > 0)
			{
				IConfigurableElement elem = component.getObject(csiElemType) as IConfigurableElement;
				if (elem != null)
				{
					string[] elemprops = elem.getConfigurationParametersForCompare();
					if (elemprops != null) props.AddRange(elemprops);
				}
			}
			// The array is static, so changing TipoElemento on one instance changes the choices
			// shown for every instance.
			_ListofProprietà = props.ToArray();
		}
		#endregion

		#region csiMVoceConfronto PROPERTIES &&
		#region TipoElemento &&
		[DisplayName("Tipo di Elemento da raffrontare"), Description("Tipo di elemento da raffrontare"), Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoElemento
		{
			// Passes the first allowed element type to getCheckString along with the stored key.
			get { return getCheckString("TipoElemento", _ListofTipoElemento[0]); }
			set
			{
				// The value is stored before onChangeElemento runs, because onChangeElemento reads
				// TipoElemento back through this getter.
				setVar("TipoElemento", value);
				onChangeElemento();
			}
		}
		#endregion

		#region Elemento &&
		[DisplayName("Elemento da raffrontare"), Description("Nome dell'elemento da raffrontare"), Category("A) Generale")]
		public string Elemento
		{
			get { return getVarS("Elemento"); }
			set { setVar("Elemento", value); }
		}
		#endregion

		#region Proprietà &&
		[DisplayName("Proprietà da visualizzare"), Description("Proprietà da visualizzare"), Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Proprietà
		{
			// Passes the first current Proprietà choice to getCheckString; that choice depends on
			// the last list built by onChangeElemento or changeProprietà.
			get { return getCheckString("Proprietà", _ListofProprietà[0]); }
			set { setVar("Proprietà", value); }
		}
		#endregion

		#region _ListofTipoElemento && _ListofVarsElemento && _ListofProprietà
		/// <summary>
		/// These arrays are the source for the property-grid drop-downs and for changeProprietà.
		/// _ListofTipoElemento and _ListofVarsElemento are matched by position.
		/// </summary>
		public static string[] _ListofTipoElemento = new string[] {
			"Condotta" };
		public static string[] _ListofVarsElemento = new string[] {
			"lunghezza_calc" };
		public static string[] _ListofProprietà = new string[] { 
			"(non assegnato)" };
		#endregion

		#region class objStringConverter &&
		/// <summary>
		/// Makes the property grid show a closed drop-down list. It chooses the list by property
		/// name, TipoElemento or Proprietà, and returns null for any other property.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("TipoElemento"))
					return new TypeConverter.StandardValuesCollection(_ListofTipoElemento);
				else if (context.PropertyDescriptor.Name.Equals("Proprietà"))
					return new TypeConverter.StandardValuesCollection(_ListofProprietà);
				else return null;
			}
		}
		#endregion
		#endregion

	}
	#endregion
}
