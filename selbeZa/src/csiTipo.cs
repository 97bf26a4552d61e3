/*
 * Defines a typed record (name, category, description) that carries a parameter string of the form
 * "key=value;key=value", whose allowed keys depend on the category through the static categorie
 * table. The Parametri getter rebuilds that string in the order of the category's key list, and
 * all the getParameter and setParameter variants re-split this rebuilt string on ';' and '='.
 * Categories are linked to parent objects of type code 263 by their Descrizione. The file also
 * imports types from an "ArchivioTipi" XML file and exports them to CSV or to XML in the same
 * attribute format, creating missing categories on import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Security;

namespace selbeZa
{
    public class csiTipo : csiObject
    {
        private Image _image;

        /// <summary>
        /// Ottiene o imposta il nome del tipo
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 0)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        /// <summary>
        /// Ottiene o imposta la descrizione della categoria
        /// </summary>
        [Description("Categoria")]
        [Category("A) Generale")]
        [Position(2, 2, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }
        /// <summary>
        /// Ottiene o imposta la descrizione del tipo
        /// </summary>
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Parametri")]
        [Category("P) Parametri")]
        [Position(0,1,0)]
        [Extended(true)]
        public string Parametri
        {
            // Builds the returned string in the category's key order, taking each value from the
            // stored string. Example: for Categoria "Gas" (ro;Hs;Hi;nic) with stored "Hs=38;x=1",
            // the result is "ro=;Hs=38;Hi=;nic=": the unknown key x is dropped and missing keys
            // get empty values.
            get
            {
                string s = "";
                string os = getVarS("Parametri");
                string rs = "";
                // Any exception leaves rs with the pairs built so far; if the category has no
                // entry in categorie, the result is an empty string.
                try
                {
                    string[] cat = getCategoryParameters();
                    if (Object.Equals(cat, null))
                        return "";
                        
                    for (int i = 1; i <= cat.Length; i++)
                    {
                        s = extractParameter(cat[i - 1], os);
                        rs += cat[i - 1] + "=" + s;
                        if (i < cat.Length)
                            rs += ";";
                    }
                }
                catch
                {}

                return rs;
            }
            set 
            { 
                // The raw string is stored as given; trimming to the category's keys happens only
                // when the property is read.
                setVar("Parametri", value); 
            }
        }

        public csiTipo(csiComponent component)
            : base(component, 0)
        {
        }

        public csiTipo(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            // Copies the object that component.getObject returns for this type code, then
            // generates a name with prefix "T" only if that copy left Nome empty.
            copyFrom(component.getObject(csiType()));
            if (Nome.Equals(""))
                Nome = component.getNextName(csiType(), "T");
        }

        /// <summary>
        /// Maps each category name to its semicolon-separated list of parameter keys; initTypes
        /// fills it once, and init calls initTypes only while it is null.
        /// </summary>
        public static Dictionary<string, string> categorie;

        public static void initTypes()
        {
            categorie = new Dictionary<string, string>();
            categorie.Add("Terreni", "ps;Et;phi");
            categorie.Add("Zone.urbanistiche", "");
            categorie.Add("Zone.territorio", "");
            categorie.Add("Zone.aree_esterne", "");
            categorie.Add("Calcestruzzi", "Rck;fck;fctk;Ecm;ps;ec2;ecu;fbk;fctm;fcfm;sc_rara;sc_qp");
            categorie.Add("Acciai", "fyk;ta;Es;agt");
            categorie.Add("Acciai.ca", "fyk;ta;Es;agt");
            categorie.Add("Acciai.carpenteria", "fyk;ta;Es;agt");
            categorie.Add("Sezioni scavo", "Bo;beta;sp_usura;sp_binder;sp_base;sp_ricoprimento;sp_posa");
            categorie.Add("Riferimenti", "filter");
            categorie.Add("Legnami", "Fmk;Ft0k;Ft90k;Fc0k;Fc90k;Fvk;E0mean;E05;E90mean;Gmean;rok;rom");
            categorie.Add("Gas", "ro;Hs;Hi;nic");

        }
        public static string _defaultFilter = "";
        public static string[] _ListofCategorie = null;

        public override void init()
        {
            base.init();
            // Fills the category drop-down from the Descrizione field of objects with type code
            // 263, the same code returned by csiParent.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 263, "Descrizione", false);
            if (categorie == null)
                initTypes();
        }

        public override string ToString()
        {
            return Nome + ": " + Descrizione;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string objectName()
        {
            return "Tipo";
        }

        public override string objectListName()
        {
            return "Tipi";
        }

        public override int csiType()
        {
            return 262;
        }

        /// <summary>
        /// Together with csiParentRelation, this links Categoria on this object to Descrizione on
        /// the parent object of type 263.
        /// </summary>
        public override int csiParent()
        {
            return 263;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Categoria", "Descrizione" };
        }
        public override int getIcon(int mode)
        {
            return 159;
        }

        /// <summary>
        /// Chiave indentificativa dello stile (solo per getProp)
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }
        public override void copyFrom(csiObject csiObj)
        {
            csiTipo pt = (csiTipo)csiObj;
            Nome = pt.Nome;
            Categoria = pt.Categoria;
            Descrizione = pt.Descrizione;
        }
        public override string getName()
        {
            if (!Nome.Equals(""))
                return Nome;
            else 
            return ID.ToString();
        }

        public override csiCheck getCheck(checkMode mode)
		{
            // A duplicate name is rejected only in insert mode, while an empty name is rejected in
            // every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
			else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
			return csiCheck.getTrue();
		}

        public static csiTipo add(csiComponent component, string Name, string Descrizione, string Categoria, string Parametri)
        {
            csiTipo pt = new csiTipo(component);
            pt.createDataRow();
            pt.setDefault();
			// If the name is already taken, the object keeps the name given by setDefault, which
			// may be the generated "T" name.
			if (Object.Equals(component.getObject(pt.csiType(), "Nome", Name), null))
				pt.Nome = Name;
            pt.Descrizione = Descrizione;
            pt.Categoria = Categoria;
            // Parametri is set after Categoria, although the stored string is only filtered by
            // category when it is read.
            pt.Parametri = Parametri;
            component.addNewObject(pt);
            return pt;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Entries are keyed by title, so titles must be unique, because Dictionary.Add throws
            // on a duplicate key.
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 27;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Stampa";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 30;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Definisci parametri";
            cmd.icon = 1057;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.bCADView = true;
            cmds.Add(cmd.title, cmd);
            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string action_name = component.getCommandKey(this.getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

		public int getNumParameters()
		{
			string[] sparms;
			string stipo = Parametri;
            // Split on an empty string gives one empty entry, so the count is the number of
            // ';'-separated pieces, and empty Parametri yields 1.
            sparms = stipo.Split(new char[] { ';' });
            if (!Object.Equals(sparms, null))
            return sparms.Length;
          return 0;
            
		}

		public double getParameter(string key)
		{
			string[] sparms;
			string stipo = Parametri;
			// Reads the category-normalized string. An entry counts only when it splits into
			// exactly two pieces on '=', so a value that contains '=' is skipped.
			sparms = stipo.Split(new char[] {';'});
            for (int i = 1; i <= sparms.Length; i++)
            {
                string strs = sparms[i - 1];
                string[] strk = strs.Split(new char[] { '=' });
                if (strk.Length == 2)
                    if (key.Equals(strk[0]))
                    {
                        double d = 0;
                        // A parse failure leaves d at 0, because TryParse writes 0 on failure and
                        // uses the current thread culture.
                        if (!strk[1].Equals(""))
                            double.TryParse(strk[1], out d);
                        else
                        {
                            // An empty value falls back to the Default of the object of type code
                            // 225 whose Nome equals the key; if there is none, the result stays 0.
                            csiParametro por = (csiParametro)component.getObject(225, "Nome", strk[0]);
                            if (por != null) double.TryParse(por.Default, out d);
                        }
                        return d;
                    }
            }
			return 0;
		}

		public void setParameter(string key, double value)
		{
			string[] sparms;
			string stipo = Parametri;
			sparms = stipo.Split(new char[] {';'});
            for (int i = 1; i <= sparms.Length; i++)
            {
                string strs = sparms[i - 1];
                string[] strk = strs.Split(new char[] { '=' });
                if (strk.Length == 2)
					if (key.Equals(strk[0]))
					{
						string s1 = key + "=" + value.ToString();
                        // The new text replaces the matched "key=old" substring inside the whole
                        // string, and the result is written back through the setter. Keys that are
                        // not present are ignored and nothing is added.
                        string ss = stipo.Replace(strs, s1);
						Parametri = ss;
						return;
					}
			}
		}

        public void setParameter(string key, string value)
        {
            string[] sparms;
            string stipo = Parametri;
            sparms = stipo.Split(new char[] { ';' });
            for (int i = 1; i <= sparms.Length; i++)
            {
                string strs = sparms[i - 1];
                string[] strk = strs.Split(new char[] { '=' });
                if (strk.Length == 2)
                    if (key.Equals(strk[0]))
                    {
                        string s1 = key + "=" + value;
                        // Same as the numeric overload, but inserts the value text as given
                        // instead of calling double.ToString.
                        string ss = stipo.Replace(strs, s1);
                        Parametri = ss;
                        return;
                    }
            }
        }
        public int getParameterI(string key)
		{
			string[] sparms;
			string stipo = Parametri;
			sparms = stipo.Split(new char[] {';'});
            for (int i = 1; i <= sparms.Length; i++)
            {
                string strs = sparms[i - 1];
                string[] strk = strs.Split(new char[] { '=' });
                if (strk.Length == 2)
					if (key.Equals(strk[0]))
					{
						int k=0;
						// A missing key or a non-integer value gives 0.
						int.TryParse(strk[1], out k);
						return k;
					}
			}
			return 0;
		}
        /// <summary>
        /// Get the double parameter value of the item
        /// </summary>
        /// <param name="key">Parameter key</param>
        /// <param name="k">Value index>0</param>
        /// <returns>Value</returns>
        public double getParameterD(string key, int k)
        {
            // With k = 0, the whole value is parsed; with k > 0, the value is split on '#' and the
            // k-th piece (counted from 1) is parsed. Example: "L=1.5#2#3" with k = 2 gives 2, and
            // k = 4 gives 0.
            string[] sparms;
            string stipo = Parametri;
            sparms = stipo.Split(new char[] { ';' });
            for (int i = 1; i <= sparms.Length; i++)
            {
                string strs = sparms[i - 1];
                string[] strk = strs.Split(new char[] { '=' });
                if (strk.Length == 2)
                    if (key.Equals(strk[0]))
                    {
                        double d = 0;
                        if (k == 0)
                            double.TryParse(strk[1], out d);
                        else
                        {
                            string[] vals = strk[1].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                            if (vals != null) if (vals.Length >= k) double.TryParse(vals[k - 1], out d);
                        }
                        return d;
                    }
            }
            return 0;
        }
		/// <summary>
		/// Returns the raw value text, or an empty string when the key is missing or when the entry
		/// does not split into exactly two pieces on '='.
		/// </summary>
		public string getParameterS(string key)
		{
			string[] sparms;
			string stipo = Parametri;
			sparms = stipo.Split(new char[] {';'});
            for (int i = 1; i <= sparms.Length; i++)
            {
                string strs = sparms[i - 1];
                string[] strk = strs.Split(new char[] { '=' });
                if (strk.Length == 2)
					if (key.Equals(strk[0]))
						return strk[1];
			}
			return ""; //Parametro non trovato
		}

		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{return true;}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{return true;}
			public override StandardValuesCollection GetStandardValues(
				ITypeDescriptorContext context)
			{
				// Only Categoria gets a fixed list, taken from the static _ListofCategorie that
				// init fills.
				if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);
				return null;
			}
		}
        /// <summary>
        /// Extract a parameter from a simple _name=xx;_name2=yy
        /// </summary>
        public string extractParameter(string key, string s)
        {
            string[] sparms;
            // Splits on both ';' and ',', so "a=1,b=2" and "a=1;b=2" both work; the first matching
            // key wins.
            sparms = s.Split(new char[] { ';', ',' });
            for (int i = 1; i <= sparms.Length; i++)
            {
                string strs = sparms[i - 1];
                string[] strk = strs.Split(new char[] { '=' });
                if (strk.Length == 2)
                    if (key.Equals(strk[0]))
                    {
                        return strk[1];
                    }
            }
            return "";
        }

        public string[] getCategoryParameters()
        {
            // Returns null when categorie is not initialized or Categoria has no entry; callers
            // check for null.
            string[] sparams = null;
            string s = "";
            if (categorie!=null)
            if (categorie.TryGetValue(Categoria, out s))
            sparams = s.Split(new char[] { ';' });
            return sparams;
        }
        public string getCategory()
        {
            return Categoria;
        }

        public override csiParameter.ParametersList getParameters()
        {
            // Builds a list named after Nome from the normalized pairs, so only the category's
            // keys are included, in the table's order.
            csiParameter.ParametersList pl = new csiParameter.ParametersList(Nome);
            string stipo = Parametri;
            string[] sparms = stipo.Split(new char[] { ';' });
            for (int i = 1; i <= sparms.Length; i++)
            {
                string strs = sparms[i - 1];
                string[] strk = strs.Split(new char[] { '=' });
                if (strk.Length == 2)
                    pl.set(strk[0], strk[1]);

            }
            return pl;
        }
        public override string getFilterImportData(int mode)
        {
            return objectListName() + " File xml|*.xml";
        }

        public override string getFilterExportData(int mode)
        {
            return objectListName() + " File xml|*.xml";
        }
        public override bool loadExternalData(string filename)
        {
            // The check is case-sensitive, so a name ending in ".XML" is rejected with false.
            if (!filename.EndsWith(".xml"))
                return false;

            string scat = "";
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            // Switches the thread culture to the component's culture for the whole import and
            // restores the old one on the return paths shown.
            Thread.CurrentThread.CurrentCulture = component.csiCulture;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			try
			{
                doc.Load(filename);
            }
			catch (Exception e)
			{
                csiActionCommand.ShowMessage(component, this, "Errore di importazione: " + e.Message);
				doc = null;
				Thread.CurrentThread.CurrentCulture = oldCulture;
				return false;
			}
			XmlNodeList cns = doc.SelectNodes("ArchivioTipi"); //elementi radice
			// A file without an ArchivioTipi root counts as a successful import that adds nothing.
			if (cns.Count == 0) { Thread.CurrentThread.CurrentCulture = oldCulture; return true; }
			cns = doc.SelectNodes("ArchivioTipi/Set"); //variabili settate
			foreach (XmlNode cn in cns)
			{
				string var = "";
				string val = "";
				foreach (XmlAttribute am in cn.Attributes)
				{
					if (am.Name.Equals("Var")) 
                        var = am.Value;
                    else if (am.Name.Equals("Value")) 
                        val = am.Value;
                }
                // A Set element with Var="Categoria" supplies the default category for any Tipo
                // that does not have its own Categoria attribute; if there are several, the last
                // non-empty one wins.
                if (var.Equals("Categoria"))
                    if (!val.Equals(""))
                        scat = val;
            }
			cns = doc.SelectNodes("ArchivioTipi/Tipo");
			foreach (XmlNode cn in cns)
			{
				string name = "";
				string des = "";
                string cat = scat;
                string pars = "";
				foreach (XmlAttribute am in cn.Attributes)
				{
					// Both the English attribute names (written by saveExternalData) and the
					// Italian ones are accepted.
					if (am.Name.Equals("Name") || am.Name.Equals("Nome")) 
                        name = am.Value;
                    else if (am.Name.Equals("Description") || am.Name.Equals("Descrizione")) 
                        des = am.Value;
                    else if (am.Name.Equals("Categoria"))
                        cat = am.Value;
                }
                foreach (XmlNode cn1 in cn.ChildNodes)
                {
                    string pname = "";
                    string pval = "";
                    string pdef = "";
                    if (cn1.Name.Equals("Parametro"))
                    {
                        foreach (XmlAttribute am in cn1.Attributes)
                        {
                            if (am.Name.Equals("Nome"))
                                pname = am.Value;
                            else if (am.Name.Equals("Valore"))
                                pval = am.Value;
                        }
                    }
                    // Parameters with an empty name or value are dropped, so a value exported as
                    // empty does not come back on import.
                    if (!pname.Equals("") && !pval.Equals(""))
                    {
                        if (pars.Equals(""))
                            pars = pname + "=" + pval;
                        else
                            pars = pars + ";" + pname + "=" + pval;
                    }

                }
                // A Tipo that has no category, either its own or from a Set element, is skipped.
                if (!cat.Equals(""))
                {
                    // Creates the parent category first when no type-263 object has this
                    // Descrizione, so the new type's Categoria always has a matching parent.
                    if (component.getObject(263, "Descrizione", cat) == null) csiCategoriaTipo.add(component, cat);
                    add(component, name, des, cat, pars);
                }
            }
			Thread.CurrentThread.CurrentCulture = oldCulture;
			return true;
		}
        public override bool saveExternalData(string filename, string filter)
        {
            // The format is chosen by whether the file name contains ".csv" or ".xml"; any other
            // name writes nothing but still returns true.
            if (filename.Contains(".csv"))
            {
                csiObject[] objs = component.getObjects(262, filter);
                if (Object.Equals(objs, null))
                    return false;
                StreamWriter writer = new StreamWriter(filename);
                try
                {
                // The CSV output keeps only Nome and Categoria, one line per type after the
                // header.
                writer.WriteLine("EDS-Tipi: Nome;Categoria");
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiTipo o = (csiTipo)objs[i - 1];
                    writer.WriteLine(o.Nome + ";" + o.Categoria);
                }
                }
                finally
                {
                writer.Close();
                }
            }
            else if (filename.Contains(".xml"))
            {
                csiObject[] objs = component.getObjects(262, filter);
                // Unlike the CSV branch, an empty selection returns false without creating a file.
                if (Object.Equals(objs, null) || objs.Length==0)
                    return false;
                bool bcat = filter.Contains("Categoria");
                StreamWriter writer = new StreamWriter(filename);
                writer.WriteLine("<?xml version=\"1.0\" standalone=\"yes\"?>");
                writer.WriteLine("<ArchivioTipi>");
                writer.WriteLine("");
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiTipo o = (csiTipo)objs[i - 1];
                    // Attribute values are escaped with SecurityElement.Escape so that quotes,
                    // ampersands and angle brackets stay valid XML.
                    writer.WriteLine("<Tipo Name=\"" + SecurityElement.Escape(o.Nome) + "\" Description=\"" + SecurityElement.Escape(o.Descrizione) + "\" Categoria=\"" + SecurityElement.Escape(o.Categoria) + "\">");
                    // Writes one Parametro per key in the category's list, taking each value from
                    // getParameterS; keys that are missing are written with an empty Valore.
                    string[] cpars = o.getCategoryParameters();
                    if (!Object.Equals(cpars, null))
                    {
                        for (int j = 1; j <= cpars.Length; j++)
                            writer.WriteLine(" <Parametro Nome=\"" + SecurityElement.Escape(cpars[j - 1]) + "\" Valore=\"" + SecurityElement.Escape(o.getParameterS(cpars[j - 1])) + "\" />");
                    }
                    writer.WriteLine("</Tipo>");
                    writer.WriteLine("");
                }
                writer.WriteLine("</ArchivioTipi>");
                writer.Close();
            }
            return true;
        }
    }
}
