/*
 * Defines three model objects: a channel network with rainfall-law settings, a road network, and a
 * single road. The channel network decides which view modes and right-click commands appear, using
 * the task mode and application flags. It copies wizard input into the component's network and
 * rainfall-law objects, reads key=value text files into its own properties, and builds Word/PDF
 * reports from templates. The road network checks each road's straights and circular curves
 * against limits looked up in selviRen.Strade. On a road, setting Tipo resets Ambito, and setting
 * Ambito recomputes Vmin, Vmax and Imax, all through one static Ambito list shared by every road.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using selneNor.core;

namespace selneNor
{
	/// <summary>
	/// Gestisce una rete di deflusso
	/// </summary>
	public class csiReteDeflusso : csiReteTrasporto
	{
		/// <summary>
		/// Unlike the indexed constructor, this one does not call init itself.
		/// </summary>
		public csiReteDeflusso(csiComponent component)
			: base(component)
		{
		}

		public csiReteDeflusso(csiComponent component, int index)
			: base(component, index)
		{
			// init runs after the base constructor, so the type list set here replaces whatever
			// the base set up.
			init();
		}

		public override void init()
		{
			base.init();
			// Assigned after base.init, so the network type list from selviRen.DefNet is the one
			// left in place once init returns.
			_ListofTipo = selviRen.DefNet._ListofTipo;
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName()
		{
			return "ReteDeflusso";
		}

		public override int csiType()
		{
			return 5017;
		}
        
        #region IDrawable Members

        public override int getIcon(int mode)
        {
			return 177;
        }
        #endregion

		#region IVisible Members

		/// <summary>
		/// Returns null rather than an empty list, so callers get no check messages from this
		/// object and must handle null.
		/// </summary>
		public override List<csiObjectMsgLink> check()
		{

			return null;
		}

		/// <summary>
		/// restituisce i nomi dei viewmode di ogni componente
		/// </summary>
		public override List<string> getViewMode(int drawmode)
		{
			// Only drawmode 0 yields any view modes; any other value returns an empty list.
			List<string> viewmodelist = new List<string>();

			if (drawmode == 0)
			{
				viewmodelist.Add("Modello");	//modifica di pianificazione
				// In the SS task only "Modello" is offered, plus "Verifica idraulica" when the
				// extension is "def". In the EI task "Analisi" and "Progetto" are always added.
				// For example, with flags BON.2 and ACQ.12 set and the rest unset, the list is
				// Modello, Verifica idraulica, Analisi, Progetto, GIS.
				if (csiTaskManager.isSS())
				{
					if (getExt().Equals("def"))
						viewmodelist.Add("Verifica idraulica");
				}
				else if (csiTaskManager.isEI())
				{
					if (csiTaskManager.app.getFlag("BON.6"))
						viewmodelist.Add("Definizione profili");
					if (csiTaskManager.app.getFlag("BON.2"))
						viewmodelist.Add("Verifica idraulica");
					viewmodelist.Add("Analisi");
					viewmodelist.Add("Progetto");
					if (csiTaskManager.app.getFlag("ACQ.12"))
						viewmodelist.Add("GIS");
					if (csiTaskManager.app.getFlag("ACQ.9") && csiComponent.bAmbienteSimulazione)
						viewmodelist.Add("Simulazione");
				}
			}

			return viewmodelist;
		}

        #endregion
        #region ICSICommon Members

		public override Object getWizardData()
		{
			// The name is the next free name for this type, so a new network does not reuse an
			// existing name.
			csiWizardDataDefNet data = new csiWizardDataDefNet(component);
			data.Nome = component.getNextName(csiType(), "");

			// The single subcomponent may add its own wizard fields, but only when exactly one
			// exists and it is not null.
			if (component.subComponents.Count == 1)
				if (!Equals(component.subComponents[0], null))
					component.subComponents[0].initWizardData(data);

			return data;
		}

		public override void setWizardData(Object data)
		{
			// The cast throws InvalidCastException unless the data came from getWizardData or is
			// otherwise a csiWizardDataDefNet.
			csiWizardDataDefNet deflussi = (csiWizardDataDefNet)data;

			// Name and type go to the type-5017 object fetched at index 1 of the component, not to
			// this instance directly.
			csiReteDeflusso deflusso = (csiReteDeflusso)component.getObject(5017, 1);
			deflusso.Nome = deflussi.Nome;
			deflusso.Tipo = deflussi.Tipo;
			
			// The channel default is replaced only when the wizard supplied one; otherwise the
			// existing default stays.
			if (!Equals(deflussi.canale, null))
				component.setDefaultObject(deflussi.canale);

			csiLeggePioggia legpio = (csiLeggePioggia)component.getObject(3122, 1);
			if (!Equals(legpio, null))
			{
				// deflussi.legpio indexes the rainfall-law list, so a value outside the list
				// throws. Index 0 writes only a and n. Index 1 writes _a, _n, a1, n1 and to. Any
				// other index changes only the description.
				legpio.Descrizione = selviRen.LegPio._ListofTipoLeggePioggia[deflussi.legpio];
				if (deflussi.legpio == 0)
				{
					legpio.a = deflussi.legpio1_a;
					legpio.n = deflussi.legpio1_n;
				}
				else if(deflussi.legpio == 1)
				{
					legpio._a = deflussi.legpio2_a;
					legpio._n = deflussi.legpio2_n;
					legpio.a1 = deflussi.legpio2_a1;
					legpio.n1 = deflussi.legpio2_n1;
					legpio.to = deflussi.legpio2_to;
				}
			}

			// The same wizard data is applied to the subcomponent only when exactly one exists,
			// mirroring getWizardData.
			if (component.subComponents.Count == 1)
				component.subComponents[0].applyWizardData(data);
		}

        public override bool loadExternalData(string filename)
        {
			// A missing file returns false before anything is opened, so no property changes.
			if (!File.Exists(filename))
				return false;

			FileInfo fileinfo = new FileInfo(filename);

			long filelen = fileinfo.Length;
			StreamReader fileinput = new StreamReader(filename);
			try
			{
			string strline;

			strline = fileinput.ReadLine();
			int props = 0;
            while (!Equals(strline, null))
            {
                // Blank lines and lines starting with '#' are skipped. Reading the next line
                // before continue keeps the loop from repeating the same line.
                if (strline.Equals("") || (strline[0] == '#'))
                {
                    strline = fileinput.ReadLine();
                    continue;
                }

				// Empty pieces are dropped, so only lines with exactly one key and one value are
				// used. "Passo=0.5" gives two parts and sets deltaZ. "Nome=" gives one part and is
				// ignored, and "a=b=c" gives three and is ignored.
				string[] sv = strline.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
 				if ( sv.Length == 2)
				{
					string name = sv[0];
					string value = sv[1];
					// Nome and Tipo must match exactly. Any key starting with "Affondamento" or
					// "Passo" is enough for Zini or deltaZ, and other keys are read but ignored.
					if (name.Equals("Nome"))
					{
						setVar("Nome", value);
					}
					else if (name.Equals("Tipo"))
					{
						Tipo = value;
					}
					else if (name.StartsWith("Affondamento"))
					{
						Zini = Convert.ToDouble(value);
					}
					else if (name.StartsWith("Passo"))
					{
						deltaZ = Convert.ToDouble(value);
					}
					props++;
				}
				strline = fileinput.ReadLine();
            }
			}
			finally
			{
				// The reader is closed even when a conversion throws; the exception still leaves
				// the method.
				fileinput.Close();
			}

			// True means the file existed and was read to the end, even if no key matched.
			return true;
        }

        /// <summary>
        /// restituisce true se il figlio è abilitato per essere disegnato o modificato
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            // Children can be drawn or edited only in "Modello", the empty view mode or "Default";
            // every other view mode disables them.
            if (!mode.viewmodeName.Equals("Modello") && !mode.viewmodeName.Equals("") && !mode.viewmodeName.Equals("Default"))
                return false;
            return true;
        }

        /// <summary>
        /// restituisce i comandi associabili ad un oggetto
        /// i comandi vengono presentati qualora si effettui un reperimento con il click dx del mouse
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // derivo i comandi del padre
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // The base may return null, so an empty dictionary is created to add this object's
            // commands to.
            if (Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand com;

            // The profile command is added only when CheckFlag allows "profili" for this object.
            if (csiActionCommand.CheckFlag(component, this, "profili", false))
            {
                //definizione dei profili
                com = new csiActionCommand(component, this);
                com.cmd = 17;	//profilo
                com.cmd_cad = 11;
                com.ot_type = csiType();
                com.objID = ID;
                com.icon = 328;
                // The action number follows the commands already present, e.g. three inherited
                // commands give action 4.
                com.action = commands.Count + 1;
                com.title = "Definisci Profilo";
                com.bCADView = true;
                // Titles are dictionary keys, so Add throws ArgumentException if the base already
                // has a command with the same title.
                commands.Add(com.title, com);
            }

			// The same condition decides whether "Verifica idraulica" is offered in getViewMode
			// and whether "Calcolo" is enabled in isEnabledCommand.
			if ((csiTaskManager.isSS() && getExt().Equals("def")) ||
				(csiTaskManager.isEI() && csiTaskManager.app.getFlag("BON.2")))
			{
				//calcolo
				com = new csiActionCommand(component, this);
				com.cmd = 6;
				com.ot_type = 3133;
				com.objID = 1;
				com.icon = 1055;
				com.title = "Calcolo";
				com.bDataEditView = true;
				com.bCADView = true;
				commands.Add(com.title, com);
			}

			// The EI task always adds "Analisi", "Progetto" and "Computo". "Computo" has no
			// CAD-view flag, unlike the other two.
			if (csiTaskManager.isEI())
			{
				com = new csiActionCommand(component, this);
				com.cmd = 6;	//analisi delle prestazioni
				com.ot_type = 3197;
				com.objID = 1;
				com.icon = 1191;
				com.title = "Analisi";
				com.bDataEditView = true;
				com.bCADView = true;
				com.bDataTreeView = false;
				commands.Add(com.title, com);

				com = new csiActionCommand(component, this);
				com.cmd = 6;
				com.ot_type = 3198;
				com.objID = 1;
				com.icon = 1192;
				com.title = "Progetto";
				com.bDataEditView = true;
				com.bCADView = true;
				com.bDataTreeView = false;
				commands.Add(com.title, com);

				com = new csiActionCommand(component, this);
				com.cmd = 6;
				com.ot_type = 3199;
				com.objID = 1;
				com.icon = 270;
				com.title = "Computo";
				com.bDataEditView = true;
				com.bDataTreeView = false;
				commands.Add(com.title, com);

				// dati di input per la simulazione
				if (csiTaskManager.app.getFlag("BON.9") && component.IsActiveAmbienteSimulazione())
				{
					// The simulation command needs both the BON.9 flag and an active simulation
					// environment on the component.
					com = new csiActionCommand(component, this);
					com.cmd = 6;
					com.ot_type = 3245;
					com.objID = 1;
					com.icon = 264;
					com.title = "Simulazione";
					com.bDataEditView = true;
					commands.Add(com.title, com);
				}
			}

            return commands;
        }

        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // Titles are matched with Contains, so any title holding "Proprietà" or "Check" passes
            // in each listed mode. The two profile titles need an exact match, and "Definisci
            // Profilo" also needs at least one data item of type 127.
            if (mode.viewmodeName.Equals("Modello") ||
                mode.viewmodeName.Equals("") ||
                mode.viewmodeName.Equals("Default"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else if (title.Contains("schema"))
                    return true;
                else if (title.Equals("Crea Profilo semplificato"))
                    return getExt().Equals("prfdef") ||
						(csiTaskManager.isEI() && csiTaskManager.app.getFlag("BON.6"));
				else if (title.Equals("Definisci Profilo") && component.getDataCount(127) > 0)
					return getExt().Equals("prfdef") ||
						(csiTaskManager.isEI() && csiTaskManager.app.getFlag("BON.6"));
				else
                    return false;
            }
            else if (mode.viewmodeName.Equals("Definizione profili"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else
                    return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica idraulica"))
            {
                // StartsWith accepts any view mode name that begins with "Verifica idraulica".
                // Here "Calcolo" uses the same gate as its creation in getCommands.
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else if (title.Contains("Vertici"))
                    return true;
                else if (title.Contains( "Calcolo"))
					return (csiTaskManager.isSS() && getExt().Equals("def")) ||
						(csiTaskManager.isEI() && csiTaskManager.app.getFlag("BON.2"));
				else
                    return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica statica"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else
                    return false;
            }
			else if (mode.viewmodeName.Equals("Analisi"))
			{
				// In "Analisi" and "Progetto", only titles containing the mode's own name,
				// "Proprietà", "Check" or "Esplora" are enabled; in "Progetto", for example,
				// "Calcolo" gives false.
				if (title.Contains("Proprietà"))
					return true;
				else if (title.Contains("Check"))
					return true;
				else if (title.Contains("Analisi"))
					return true;
				else if (title.Contains("Esplora"))
					return true;
				else
					return false;
			}
			else if (mode.viewmodeName.Equals("Progetto"))
			{
				if (title.Contains("Proprietà"))
					return true;
				else if (title.Contains("Check"))
					return true;
				else if (title.Contains("Progetto"))
					return true;
				else if (title.Contains("Esplora"))
					return true;
				else
					return false;
			}
			else
				return true;
        }

        /// <summary>
        /// Every view mode is enabled for this object.
        /// </summary>
        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }
        #endregion

        #region ICSIAction Members
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The numeric action is turned back into a title by rebuilding the command list, so
            // the list must be built the same way here as when it was shown.
            string title = component.getCommandKey(getCommands(), action);

            //comando di check dei dati
            if (title.Contains("Check"))
            {
                // Any title containing "Check" is handled by component action 2001 instead of a
                // command of this class.
                component.ExecuteAction(this, 2001);
                return true;
            }
            else if (title.Equals("Definisci Profilo"))
            {
                // The profile is created with param3; the success message appears only when a
                // profile object comes back.
                csiProfilo profilo = csiProfilo.add(component, 3, "", param3);
                if (!Equals(profilo, null))
                    csiActionCommand.ShowMessage(component, this, "Profilo <" + profilo.Nome + "> creato con successo");
                return true;
            }

            // Titles handled neither here nor above go to the base class.
            return base.ExecuteAction(sender, action, param1, param2,param3);
        }

        #endregion


		#region Properties
		/// <summary>
		/// Stored in metres; the range attribute limits it to [0;10].
		/// </summary>
		[RangeAttribute("[0;10]")]
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Affondamento dei canali")]
		[Description("Affondamento di default del primo vertice del canale (quota scorrimento)")]
		[Category("M) Modellazione")]
		public double Zini
		{
			get { return getVarD("Zini"); }
			set
			{
				// An out-of-range value is not stored; showRange reports the range and the
				// previous value stays.
				if (checkRange("Zini", value))
					setVar("Zini", value);
				else
					showRange("Zini");
			}
		}

		/// <summary>
		/// Limited to [0;1] metres; out-of-range values are rejected as for Zini.
		/// </summary>
		[RangeAttribute("[0;1]")]
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Passo di elevazione del canale")]
		[Description("Passo di elevazione con i comandi sposta giù/su")]
		[Category("M) Modellazione")]
		public double deltaZ
		{
			get { return getVarD("deltaZ"); }
			set
			{
				if (checkRange("deltaZ", value))
					setVar("deltaZ", value);
				else
					showRange("deltaZ");
			}
		}
		#endregion

		#region CSI_Commands
		/// <summary>
		/// disegna la rete
		/// </summary>
		/// <param name="mode"></param>
		public override void draw(csiDrawMode mode)
		{
			// territorio and rif are statics shared by every csiEMTrasporto; both are set to null
			// before base.draw runs.
			csiEMTrasporto.territorio = null;
			csiEMTrasporto.rif = null;
			
			base.draw(mode);

			// gestico il draw personalizzato
			if (getViewModeLabel(mode).Equals("Definizione profili"))
			{
				// disegno canali
				csiColor color = csiColor.foreground;
				// Type-5026 objects use 1-based indices, hence the loop from 1 to the count
				// inclusive. Each is drawn on a layer named from its list name and gets the next
				// foreground color. Its draw mode reuses the current view so it keeps the same
				// view-mode label.
				for (int i = 1; i <= component.getDataCount(5026); i++)
				{
					csiObject profili = component.getObject(5026, i);
					mode.cadView.changeLayer(profili.objectListName());
					mode.cadView.setColor(color.NextColor());
					profili.draw(new csiDrawMode(mode.cadView,
										3, true, true,
										mode.viewmode, mode.viewmodeName));
				}
			}
		}

		#endregion 

		public override string printDocument(int index, string title, int mode)
		{
			string outputpath = component.getOutputPath();
			// Example: index 1 gives "<output path>ReteDeflusso.Template.1.docx" as the template
			// path.
			string filename = outputpath + objectName() + ".Template." + index.ToString() + ".docx";

            csiActionCommand com = new csiActionCommand(component, this);

			switch (index)
			{
				// relazione di calcolo
				case 1:
					// Report 1 asks for confirmation when the network is not calculated, and
					// answering no returns before anything is printed. Report 5 prints the
					// rainfall-law report, and other indexes print nothing. The method returns ""
					// in every case.
					if (!Equals(component.bCalculate, true))
					{
						// elaborazione della rete non effettuata
						if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?"))
							return "";
					}
					com.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), filename, mode);
					break;
				// relazione legge di pioggia
				case 5:
					com.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneLeggePioggia), filename, mode);
					break;
			}
			
			return "";
		}

		public string printRelazioneCalcolo(string template, int mode)
		{
			// Progress runs 0, 5, 10, 15, 20, 25, 30, 70, 90, 100. The early returns below leave
			// it at 5 or 10.
			component.printProcess = 0;
			component.printProcessLabel = "Check tipologie...";
			component.UpdateUtilizzoTipologie();

			component.printProcess = 5;
			component.printProcessLabel = "Legge di pioggia...";
			// The report needs both the type-3133 object, which supplies method and formula names,
			// and the rainfall law; if either is missing, the result is "".
			csiObject emd = component.getObject(3133, 1);
			if (Equals(emd, null))
				return "";

			csiLeggePioggia legpio = (csiLeggePioggia)component.getObject(3122, 1);
			if (Equals(legpio, null))
				return "";
			// The description's position in the rainfall-law list picks the template. Position 2,
			// for example, gives "LeggePioggia2.docx", while position 4 also needs the
			// compartment.
			int iLegPio = ExtStrings.indexOf(legpio.Descrizione, selviRen.LegPio._ListofTipoLeggePioggia);
			component.printProcess = 10;
			
			string filenameLP;
			if (iLegPio != 4)
				filenameLP = component.getOutputPath() + "LeggePioggia" + iLegPio.ToString() + ".docx";
			else
			{
				// per il compartimento scelta del file
				int icomp = ExtStrings.indexOf(legpio.Compartimento, selviRen.LegPio._ListofCompartimenti) - 1;
				if (icomp == -1)
				{
					csiActionCommand.ShowMessage(component, this, "Compartimento sconosciuto: " + legpio.Compartimento);
					return "";
				}
				filenameLP = component.getOutputPath() + "LeggePioggia4_" + icomp.ToString() + ".docx";
			}
			
			// Only this sub-template is checked before use; the File.Copy calls below throw
			// FileNotFoundException if their sources are missing.
			if (!File.Exists(filenameLP))
			{
				csiActionCommand.ShowMessage(component, this, "Impossibile trovare il template: " + filenameLP);
				return "";
			}

			component.printProcess = 15;
			// The rainfall-law part is rendered on its own and copied over "LeggePioggia.docx".
			// Like Metodo.docx and formulaResistenza.docx, it is written before the main template
			// is opened and checkInclude runs.
			csiPrintDocument printlegpio = new csiPrintDocument(component, "LeggePioggia", legpio.index);
			printlegpio.setFormatExt("docx");
			printlegpio.open(filenameLP);
			printlegpio.expandTables(true);
			printlegpio.convertText();
			printlegpio.close();
			File.Copy(printlegpio.getOutput(), component.getOutputPath() + "LeggePioggia.docx", true);

			component.printProcessLabel = "Metodo di calcolo...";
			int imetodo = ExtStrings.indexOf(emd.getVarS("Metodo"), selviRen.DefNet._ListofMetodo);
			int iformulaQ = ExtStrings.indexOf(emd.getVarS("FormulaQ"), selviRen.DefNet._ListofFormulaQ);
			// Method 1 uses Metodo1, method 2 uses Metodo2, method 3 uses Metodo4, and method 4
			// uses Metodo3a to Metodo3d according to the flow-formula position 1 to 4. Any other
			// combination copies nothing, so an existing Metodo.docx stays as it was.
			if (imetodo == 1)
			{
				File.Copy(component.getOutputPath() + "Metodo1.docx",
									component.getOutputPath() + "Metodo.docx", true);
			}
			else if (imetodo == 2)
			{
				File.Copy(component.getOutputPath() + "Metodo2.docx",
									component.getOutputPath() + "Metodo.docx", true);
			}
			else if (imetodo == 3)
			{
				File.Copy(component.getOutputPath() + "Metodo4.docx",
									component.getOutputPath() + "Metodo.docx", true);
			}
			else if (imetodo == 4)
			{
				if (iformulaQ == 1)
					File.Copy(component.getOutputPath() + "Metodo3a.docx",
										component.getOutputPath() + "Metodo.docx", true);
				else if (iformulaQ == 2)
					File.Copy(component.getOutputPath() + "Metodo3b.docx",
										component.getOutputPath() + "Metodo.docx", true);
				else if (iformulaQ == 3)
					File.Copy(component.getOutputPath() + "Metodo3c.docx",
										component.getOutputPath() + "Metodo.docx", true);
				else if (iformulaQ == 4)
					File.Copy(component.getOutputPath() + "Metodo3d.docx",
										component.getOutputPath() + "Metodo.docx", true);
			}

			component.printProcessLabel = "Formula di resistenza...";
			int iformulaRes = ExtStrings.indexOf(emd.getVarS("Formula"), selviRen.DefNet._ListofFormula);
			// Example: resistance formula at position 2 copies "formulaResistenza2.docx" to
			// "formulaResistenza.docx", overwriting it.
			File.Copy(component.getOutputPath() + "formulaResistenza" + iformulaRes.ToString() + ".docx",
								component.getOutputPath() + "formulaResistenza.docx", true);

			component.printProcess = 20;
			csiPrintDocument print = new csiPrintDocument(component, "ReteDeflusso", index);
			// The view format (default pdf) is used unless mode is 1, which switches to the edit
			// format (default docx).
			print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			if (mode == 1)
				print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			// The processing order is includes, blocks, tables, then text. If the template cannot
			// be opened, the label is set, progress jumps to 100 and "" is returned.
			if (print.open(template, component.getOutputPath()))
			{
				component.printProcessLabel = "Inclusione file...";
				print.checkInclude();

				component.printProcess = 25;
				component.printProcessLabel = "Conversione blocchi...";
				print.expandBlocks();

				component.printProcess = 30;
				component.printProcessLabel = "Conversione tabelle...";
				print.expandTables(true);

				component.printProcess = 70;
				component.printProcessLabel = "Conversione testo...";
				print.convertText();

				component.printProcess = 90;
				component.printProcessLabel = "Chiusura...";
				print.close();

				component.printProcess = 100;
				return print.getOutput();
			}
			else
			{
				component.printProcessLabel = "Impossibile creare il documento";
				component.printProcess = 100;
				return "";
			}
		}

		public string printRelazioneLeggePioggia(string template, int mode)
		{
			// Without a rainfall-law object the report returns "" before a document is created.
			csiLeggePioggia legpio = (csiLeggePioggia)component.getObject(3122, 1);
			if (Equals(legpio, null))
				return "";
            
			// The station whose name matches the law's Stazione is made the current type-5012
			// object before the document is built; if none matches, the current one is left
			// unchanged.
			csiStazionePioggia stazione = (csiStazionePioggia)component.getObject(5012,"Nome",legpio.Stazione);
			if (!Equals(stazione, null))
				component.setCurrentObject(5012, stazione.index);
			csiPrintDocument printRelaz = new csiPrintDocument(component, "LeggePioggia", 1);
			// Unlike printRelazioneCalcolo, only mode 0 gets the view format here; every other
			// mode gets the edit format.
			if (mode == 0)
				printRelaz.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else
				printRelaz.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			// The result of open is not checked, so the steps below run whether or not it
			// succeeded. Conditional blocks are tested before blocks and tables are expanded, and
			// trim follows text conversion.
			printRelaz.open(template);
			printRelaz.setProcess(30);
			printRelaz.testConditionalBlocks();

			printRelaz.setProcess(50);
			printRelaz.expandBlocks();
				
			printRelaz.setProcess(60);
			printRelaz.expandTables(true);

			printRelaz.setProcess(80);
			printRelaz.convertText();
			printRelaz.trim();
			
			printRelaz.setProcess(100);
			printRelaz.close();
			return printRelaz.getOutput();
		}
    }
}

namespace selneNor
{
	/// <summary>
	/// Estende il base di csi con la possibilità di gestire una rete stradale
	/// </summary>
	public class csiReteStradale : csiReteTrasporto
	{
		public csiReteStradale(csiComponent component)
			: base(component)
		{
		}

		public csiReteStradale(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public override void init()
		{
			base.init();
			// After base.init, the road-network type list from selviRen.Strade replaces the type
			// list.
			_ListofTipo = selviRen.Strade._ListofTipoRete;
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		/// <summary>
		/// restituisce i comandi associabili ad un oggetto
		/// i comandi vengono presentati qualora si effettui un reperimento con il click dx del mouse
		/// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // derivo i comandi del padre
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // No commands are added beyond the inherited ones; null from the base becomes an empty
            // dictionary.
            if (Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            return commands;
        }

		public override string objectName()
		{
			return "ReteStradale";
		}

		public override int csiType()
		{
			return 3183;
		}
        
        #region IDrawable Members

        public override int getIcon(int mode)
        {
			return 1251;
        }
        #endregion

		#region IVisible Members
        public override List<string> getViewMode(int drawmode)
        {
            List<string> viewmodelist = new List<string>();

            // Only drawmode 0 offers modes, "Modello" and "Planimetria"; other values give an
            // empty list.
            if (drawmode == 0)
            {
                viewmodelist.Add("Modello");	//modifica di pianificazione
				viewmodelist.Add("Planimetria");
            }

            return viewmodelist;
        }

		public override List<csiObjectMsgLink> check()
		{
			// Messages are cleared first, so the returned list holds only this run's output.
			component.clearMessages();

			component.addMessage("CHECK NORMATIVA");
            component.addMessage("-check elementi di tracciato");
			// Each road (type 192) is listed with its speeds and limits, then its track elements
			// (type 198 whose "Elemento" equals the road name) are checked.
			csiObject[] allStrade = component.getObjects(192);
			if (allStrade!=null)
			{
				foreach (csiObject objStr in allStrade)
				{
					csiStrada strada = objStr as csiStrada;
					component.addMessage("STRADA: " + strada.Nome);
					component.addMessage("Vp max: " + strada.Vmax);
					component.addMessage("Vp min: " + strada.Vmin);
					double lrmax = selviRen.Strade.getLRmax(strada.Vmax);
					// Both straight-length limits come from Vmax alone; the radius limits depend
					// on Tipo and Ambito.
					double lrmin = selviRen.Strade.getLRmin(strada.Vmax);
					double rmin = selviRen.Strade.getRmin(strada.Tipo, strada.Ambito);
					double Rstar = selviRen.Strade.getRstar(strada.Tipo, strada.Ambito);
					double R25 = selviRen.Strade.getR25(strada.Tipo, strada.Ambito);
					component.addMessage("Lrettifilo min: "+ ExtConvert.ToString(lrmin));
					component.addMessage("Lrettifilo max: " + ExtConvert.ToString(lrmax));
					component.addMessage("Rmin: " + ExtConvert.ToString(rmin));
					// RStar and R25 are only reported; no element is compared with them.
					component.addMessage("RStar: " + ExtConvert.ToString(Rstar));
					component.addMessage("R25: " + ExtConvert.ToString(R25));

					csiObject[] allElem = component.getObjects(198, "Elemento", strada.Nome);
					if (allElem != null)
					{
						foreach (csiObject elem in allElem)
						{
							csiElementoTracciato elemTracc = elem as csiElementoTracciato;
							// Only exact "rettifilo" and "curva circolare" types are checked. If
							// lrmin were 50, a 40 m straight would add one warning linked to that
							// element's type and ID.
							if (elemTracc.Tipo.Equals("rettifilo"))
							{
								if (elemTracc.Lunghezza < lrmin)
									component.addWarning(new csiObjectMsgLink("il rettifilo ha una lunghezza inferiore a quella minima: " + ExtConvert.ToString(elemTracc.Lunghezza), elemTracc.csiType(), elemTracc.ID));
								if (elemTracc.Lunghezza > lrmax)
									component.addWarning(new csiObjectMsgLink("il rettifilo ha una lunghezza superiore a quella massima: " + ExtConvert.ToString(elemTracc.Lunghezza), elemTracc.csiType(), elemTracc.ID));
							}
							else if (elemTracc.Tipo.Equals("curva circolare"))
							{
								if (elemTracc.Raggio < rmin)
									component.addWarning(new csiObjectMsgLink("la curva circolare ha un raggio inferiore a quello minimo: " + ExtConvert.ToString(elemTracc.Raggio), elemTracc.csiType(), elemTracc.ID));
							}
						}
					}
				}
			}
			// Returns the component's full message list, headings and warnings together.
			return component.messages;
		}


		public override bool recalc(string name)
		{
			// The base gets first say. "Rete" is then accepted here too, and any other name gives
			// false.
			if (base.recalc(name))
				return true;

			if (name.Equals("Rete"))
			{
				return true;
			}
			return false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Limited to [0;2] metres; out-of-range values are reported and not stored.
		/// </summary>
		[RangeAttribute("[0;2]")]
		[SdM(uSdM.m, uSdM.m)]
		[Description("Affondamento di progetto")]
		[Category("M) Modello")]
		public double Zini
		{
			get { return getVarD("Zini"); }
			set
			{
				if (checkRange("Zini", value)) 
					setVar("Zini", value);
				else
					showRange("Zini");
			}
		}
		#endregion

		#region CSI_Commands
		/// <summary>
		/// disegna la rete
		/// </summary>
		/// <param name="mode"></param>
		public override void draw(csiDrawMode mode)
		{
			base.draw(mode);
		}        

        #endregion
		#region ICSIAction Members
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Adds no actions of its own; the result is whatever the base returns.
			if (base.ExecuteAction(sender, action, param1, param2, param3))
				return true;


			return false;
		}

		#endregion
	}
}

namespace selneNor
{
	/// <summary>
	/// Gestisce il tratto di una rete stradale
	/// </summary>
	public class csiStrada : csiEMTrasporto
	{
		/// <summary>
		/// Static and shared by every road. Any road's init or Tipo change overwrites it, and the
		/// converter falls back to it when the edited instance is not a csiStrada.
		/// </summary>
		public static string[] _ListofAmbito = null;

		const string catProgetto = "P) Progetto";

		/// <summary>
		/// Gives the property grid an exclusive drop-down for Tipo, Ambito and Sensi, chosen by
		/// property name.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				// restituisce true affinche' e' sempre popolata la lista di scelta dei valori
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				// restituisce true affinche' la lista di scelta sia esclusiva
				return true;
			}

			public override TypeConverter.StandardValuesCollection
			GetStandardValues(ITypeDescriptorContext context)
			{
				// e' questo il metodo ritenuto responsabile della gestione del popolamento della lista
				// di scelta. Una logica gerarchica puo' essere facilmente implementata secondo le 
				// proprie esigenze utilizzando anche valori o proprieta' di oggetti gia' presenti nell'istanza
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new TypeConverter.StandardValuesCollection(selviRen.Strade._ListofTipoStrada);
				else if (context.PropertyDescriptor.Name.Equals("Ambito"))
				{
					// The Ambito choices follow the edited road's own Tipo, so two roads of
					// different types show different lists.
					csiStrada s = context.Instance as csiStrada;
					return new TypeConverter.StandardValuesCollection(s != null ? selviRen.Strade.getListofAmbito(s.Tipo) : _ListofAmbito);
				}
				else if (context.PropertyDescriptor.Name.Equals("Sensi"))
					return new TypeConverter.StandardValuesCollection(selviRen.Strade._ListofTipoSensiStrada);

				// Properties other than the three handled get no standard value list.
				return null;
			}
		}

		public csiStrada(csiComponent component)
			: base(component)
		{
		}

		public csiStrada(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public override void init()
		{
			base.init();
			// Resets the shared Ambito list to the first road type's list whenever any road is
			// initialised.
			_ListofAmbito = selviRen.Strade._ListofAmbitoStradaA;
		}

		public override void setDefault()
		{
			base.setDefault();
			// Copies values from the component's existing road object, then gives this road a new
			// name. "C1" is used when no section type came across.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
			if (SezioneTipo.Equals(""))
				SezioneTipo = "C1";
			// Runs last, so Ambito is reset to the first entry for the copied Tipo, and Vmin, Vmax
			// and Imax are recomputed from it, overriding the copied values.
			onChangeTipo();
		}

		public override string objectName()
		{
			return "Strada";
		}

		public override string objectListName()
		{
			return "Strade";
		}

		public override int csiType()
		{
			return 192;
		}

		#region IDrawable Members

		public override int getIcon(int mode)
		{
			return 1082;
		}

		public override string[] getHideProperties()
		{
			return new string[] { "Tipologia" };
		}
		public override string getTooltip(csiDrawMode mode)
		{
			// Three lines: type and name, section type with the speed range in brackets, then
			// length in metres and slope in percent.
			string tooltip = objectName() + "." + Nome;
			tooltip += "\n" + SezioneTipo + " V=["+ ExtConvert.ToString(Vmin)+"-"+ ExtConvert.ToString(Vmax)+"]";
			tooltip += "\nL=" + ExtConvert.ToString(Lunghezza) + "m P=" + ExtConvert.ToString(pendenza) + "%";
			return tooltip;
		}
		#endregion

		#region CSI_Commands
		public override string getSezioneTipo()
		{
			return SezioneTipo;
		}

		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("SezioneTipo"))
			{
				// Only SezioneTipo opens a list of type-588 sections; cancelling returns "" and
				// other fields return the value unchanged.
				csiSezioneStradale sezioneTipo = (csiSezioneStradale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 588, "", true);
				if (!Equals(sezioneTipo, null))
					return sezioneTipo.Nome;
				return "";
			}
			return value;
		}

		void onChangeTipo()
		{
			// Only the first five road types are matched; any other Tipo keeps the previous shared
			// Ambito list.
			if (Tipo.Equals(selviRen.Strade._ListofTipoStrada[0]))
				_ListofAmbito = selviRen.Strade._ListofAmbitoStradaA;
			else if (Tipo.Equals(selviRen.Strade._ListofTipoStrada[1]))
				_ListofAmbito = selviRen.Strade._ListofAmbitoStradaB;
			else if (Tipo.Equals(selviRen.Strade._ListofTipoStrada[2]))
				_ListofAmbito = selviRen.Strade._ListofAmbitoStradaC;
			else if (Tipo.Equals(selviRen.Strade._ListofTipoStrada[3]))
				_ListofAmbito = selviRen.Strade._ListofAmbitoStradaD;
			else if (Tipo.Equals(selviRen.Strade._ListofTipoStrada[4]))
				_ListofAmbito = selviRen.Strade._ListofAmbitoStradaE;
			// Assigning through the Ambito property runs onChangeAmbito, so changing Tipo also
			// refreshes the speeds and slope.
			Ambito = selviRen.Strade.getListofAmbito(Tipo)[0];
		}

		void onChangeAmbito()
		{
			Vmin = selviRen.Strade.getVmin(Tipo, Ambito);
			Vmax = selviRen.Strade.getVmax(Tipo, Ambito);
			// Imax has no setter, so it is written directly as a variable here.
			setVar("Imax", selviRen.Strade.getImax(Tipo, Ambito));
		}

		#endregion

		#region ICSIAction Members
		/// <summary>
		/// restituisce i comandi associabili ad un oggetto
		/// i comandi vengono presentati qualora si effettui un reperimento con il click dx del mouse
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (Equals(commands, null))
				commands = new Dictionary<string, csiActionCommand>();

			csiActionCommand com = new csiActionCommand(component, this);
			// cmd follows the commands already present, e.g. two inherited commands give 3.
			com.cmd = commands.Count + 1;
			com.bSend2obj = true;
			com.ot_type = csiType();
			com.objID = ID;
			com.icon = 1055;
			com.title = "Elimina elementi di progetto";
			com.bCADView = true;
			com.bDataEditView = true;
			com.bDataListView = true;
			commands.Add(com.title, com);

			return commands;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string title = component.getCommandKey(getCommands(), action);

			// The delete command calls removeTracciato and reports handled; any other title goes
			// to the base.
			if (title.Equals("Elimina elementi di progetto"))
			{
				removeTracciato();
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion

		public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno)
		{
			point2D[] sz2 = null;
			// The section is found by matching its name with SezioneTipo. If none exists, a null
			// 2D outline is passed on to getList3D.
			csiSezioneStradale sezione = (csiSezioneStradale)component.getObject(588, "Nome", SezioneTipo);

			if (!Equals(sezione, null))
			{
				// The section gets this road's link before drawing.
				sezione.Link = getLink();
				sz2 = sezione.drawSezione(mode, rif, Qp_asse, terreno);
			}
			return point3D.getList3D(sz2);
		}
		
		#region Properties
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Sezione tipo")]
		[Description("Sezione tipo di default da assegnare alle sezioni")]
		[Category("P) Progetto")]
		public string SezioneTipo
		{
			get { return getVarS("SezioneTipo"); }
			set
			{
				setVar("SezioneTipo", value);
			}
		}

		/// <summary>
		/// Shown in metres or feet depending on the unit system.
		/// </summary>
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Sopraelevazione max")]
		[Description("Sopraelevazione massima")]
		[Category("P) Progetto")]
		public double sopraelev_max
		{
			get { return getVarD("sopraelev_max"); }
			set
			{
				setVar("sopraelev_max", value);
			}
		}

		[SdM(uSdM.km_h, uSdM.km_h)]
		[DisplayName("Velocità minima")]
		[Description("Velocità minima di progetto")]
		[Category("P) Progetto")]
		public double Vmin
		{
			get { return getVarD("Vmin"); }
			set
			{
				setVar("Vmin", value);
			}
		}

		[SdM(uSdM.km_h, uSdM.km_h)]
		[DisplayName("Velocità massima")]
		[Description("Velocità massima di progetto")]
		[Category("P) Progetto")]
		public double Vmax
		{
			get { return getVarD("Vmax"); }
			set
			{
				setVar("Vmax", value);
			}
		}

		/// <summary>
		/// Read-only in the grid; only onChangeAmbito sets it.
		/// </summary>
		[DisplayName("Pendenza massima")]
		[Description("Pendenza massima ammissibile da normativa in %")]
		[Category("P) Progetto")]
		public double Imax
		{
			get { return getVarD("Imax"); }
		}

		[DisplayName("Tipo di strada")]
		[Description("Tipo di strada di progetto")]
		[Category("P) Progetto")]
		[TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			// When no valid value is stored, the first road type is returned.
			get { return getCheckString("Tipo", selviRen.Strade._ListofTipoStrada[0]); }
			// Storing before onChangeTipo matters, because onChangeTipo reads Tipo to pick the
			// Ambito list and its first entry.
			set { setVar("Tipo", value); onChangeTipo(); }
		}

		[DisplayName("Ambito territoriale")]
		[Description("Ambito territoriale")]
		[Category("P) Progetto")]
		[TypeConverter(typeof(objStringConverter))]
		public string Ambito
		{
			// The fallback depends on the current Tipo, so it changes when Tipo changes.
			get { return getCheckString("Ambito", selviRen.Strade.getListofAmbito(Tipo)[0]); }
			// Stored first so onChangeAmbito looks up Vmin, Vmax and Imax with the new Ambito.
			set { setVar("Ambito", value); onChangeAmbito(); }
		}

		[DisplayName("Sensi di marcia")]
		[Description("Sensi di marcia di progetto")]
		[Category("P) Progetto")]
		[TypeConverter(typeof(objStringConverter))]
		public string Sensi
		{
			// Falls back to the first direction option when no valid value is stored.
			get { return getCheckString("Sensi", selviRen.Strade._ListofTipoSensiStrada[0]); }
			set { setVar("Sensi", value); }
		}
		#endregion
	}
}
