/*
 * Holds simulation records, each with a date, a time text, a link name and one var=value
 * assignment. Records are created either singly through add or in bulk by parsing a .simul text
 * file. Both paths create a data row, apply the defaults, fill the five fields and pass the object
 * to the component.
 */
using System.ComponentModel;

namespace selbeZa
{
	public class csiSimulRec:csiObject
	{
		public csiSimulRec(csiComponent component):base(component,0)
		{
		}
		public csiSimulRec(csiComponent component,int index):base(component,index)
		{
			init();
		}
		/// <summary>
		/// Lets the caller skip init, which the two-argument constructor always runs.
		/// </summary>
		public csiSimulRec(csiComponent component,int index,bool bInit):base(component,index)
		{
			if ( bInit )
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
			return "SimulRec";
		}
		public override string objectListName()
		{
			return "Registrazioni";
		}
		public override int csiType()
		{
			return 178;
		}
		public override int getIcon( int mode )
		{
			return 264;
		}
		public override csiCheck getCheck( csiObject.checkMode mode )
		{
			return csiCheck.getTrue();
		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override string getFilterImportData(int mode)
		{
			return "File simulazione|*.simul";
		}
		public override bool loadExternalData(string filename) 
		{
			// These values carry over from one line to the next, so a two-field line reuses the
			// Link from the last three-field line; before any such line, Link is empty and no
			// record is made.
			string DataOra = "";
			System.DateTime data = System.DateTime.Now;
			string ora = "";
			string Link = "";
			string Assign = "";
			string var = "";
			string value = "";
			System.IO.StreamReader file = new System.IO.StreamReader( filename );
			string ss = file.ReadLine();
			while ( !Equals(ss,null) )
			{
				ss = ss.Trim();
				if ( ss.Equals("") || ss.StartsWith("#") || ss.StartsWith("//") )
				{
					ss = file.ReadLine();
					continue;
				}
				// Spaces, tabs and semicolons all separate fields, and empty pieces are dropped.
				// Only lines with two or three fields are used: date-time, link and assignment, or
				// date-time and assignment.
				string[] sa = ss.Split( new char[] {';', ' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries );
				if ( sa.Length == 2 || sa.Length == 3 )
				{
					if ( sa.Length == 3 )
					{
						if ( !sa[0].Equals("") )
							DataOra = sa[0];
						if ( !sa[1].Equals("") )
							Link = sa[1];
						if ( !sa[2].Equals("") )
							Assign = sa[2];
					}
					else
					{
						if ( !sa[0].Equals("") )
							DataOra = sa[0];
						if ( !sa[1].Equals("") )
							Assign = sa[1];
					}
					// Text before the first '-' is parsed as a date and the rest becomes the time;
					// a line whose date part fails to parse is skipped. Without a '-', the whole
					// field is the time and the previous date stays, which at first is the current
					// moment.
					int pos = DataOra.IndexOf('-');
					if ( pos >= 0 )
					{
						try
						{
							data = System.DateTime.Parse( DataOra.Substring(0, pos) );
						}
						catch
						{
							ss = file.ReadLine();
							continue;
						}
						ora = DataOra.Substring(pos + 1);
					}
					else
						ora = DataOra;
					// Splits at the first '=', so "Q=5" gives var Q and value 5, while "a=b=c"
					// gives var a and value "b=c"; with no '=', both are cleared and no record is
					// made.
					pos = Assign.IndexOf('=');
					if ( pos >= 0 )
					{
						var = Assign.Substring(0, pos);
						value = Assign.Substring(pos + 1);
					}
					else
					{
						var = "";
						value = "";
					}
					if ( !ora.Equals("") && !Link.Equals("") && !var.Equals("") && !value.Equals("") )
					{
						// 178 matches this class's own csiType; a record is only added when the
						// time, link, variable and value are all non-empty.
						csiSimulRec obj = (csiSimulRec)component.getObject(178, 0);
						obj.createDataRow();
						obj.setDefault();
						obj.data = data;
						obj.ora = ora;
						obj.Link = Link;
						obj.var = var;
						obj.value = value;
						component.addNewObject(obj);
					}
				}
				ss = file.ReadLine();
			}
			file.Close();
			return true;
		}

		public static csiSimulRec add(csiComponent component, System.DateTime _data, string _ora,string _link, string _var, string _value)
		{
			// Uses the single-argument constructor, which skips init; unlike the importer, this
			// path checks no field for emptiness.
			csiSimulRec obj = new csiSimulRec(component);
			obj.createDataRow();
			obj.setDefault();
			obj.data = _data;
			obj.ora = _ora;
			obj.Link = _link;
			obj.var = _var;
			obj.value = _value;
			component.addNewObject(obj);
			return obj;
		}
		
		[Editor(typeof(selbeZa.csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public System.DateTime data
		{
			get { return getVarDateTime("data"); }
			set { setVar("data", value); }
		}
		[Description("ora")]
		public string ora
		{
			get { return getVarS("ora"); }
			set { setVar("ora", value); }
		}

		[System.ComponentModel.Browsable(true)]
		public string Link
		{
			get { return getVarS("Link"); }
			set { setVar("Link", value); }
		}
		public string var
		{
			get { return getVarS("var"); }
			set { setVar("var", value); }
		}
		public string value
		{
			get { return getVarS("value"); }
			set { setVar("value", value); }
		}
	}
}
