/*
 * Stores one technical element of a maintenance manual as a record whose named variables hold the
 * work (Opera), the technological unit (Unità), the title, the description and the correct use.
 * The tree interface nests elements by Opera, then Unità, then Titolo, and keeps their order in
 * the "Pos" variable. XML import rebuilds every element from a ManualeManutenzione file. The
 * shared resource table adds one command per matching resource type, and running that command
 * opens the resources associated with this element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;

namespace selbeZa
{
	public class csiElementoTecnico : csiObject, IEdsTreeObject
	{
		#region Interface IObject

		/// <summary>
		/// Each row holds a type name in column 0, which is resolved through getCsiTypeByName, and
		/// a value in column 1 that is passed to queryAssociazioni. Column 2 holds the owner object
		/// name; only rows equal to "ElementoTecnico" are used. While the table is null, no
		/// resource commands exist.
		/// </summary>
		public static string[,] _ListofTipoResources = null;
		public csiElementoTecnico(csiComponent component) : base(component, 0)
		{
		}
		public csiElementoTecnico(csiComponent component, int index) : base(component, index)
		{
		}
		public csiElementoTecnico(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		/// <summary>
		/// The text fields are cleared first, so the values copied from the component's object of
		/// this type override them. "Pos" is then taken from the component's next free value.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();

			Opera = "";
			Unità = "";
			Titolo = "";

			copyFrom(component.getObject(this.csiType()));
			Pos = Convert.ToInt32(component.getNextName(this.csiType(), "Pos", ""));
		}

		public override string objectName()
		{
			return "ElementoTecnico";
		}

		public override string objectListName()
		{
			return "Elementitecnici";
		}

		public override int csiType()
		{
			return 473;
		}

		public override int getIcon(int mode)
		{
			return 251;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// The cast throws InvalidCastException unless the source is a csiElementoTecnico.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiElementoTecnico obj = (csiElementoTecnico)csiObj;
			Opera = obj.Opera;
			Unità = obj.Unità;
			Titolo = obj.Titolo;
			Descrizione = obj.Descrizione;
		}

		/// <summary>
		/// The new position is the current element count plus one, so with 4 elements the new one
		/// gets Pos 5. This replaces the Pos that setDefault assigned.
		/// </summary>
		public static csiElementoTecnico add(csiComponent component, string operaNome, string unitàNome, string elemTitolo, string elemText)
		{
			int pos = component.getDataCount((int)e_OT.o_csiElementoTecnico);
			csiElementoTecnico csiObj = new csiElementoTecnico(component);
			csiObj.createDataRow();
			csiObj.setDefault();
			csiObj.Opera = operaNome;
			csiObj.Unità = unitàNome;
			csiObj.Titolo = elemTitolo;
			csiObj.Descrizione = elemText;
			csiObj.Pos = ++pos;
			component.addNewObject(csiObj);
			return csiObj;
		}

		#endregion


		#region Interface IEdsTreeObject

		/// <summary>
		/// These are the tree levels from outermost to innermost, and they pair by index with the
		/// icons from getIconsLevel.
		/// </summary>
		public string[] getVarsLevel()
		{
			return new string[] { "Opera", "Unità", "Titolo" };
		}

		public string getVarPos()
		{
			return "Pos";
		}

		public int[] getIconsLevel()
		{
			return new int[] { 251, 1182, this.getIcon(0) };
		}

		/// <summary>
		/// Every element is renumbered from 1 while the slot pos is reserved for this element. With
		/// elements A, B and C, this element being C and pos 2, the loop gives A Pos 1, skips 2 so
		/// B gets Pos 3, and C takes Pos 2.
		/// </summary>
		public void reOrder(int pos)
		{
			csiObject[] ListObj = component.getObjects((int)e_OT.o_csiElementoTecnico);
			if (!Equals(ListObj, null))
			{
				int num = 1;
				for (int i = 1; i <= ListObj.Length; i++)
				{
					if (num == pos) num++;
					if (ListObj[i - 1].ID != this.ID)
						ListObj[i - 1].setVar("Pos", num);
					else
						ListObj[i - 1].setVar("Pos", pos);
					num++;
				}
			}
		}

		#endregion


		#region Import XML

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		public override string getFilterImportData(int mode)
		{
			return "XML|*.xml";
		}

		public override bool loadExternalData(string filename)
		{
			// Only the file extension is checked here; a file that fails to parse is reported as a
			// warning and the method returns false.
			if (!filename.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) return false;

			XmlDocument xmlDoc = new XmlDocument();
			try
			{
				xmlDoc.Load(filename);
			}
			catch (Exception e)
			{
				component.addWarning("Errore nel caricamento del manuale: " + e.Message);
				return false;
			}
			XmlNodeList xmlNodeList;

			// Existing elements are deleted before the root is checked, so a well-formed file with
			// a different root leaves the list empty and still returns true.
			component.clearData((int)e_OT.o_csiElementoTecnico);

			xmlNodeList = xmlDoc.SelectNodes("ManualeManutenzione");
			if (xmlNodeList.Count == 0) return true;

			component.executeProcess = 0;
			component.executeProcessLabel = "Caricamento dati";

			xmlNodeList = xmlDoc.SelectNodes("ManualeManutenzione/Opera");
			foreach (XmlNode singleOpera in xmlNodeList)
			{
				string operaNome = "";
				string unitàNome = "";
				string elemTitolo = "";
				string elemText = "";
				// The position counter is reset for each Opera and keeps counting across all its
				// Unità. Elements are numbered 1, 2, 3… inside one work.
				int pos = 0;

				component.executeProcessLabel = "Caricamento dati " + (singleOpera.Attributes["Nome"] != null ? singleOpera.Attributes["Nome"].Value : "");

				foreach (XmlAttribute attr in singleOpera.Attributes)
				{
					if (attr.Name.Equals("Nome")) operaNome = attr.Value;
				}
				foreach (XmlNode singleUnità in singleOpera.ChildNodes)
				{
					if (singleUnità.Name.Equals("Unità"))
					{
						foreach (XmlAttribute attr in singleUnità.Attributes)
						{
							if (attr.Name.Equals("Nome")) unitàNome = attr.Value;
						}
						foreach (XmlNode singleElemento in singleUnità.ChildNodes)
						{
							if (singleElemento.Name.Equals("Elemento"))
							{
								foreach (XmlAttribute attr in singleElemento.Attributes)
								{
									if (attr.Name.Equals("Titolo")) elemTitolo = attr.Value;
								}
								elemText = singleElemento.InnerText;

								// The object from the component goes through the same
								// createDataRow, setDefault and field assignment sequence as add.
								csiElementoTecnico csiObj = (csiElementoTecnico)component.getObject((int)e_OT.o_csiElementoTecnico, 0);
								csiObj.createDataRow();
								csiObj.setDefault();
								csiObj.Opera = operaNome;
								csiObj.Unità = unitàNome;
								csiObj.Titolo = elemTitolo;
								csiObj.Descrizione = elemText;
								csiObj.Pos = ++pos;
								component.addNewObject(csiObj);
							}
						}
					}
				}
			}

			return true;
		}

		#endregion


		#region cmd Actions

		/// <summary>
		/// Each matching resource row with a resolvable type adds a command whose number is the
		/// next dictionary count. The command is keyed by the resource's list name, so two rows
		/// resolving to the same list name make Dictionary.Add throw ArgumentException.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> cmds = base.getCommands();

			csiActionCommand csiAction = null;
			if (!Equals(_ListofTipoResources, null))
			{
				for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
				{
					string objType = _ListofTipoResources[i - 1, 2];
					if (!objType.Equals(this.objectName())) continue;

					string objName = _ListofTipoResources[i - 1, 0];
					int prpType = component.getCsiTypeByName(objName);
					if (prpType == (int)e_OT.o_none) continue;

					csiObject csiObjPrp = component.getObject(prpType);
					if (!Equals(csiObjPrp, null))
					{
						csiAction = new csiActionCommand(component, this);
						csiAction.cmd = cmds.Count + 1;
						csiAction.bSend2obj = true;
						csiAction.bDataEditView = true;
						csiAction.bDataListView = true;
						csiAction.icon = csiObjPrp.getIcon(0);
						csiAction.ot_type = csiObjPrp.csiType();
						csiAction.title = csiObjPrp.objectListName();
						cmds.Add(csiAction.title, csiAction);
					}
				}
			}

			return cmds;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The command list is rebuilt so the action number can be mapped back to its key. That
			// key is the list name compared below.
			string name = component.getCommandKey(this.getCommands(), action);

			if (!Equals(_ListofTipoResources, null))
			{
				for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
				{
					string objType = _ListofTipoResources[i - 1, 2];
					if (!objType.Equals(this.objectName())) continue;

					string objName = _ListofTipoResources[i - 1, 0];
					string prpType = _ListofTipoResources[i - 1, 1];
					int prpcsiType = component.getCsiTypeByName(objName);
					if (prpcsiType == (int)e_OT.o_none) continue;

					csiObject csiObjPrp = component.getObject(prpcsiType);
					if (!Equals(csiObjPrp, null))
						if (name.Equals(csiObjPrp.objectListName()))
						{
							// The query looks for associations between any object of the resource
							// type and this element's qualified name. The editing view opens only
							// when at least one association yields a "Link1" selection.
							csiObject[] csiObjPrpList = component.queryAssociazioni(csiObjPrp.objectName() + ".*", prpType, this.objectName() + "." + this.getName());
							if (csiObjPrpList.Length != 0)
							{
								List<string> typeList = component.getSelectionByAssociazioni(csiObjPrpList, "Link1");
								if (typeList.Count > 0)
								{
									component.addSelection("associazioni", typeList);
									csiActionCommand.ShowDataEditSelection(component, this, csiObjPrp.csiType(), "associazioni");
								}
							}
						}
				}
			}

			// The base handler always runs, even after a resource command was handled above.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		#endregion


		/// <summary>
		/// Every property reads and writes a named variable of the record, and Category groups them
		/// in the property grid.
		/// </summary>
		[Category("A) Generale"), Description("Opera")]
		public string Opera
		{
			get { return getVarS("Opera"); }
			set { setVar("Opera", value); }
		}

		[Category("A) Generale"), Description("Unità tecnologica")]
		public string Unità
		{
			get { return getVarS("Unità"); }
			set { setVar("Unità", value); }
		}

		[Category("A) Generale"), Description("Titolo")]
		public string Titolo
		{
			get { return getVarS("Titolo"); }
			set { setVar("Titolo", value); }
		}

		/// <summary>
		/// Long texts use the multiline editor and converter so they can be edited in the property
		/// grid.
		/// </summary>
		[Category("A) Generale"), Description("Descrizione")]
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}

		[Category("A) Generale"), Description("Utilizzo corretto")]
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		public string Utilizzo
		{
			get { return getVarS("Utilizzo"); }
			set { setVar("Utilizzo", value); }
		}
	}
}
