/*
 * Defines simulation rules with a name, a condition, an action and an integer priority, all stored
 * through the base getVar/setVar store, listed as "Regole" and passing every check. The importer
 * accepts .rules files and reads them line by line, using ';' as the field separator.
 */
namespace selbeZa
{
	public class csiSimulRule:csiObject
	{
		public csiSimulRule(csiComponent component):base(component,0)
		{
		}
		public csiSimulRule(csiComponent component,int index):base(component,index)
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
			return "SimulRule";
		}
		public override string objectListName()
		{
			return "Regole";
		}
		public override int csiType()
		{
			return 179;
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
			return "File regole|*.rules";
		}
		public override bool loadExternalData(string filename) 
		{
			string Nome = "";
			string Condizione = "";
			string Azione = "";
			string priority = "";
			// The first line read is discarded before the loop starts, so the file's first line is
			// never examined.
			System.IO.StreamReader file = new System.IO.StreamReader( filename );
			string ss = file.ReadLine();
			ss = file.ReadLine();
			while ( !Equals(ss,null) )
			{
				ss = ss.Trim();
				// After trimming, lines starting with # or // are skipped. Other lines need at
				// least four fields, and an empty field leaves the earlier value of its local in
				// place.
				if ( ss.StartsWith("#") || ss.StartsWith("//") )
				{
					ss = file.ReadLine();
					continue;
				}
				string[] sa = ss.Split( new char[] {';'} );
				if ( sa.Length >= 4 )
				{
					if ( !sa[0].Equals("") )
						Nome = sa[0];
					if ( !sa[1].Equals("") )
						Condizione = sa[1];
					if ( !sa[2].Equals("") )
						Azione = sa[2];
					if ( !sa[3].Equals("") )
						priority = sa[3];
				}
				ss = file.ReadLine();
			}
			file.Close();
			return true;
		}

		/// <summary>
		/// DisplayName and Description set the label and help text shown for the property in a
		/// grid.
		/// </summary>
		[System.ComponentModel.DisplayName("Nome")]
		[System.ComponentModel.Description("Nome della regola")]
		public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}
		[System.ComponentModel.DisplayName("Condizione")]
		[System.ComponentModel.Description("Condizione logica della regola")]
		public string Condizione
		{
			get { return getVarS("Condizione"); }
			set { setVar("Condizione", value); }
		}
		[System.ComponentModel.DisplayName("Azione")]
		[System.ComponentModel.Description("Azione da eseguire se la condizione è vera (possono essere inserite azioni complesse usando il separatore ';'")]
		public string Azione
		{
			get { return getVarS("Azione"); }
			set { setVar("Azione", value); }
		}
		[System.ComponentModel.DisplayName("Priorità")]
		[System.ComponentModel.Description("Priorità della regola")]
		public int priority
		{
			get { return getVarI("priority"); }
			set { setVar("priority", value); }
		}
	}
}
