/*
 * Stores document references, each with a type, a link, a context and a document location, in the
 * base object's variable store through getVarS and setVar. The static helpers handle references of
 * type "sfondo". add creates and registers a reference, and the other helpers find one by building
 * a filter that matches Link, Context and Tipo='sfondo'.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using selbeZa.Properties;

namespace selbeZa
{
	public class csiDocReference : csiObject
	{
		/// <summary>
		/// Unlike the indexed constructor, this one uses index 0 and does not call init.
		/// </summary>
		public csiDocReference(csiComponent component) : base(component, 0)
		{
		}
		public csiDocReference(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public override void setDefault()
		{
			base.setDefault();
		}
		public override void init()
		{
			base.init();
		}
		public override string objectName()
		{
			return "DocReference";
		}

		public override int csiType()
		{
			return ObjectType.ObjDocReference;
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted filter literal; for
		/// example, "l'area" becomes "l''area", and null becomes an empty string.
		/// </summary>
		private static string quote(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		public static csiDocReference add(csiComponent component, string Tipo, string link, string context, string document)
		{
			csiDocReference item = new csiDocReference(component);
			// The data row is created before setDefault and the setters, and the object is
			// registered only after its values are set.
			item.createDataRow();
			item.setDefault();
			item.Tipo = Tipo;
			item.Link = link;
			item.Context = context;
			item.Document = document;
			component.addNewObject(item);
			return item;
		}
		public static csiDocReference addSfondo(csiComponent component, string link, string context, string document)
		{
			return add(component, "sfondo", link, context, document);
		}
		public static void deleteSfondo(csiComponent component,string link, string context)
		{
			csiDocReference item = (csiDocReference)component.getObjectF(ObjectType.ObjDocReference, "Link='" + quote(link) + "' AND Context='" + quote(context) + "' AND Tipo='sfondo'");
			// When no reference matches, nothing is removed.
			if (item != null) component.removeObject(item.csiType(), item.ID);
		}
		public static string getFilenameSfondo(csiComponent component, string link, string context)
		{
			csiDocReference item = (csiDocReference)component.getObjectF(ObjectType.ObjDocReference, "Link='" + quote(link) + "' AND Context='" + quote(context) + "' AND Tipo='sfondo'");
			// A missing reference gives an empty string rather than null.
			if (item == null)
				return "";
			else
				return item.Document;
		}
		public static csiDocReference getSfondo(csiComponent component, string link, string context)
		{
			return (csiDocReference)component.getObjectF(ObjectType.ObjDocReference, "Link='" + quote(link) + "' AND Context='" + quote(context) + "' AND Tipo='sfondo'");
		}
		[Browsable(false)]
		public string Context
		{
			get
			{
				return getVarS("Context");
			}
			set
			{
				setVar("Context", value);
			}
		}
		[Description("Tipo"), Category("A) Generale")]
		public string Tipo
		{
			get
			{
				return getVarS("Tipo");
			}
			set
			{
				setVar("Tipo", value);
			}
		}
		[Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
		[Description("Localizzazione del documento associato path/url"), Category("A) Generale")]
		public string Document
		{
			get
			{
				return getVarS("Document");
			}
			set
			{
				setVar("Document", value);
			}
		}
	}
}
