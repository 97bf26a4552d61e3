/*
 * Describes a drawing sheet: its title-block data, a scale chosen from a fixed list, and the CAD
 * file it is drawn into. getViewName builds that file's path from Filename and the component's
 * active file names, and the Filename setter shortens paths that lie in the component's active
 * folder. getScala turns the scale text into a number, and the margin and fold sizes scale with
 * it. getCommands lists the sheet's actions, and ExecuteAction handles the import itself before
 * passing other actions to the base class. draw draws every object of type 909 linked to this
 * sheet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Data.Common;

namespace selbeZa
{
	public class csiTavola: csiObject
	{
		private const string catGriglia="G) Griglia";

		/// <summary>
		/// The Scala converter offers these values; getScala reads the number after '/' and treats
		/// "VARIE" as 1.
		/// </summary>
		public static string[] _ListofScala={"1/100", "1/50", "VARIE"};

		public class objStringConverter: StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if(context.PropertyDescriptor.Name.Equals("Scala"))
					return new StandardValuesCollection(csiTavola._ListofScala);
				return null;
			}
		}

		public class AreaTavola
		{
			public double x;
			public double y;
			public double w;
			public double h;
			/// <summary>
			/// Set to false by the constructor.
			/// </summary>
			public bool busy;

			public AreaTavola(double x, double y, double w, double h)
			{
				this.x=x;
				this.y=y;
				this.w=w;
				this.h=h;
				busy=false;
			}
		}


		public enum SearchMode
		{
			col=0,
				colInverse=1,
				row=2,

		}

			public class ColonnaTavola
			{
			public double x;
			public double y;
			public double w;
			public double h;

			public ColonnaTavola(double x, double y, double w, double h)
			{
				this.x=x;
				this.y=y;
				this.w=w;
				this.h=h;
			}
		}  
		public enum Align
		{
			left_top=0,
				left_bottom=1,
				right_top=2,
				right_bottom=3,
				center=4
		}

		/// <summary>
		/// Not created by any constructor or by init here; the column getters take a 1-based index.
		/// </summary>
		public List<csiTavola.ColonnaTavola> Colonne;

		public double hCar=20;

		/// <summary>
		/// Created by init, which the index constructor always calls and the bInit constructor
		/// calls only when bInit is true.
		/// </summary>
		public List<string> blockNamesToInsert;

		public csiTavola(csiComponent component):base(component){}
		public csiTavola(csiComponent component, int index):base(component, index){init();}
		public csiTavola(csiComponent component, int index, bool bInit):base(component, index){if(bInit)init();}

		/// <summary>
		/// Copies fields from the object of this type that the component returns, and only then
		/// sets a new name with the "TAV" prefix, so the copied name is replaced.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			setVar("Nome", component.getNextName(csiType(), "TAV"));
		}
		public override void init()
		{
			blockNamesToInsert=new List<string>();
		}

		public override string getName()
		{
			return Nome;
		}
		public override string objectName(){return "Tavola";}
		public override string objectListName(){return "Tavole";}
		public override int csiType(){return 112;}
		public override int getIcon(int mode){return 342;}

		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Draw mode 0: an empty Filename gives a default .dwg path built from active file names 3
		/// and 2 plus the link name. A Filename with a folder is returned as is. A bare name is
		/// joined to active file names 3 and 2 with a backslash. Mode 1 gives the default path with
		/// "3D" before ".dwg", and any other mode gives "".
		/// </summary>
		public override string getViewName(csiDrawMode mode)
		{
			if(mode.drawmode==0)
			{
				if (Filename.Equals(""))
					return component.getActiveFileName(3)+component.getActiveFileName(2)+getLinkName()+".dwg";
				else
				{
					if (!Path.GetDirectoryName(Filename).Equals(""))
						return Filename;
					else
						return component.getActiveFileName(3)+component.getActiveFileName(2)+"\\"+Filename;
				}
			}
			else if(mode.drawmode==1)
				return component.getActiveFileName(3)+component.getActiveFileName(2)+getLinkName()+"3D"+".dwg";
			else
				return "";
		}

		public static csiTavola add(csiComponent component, string Name, string filename)
		{
			csiTavola tavola=new csiTavola(component);
			tavola.createDataRow();
			tavola.setDefault();
			// An empty Name keeps the name generated by setDefault.
			if (!Name.Equals(""))
				tavola.Nome=Name;
			tavola.Filename=filename;
			component.addNewObject(tavola);
			return tavola;
		}
		

		/// <summary>
		/// Commands are keyed by title. The import command's cmd is the count so far plus one,
		/// which is 4. Building the "Viste" command also sets the static csiVista.parentLink to
		/// this sheet's link, so every call here, including the one in ExecuteAction, changes it.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands=new Dictionary<string, csiActionCommand>();
			csiActionCommand ac=new csiActionCommand(component, this);
			ac.cmd=6;
			ac.ot_type=csiType();
			ac.objID=ID;
			ac.title="Proprietà";
			ac.icon=14;
			ac.bCADView=true;
			ac.bDataListView=true;
			commands.Add(ac.title, ac);

			ac=new csiActionCommand(component, this);
			ac.cmd=5;
			ac.ot_type=csiType();
			ac.objID=ID;
			ac.title="Disegna";
			ac.icon=1058;
			ac.bDataEditView=true;
			ac.bDataListView=true;
			commands.Add(ac.title, ac);

			ac=new csiActionCommand(component, this); //CADmanager=54
			ac.cmd=54;
			ac.ot_type=909;
			ac.title="Viste";
			ac.icon=267;
			ac.bCADView=true;
			ac.bDataListView=true;
			ac.bDataEditView=true;
			ac.link=getLink();
			csiVista.parentLink=getLink();
			commands.Add(ac.title, ac);
			
			ac=new csiActionCommand(component, this);
			ac.cmd=commands.Count+1;
			ac.bSend2obj=true;
			ac.ot_type=csiType();
			ac.title="Importa da disegno";
			ac.icon=1192;
			ac.bDataListView=true;
			ac.bNoObjAction=true;
			ac.bListAction=true;
			commands.Add(ac.title, ac);
			
			return commands;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string k=component.getCommandKey(getCommands(), action);
			if (k.Equals("Importa da disegno"))
			{
				// The import counts as handled even when the dialog returns an empty string and no
				// sheet is added.
				string drawFile=csiActionCommand.OpenFileDialog(component, this, "Seleziona un disegno", "Disegni dwg/dxf|*.dwg;*.dxf", "");
				if (!drawFile.Equals(""))
				{
					csiTavola.add(component, "", drawFile);
				}
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public void clearBlockToInsert()
		{ 
			blockNamesToInsert.Clear();
		}

		/// <summary>
		/// Duplicate block names are ignored, so the list keeps each name once.
		/// </summary>
		public void addBlockToInsert(string blockName)
		{
			if(blockNamesToInsert.IndexOf(blockName)==-1)
			{
				blockNamesToInsert.Add(blockName);
			}
		}
		public int getNumColonne()
		{
			return Colonne.Count;
		}
		public ColonnaTavola getColonna(int i)
		{
			// Index 1 is the first column; index 0 or a value above the count throws.
			return Colonne[i-1];
		}
		public ColonnaTavola getUltimaColonna()
		{
			// Throws when there are no columns.
			return Colonne[Colonne.Count -1];
		}
		public double getHColonna(int i)
		{
			return Colonne[i-1].h;
		}
		public double getWColonna(int i)
		{
			return Colonne[i-1].w;
		}

		public virtual double getScala()
		{
			double scala=1;
			int pos=Scala.IndexOf('/');
			if (pos!=-1)
				scala=Convert.ToDouble(Scala.Substring(pos+1, Scala.Length-pos-1));
			return scala;
		}

		/// <summary>
		/// One unit times the scale, so "1/100" gives a margin of 100.
		/// </summary>
		public virtual double getMargX()
		{
			return 1.0*getScala();
		}
		public virtual double getMargY()
		{
			return 1.0*getScala();
		}

		/// <summary>
		/// 21 times the scale, so "1/50" gives 1050.
		/// </summary>
		public virtual double getPiegatura()
		{
			return 21.0*getScala();
		}

		#region CAD
		public override void draw(csiDrawMode mode)
		{
			// Objects of type 909, the same type the "Viste" command opens, are drawn when their
			// Link equals this sheet's link.
			csiObject[] links=component.getObjects(909, "Link='"+getLink()+"'");
			if (links!=null)
				foreach (csiObject link in links)
					link.draw(mode);
		}
		#endregion

		/// <summary>
		/// Called by the Scala setter after the new value is stored; it does nothing here.
		/// </summary>
		public virtual void OnModifyScala()
		{
		}

		#region PROPERTIES
		[Description("Nome")]
		[Category("A) Generale")]
		[Position(1,1)]
		public string Nome
		{
			set {setVar("Nome", value);}
			get {return getVarS("Nome");}
		}

		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione1
		{
			set {setVar("Descrizione1", value);}
			get {return getVarS("Descrizione1");}
		}
		
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione2
		{
			set {setVar("Descrizione2", value);}
			get {return getVarS("Descrizione2");}
		}
		
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione3
		{
			set {setVar("Descrizione3", value);}
			get {return getVarS("Descrizione3");}
		}

		[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
		[Description("Data")]
		[Category("A) Generale")]
		public DateTime Data
		{
			set {setVar("Data", value);}
			get {return getVarDateTime("Data");}
		}

		[Description("Scala")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Scala
		{
			set {setVar("Scala", value);OnModifyScala();}
			get {return getVarS("Scala");}
		}

		[Description("Numero")]
		[Category("A) Generale")]
		public string Numero
		{
			set {setVar("Numero", value);}
			get {return getVarS("Numero");}
		}

		[Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
		[DisplayName("Nome del file")]
		[Description("Nome del file cad associato al territorio\nLasciare in bianco per utilizzare il default")]
		[Category("A) Generale")]
		[Extended(true)]
		public string Filename
		{
			// When the given path's folder equals active file name 0, only the file name is
			// stored. For example, "C:\p\a.dwg" with folder "C:\p" stores "a.dwg".
			set
			{
				string fqn=value;
				if (!string.IsNullOrEmpty(fqn) && Path.GetDirectoryName(fqn).Equals(component.getActiveFileName(0)))
					fqn=Path.GetFileName(fqn);
				setVar("Filename", fqn);
			}
			get {return getVarS("Filename");}
		}
		#endregion

	}
}
