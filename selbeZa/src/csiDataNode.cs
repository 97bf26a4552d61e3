/*
 * Holds one node of a navigation tree: its depth, a numeric node kind, caption, image index, file
 * name, action ID, object type code and object name, plus two action lists and a command
 * dictionary. The main constructor turns a kind string such as "DataList.611" into the numeric
 * kind and the type code written after the dot. When no action ID is given, it picks a default
 * action from the kind. The four getters return the stored level, kind, caption and image.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Collections.Generic;
using selbeZa.Properties;

namespace selbeZa
{
	/// <summary>
	/// Public fields are assigned directly by both constructors, and both create the three
	/// collections, so they are never null after construction.
	/// </summary>
	public class csiDataNode : IDataNode
	{
		/// <summary>
		/// Depth of the node in the tree; both constructors store it unchanged.
		/// </summary>
		public int level;
		/// <summary>
		/// Holds the numeric code parsed from the kind string, not the string itself; 0 means the
		/// string matched no known kind.
		/// </summary>
		public int tipo;         /* Tipo del Nodo 
					  * DataList.(o_type)
					  * DataEdit.(o_type)
					  * Browser
					  * Generic
					  * Html
					  * PrintList.(o_type)
					  * PrintObj.(filename)(o_type)
					  * PrintDocument.(filename)(o_type)
					  * Print.(o_type)
					  * Outputs
					  * Text
					  * Draws
					  * Draw.(o_type)
					  * Draw3D.(o_type)
					  * Draw2.(o_type)
					  * OpenDocument
					  */
		public string caption;
		public int image;
		public string filename;  /* File name */
		public int action;         /* Action ID */
		public int ot_type;        /* Object type */
		public string name;        /* Object name */

		/// <summary>
		/// Always created empty by the constructors; nothing here fills it.
		/// </summary>
		public List<csiActionDataNode> actions;
		public List<csiActionDataNode> defaultActions;

		/// <summary>
		/// Starts empty in both constructors; lookups by a missing key need TryGetValue or
		/// ContainsKey to avoid an exception.
		/// </summary>
		public Dictionary<string, csiActionCommand> commands;
		/// <summary>
		/// Default node: kind 0, no action, empty strings and empty collections.
		/// </summary>
		public csiDataNode()
		{
			level = 0;
			tipo = 0;
			image = 0;
			caption = "";
			filename = "";
			action = 0;
			ot_type = 0;
			name = "";
			actions = new List<csiActionDataNode>();
			defaultActions = new List<csiActionDataNode>();
			commands = new Dictionary<string, csiActionCommand>();
		}
		/// <summary>
		/// The first matching test wins, so exact names are checked before their dotted forms. Each
		/// dotted form is cut at the prefix length, so the text after the dot must be an integer or
		/// Convert.ToInt32 throws a FormatException. Example: "DataList.611" gives tipo 1 and
		/// ot_type 611, from Substring(9), the length of "DataList.".
		/// </summary>
		public csiDataNode(int level, string tipo, int image, string caption, string filename, int action, string name)
		{
			this.level = level;
			// Reset first so kinds without a dotted suffix, such as "Outputs" or plain "DataList",
			// keep type code 0.
			ot_type = 0;
			this.name = name;
			if (tipo == "DataList")
				this.tipo = 1;
			else if (tipo.IndexOf("DataList.") >= 0)
			{
				this.tipo = 1;
				ot_type = Convert.ToInt32(tipo.Substring(9));
			}
			else if (tipo.IndexOf("DataTree.") >= 0)
			{
				this.tipo = 16;
				ot_type = Convert.ToInt32(tipo.Substring(9));
			}
			else if (tipo == "DataEdit")
				this.tipo = 2;
			else if (tipo.IndexOf("DataEdit.") >= 0)
			{
				this.tipo = 2;
				ot_type = Convert.ToInt32(tipo.Substring(9));
			}
			else if (tipo == "Outputs") this.tipo = 3;
			else if (tipo == "Text") this.tipo = 4;
			else if (tipo == "Draws") this.tipo = 5;
			else if (tipo == "Draw") this.tipo = 6;
			else if (tipo.IndexOf("Draw.") >= 0)
			{
				this.tipo = 6;
				ot_type = Convert.ToInt32(tipo.Substring(5));
			}
			else if (tipo == "Browser") this.tipo = 7;
			else if (tipo == "Generic") this.tipo = 8;
			else if (tipo == "PrintList") this.tipo = 9;
			else if (tipo.IndexOf("PrintList.") >= 0)
			{
				this.tipo = 9;
				ot_type = Convert.ToInt32(tipo.Substring(10));
			}
			else if (tipo == "Print") this.tipo = 10;
			else if (tipo.IndexOf("Print.") >= 0)
			{
				this.tipo = 10;
				ot_type = Convert.ToInt32(tipo.Substring(6));
			}
			else if (tipo.IndexOf("PrintDocument.") >= 0)
			{
				this.tipo = 11;
				// The rest after "PrintDocument." is "file.type". Example:
				// "PrintDocument.report.618" gives nome "report.618", pu 6, filename "report" and
				// ot_type 618. Without a dot, the filename parameter and ot_type 0 are kept.
				string nome = tipo.Substring(14);
				int pu = nome.IndexOf(".");
				if (pu >= 0)
				{
					// This assigns the constructor parameter, not the field. The field receives it
					// further down, so a parsed name replaces the one passed in.
					filename = nome.Substring(0, pu);
					ot_type = Convert.ToInt32(nome.Substring(pu + 1, nome.Length - pu - 1));
				}
			}
			else if (tipo.IndexOf("PrintObj.") >= 0)
			{
				this.tipo = 18;
				// Same "file.type" split as PrintDocument, after the 9-character "PrintObj."
				// prefix.
				string nome = tipo.Substring(9);
				int pu = nome.IndexOf(".");
				if (pu >= 0)
				{
					filename = nome.Substring(0, pu);
					ot_type = Convert.ToInt32(nome.Substring(pu + 1, nome.Length - pu - 1));
				}
			}
			else if (tipo == "Help") this.tipo = 12;
			else if (tipo == "OpenDocument") this.tipo = 13;
			else if (tipo == "Draw3D") this.tipo = 14;
			else if (tipo.IndexOf("Draw3D.") >= 0)
			{
				this.tipo = 14;
				ot_type = Convert.ToInt32(tipo.Substring(7));
			}
			else if (tipo == "Draw2") this.tipo = 15;
			else if (tipo.IndexOf("Draw2.") >= 0)
			{
				this.tipo = 15;
				ot_type = Convert.ToInt32(tipo.Substring(6));
			}
			else if (tipo == "Html") this.tipo = 17;
			else this.tipo = 0;
			this.image = image;
			this.caption = caption;
			// Copies the parameter, which may have been replaced by the name parsed from a
			// PrintDocument or PrintObj kind.
			this.filename = filename;
			this.action = action;
			// Defaults apply only when the caller passed action 0, so an explicit action always
			// wins. A kind not named in these checks keeps action 0.
			if (this.action == 0 && this.tipo == (int)NodeType.DataList) this.action = (int)CsiActions2.actLoad;
			if (this.action == 0 && this.tipo == (int)NodeType.DataTree) this.action = (int)CsiActions2.actTreeLoad;
			if (this.action == 0 && this.tipo == (int)NodeType.DataEdit) this.action = (int)CsiActions2.actNew;
			if (this.action == 0 && this.tipo == (int)NodeType.Draw) this.action = (int)CsiActions2.actClear;
			if (this.action == 0 && this.tipo == (int)NodeType.Browser) this.action = (int)CsiActions2.actLoadURL;
			if (this.action == 0 && this.tipo == (int)NodeType.PrintList) this.action = (int)CsiActions2.actPrintPreview;
			if (this.action == 0 && this.tipo == (int)NodeType.Print) this.action = (int)CsiActions2.actPreview;
			if (this.action == 0 && this.tipo == (int)NodeType.PrintDocument) this.action = (int)CsiActions2.actPrintDocument;
			if (this.action == 0 && this.tipo == (int)NodeType.PrintObject) this.action = (int)CsiActions2.actPrintDocument;
			if (this.action == 0 && this.tipo == (int)NodeType.Help) this.action = (int)CsiActions2.actHelpWeb;
			if (this.action == 0 && this.tipo == (int)NodeType.OpenDocument) this.action = (int)CsiActions2.actOpenDocument;
			if (this.action == 0 && this.tipo == (int)NodeType.Draw3D) this.action = (int)CsiActions2.actRefresh;
			if (this.action == 0 && this.tipo == (int)NodeType.Draw2) this.action = (int)CsiActions2.actClearDraw2;

			if (this.action == 0 && this.tipo == (int)NodeType.Html) this.action = (int)CsiActions2.actLoadHtml;

			// Collections are created after parsing, so a FormatException during parsing leaves no
			// partial node.
			actions = new List<csiActionDataNode>();
			defaultActions = new List<csiActionDataNode>();
			commands = new Dictionary<string, csiActionCommand>();
		}
		public int getLevel()
		{
			return level;
		}
		public int getType()
		{
			// Returns the numeric kind code, not the original kind string.
			return tipo;
		}
		public string getCaption()
		{
			return caption;
		}
		public int getImage()
		{
			return image;
		}
	}
}
