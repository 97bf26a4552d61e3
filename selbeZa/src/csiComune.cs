/*
 * Defines the municipality record, with text fields for name, province, region, postal code,
 * dialling prefix and several codes, plus an altitude number. Records can be imported from a
 * semicolon-delimited text file, one row per municipality, while the component's progress values
 * are updated as the file is read. They can also be exported as an eight-column semicolon file
 * with a header line. A single 'Esporta dati' command hands a fixed XML path to the component's
 * saveComuni, and the static getRegione maps a one-letter region code to a region name.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Un comune/città
    /// </summary>
    public class csiComune:csiObject
    {
        public csiComune(csiComponent component) : base (component,0)
        {
        }

        public csiComune(csiComponent component, int index): base(component, index)
        {
        }


        public override string objectName()
        {
            return "Comune";
        }
        public override string objectListName()
        {
            return "Comuni";
        }
        public override int csiType()
        {
            return 108;
        }

        public override int getIcon(int mode)
        {
            return 1189;
        }

        //// ACTIONS.....
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "File comuni|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Returns false only when the file does not exist; otherwise it reads line by line and
        /// returns true however many rows it imported.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
                return false;

            FileInfo fi = new FileInfo(filename);
            long lenght = fi.Length;
            long total = 0;

            StreamReader sr = new StreamReader(filename);
            string line = sr.ReadLine();
            int i = 0;
            while (!object.Equals(line, null))
            {
                // Adds the raw line length plus two, counting a two-character line ending, to
                // estimate how far through the file the reader is.
                total += line.Length + 2;
                line = line.Trim();
                // Blank lines and lines that are exactly # or // after trimming are skipped. A
                // longer comment line such as #Nome;Prov is not skipped here, but it is dropped
                // below unless it has 18 fields.
                if (line.Equals("") || line.Equals("#") || line.Equals("//"))
                {
                    line = sr.ReadLine();
                    continue;
                }

                string[] row1 = line.Split(new char[] { ';' });
                // Only rows with exactly 18 semicolon-separated fields create a municipality; the
                // counter i counts just these rows, and other rows are dropped without notice.
                if (row1.Length == 18)
                {
                    // Each accepted row gets a fresh data row with defaults. Only the fifteenth
                    // field (index 14) becomes Nome, and the other seventeen fields are not
                    // stored.
                    csiComune cmn = (csiComune)component.getObject(108, 0);
                    cmn.createDataRow();
                    cmn.setDefault();
                    cmn.Nome = row1[14];
                    component.addNewObject(cmn);

                    // Progress is the estimated share of characters read, as a percentage: for
                    // example, 250 of 1000 gives 25. The label shows how many rows have been
                    // imported so far.
                    component.executeProcess = (int)(total / (double)lenght * 100);
                    component.executeProcessLabel = (i + 1).ToString();
                    i += 1;
                }
                line = sr.ReadLine();
            }
            sr.Close();

            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "File comuni|*.dat";
        }

        /// <summary>
        /// Writes the header, then one line per municipality in the order getObjects returns them,
        /// with fields joined by semicolons and no quoting.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            StreamWriter writer = new StreamWriter(filename); 

            writer.WriteLine("#Nome;Prov;Reg;CAP;Prefisso;CodCat;CodNaz;Ute");
            
            csiObject[] elements = component.getObjects(108);
            if (!object.Equals(elements, null))
            {
                // The loop runs from 1 to Length and indexes i - 1, so it visits every element
                // once. A null result from getObjects leaves only the header in the file.
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiComune cmn = (csiComune)elements[i - 1];
                    writer.WriteLine(cmn.Nome + ";" + cmn.Provincia + ";" + cmn.Regione + ";" + cmn.CAP + ";" + cmn.Prefisso + ";" + cmn.CodCat + ";" + cmn.CodNaz + ";" + cmn.Ute);
                }
            }

            writer.Close();
            
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand a = new csiActionCommand(component, this);
            // The dictionary is still empty here, so cmd becomes 1. The title is also the
            // dictionary key that ExecuteAction compares against.
            a.cmd = cmds.Count + 1;
            a.bSend2obj = true;
            a.ot_type = csiType();
            a.objID = ID;
            
            a.title = "Esporta dati";
            a.bDataListView = true;
            cmds.Add(a.title, a);

            return cmds;
        }

        /// <summary>
        /// Compares the exact, case-sensitive code with each letter in turn and returns the
        /// matching region name. Lower-case letters, longer strings, null and any letter not listed
        /// return an empty string.
        /// </summary>
        public static string getRegione(string code)
        {
            if (code == "A") return "Piemonte";
            else if (code == "B") return "Valle d'Aosta";
            else if (code == "C") return "Lombardia";
            else if (code == "D") return "Veneto";
            else if (code == "E") return "Trentino alto Adige";
            else if (code == "F") return "Friuli Venezia Giulia";
            else if (code == "G") return "Liguria";
            else if (code == "H") return "Emilia Romagna";
            else if (code == "K") return "Marche";
            else if (code == "I") return "Toscana";
            else if (code == "L") return "Umbria";
            else if (code == "M") return "Lazio";
            else if (code == "N") return "Abruzzo";
            else if (code == "P") return "Molise";
            else if (code == "Q") return "Campania";
            else if (code == "S") return "Basilicata";
            else if (code == "T") return "Calabria";
            else if (code == "R") return "Puglia";
            else if (code == "V") return "Sardegna";
            else if (code == "U") return "Sicilia";
            else return "";
        }

        [System.ComponentModel.Description("Nome")]
        public string Nome
        {
            set
            {
                setVar("Nome", value);
            }
            get
            {
                return getVarS("Nome");
            }
        }

        [System.ComponentModel.Description("Provincia")]
        public string Provincia
        {
            set
            {
                setVar("Provincia", value);
            }
            get
            {
                return getVarS("Provincia");
            }
        }

        [System.ComponentModel.Description("Regione")]
        public string Regione
        {
            set
            {
                setVar("Regione", value);
            }
            get
            {
                return getVarS("Regione");
            }
        }

         [System.ComponentModel.Description("CAP")]
        public string CAP
        {
            set
            {
                setVar("CAP", value);
            }
            get
            {
                return getVarS("CAP");
            }
        }

         [System.ComponentModel.Description("Prefisso")]
        public string Prefisso
        {
            set
            {
                setVar("Prefisso", value);
            }
            get
            {
                return getVarS("Prefisso");
            }
        }

        [System.ComponentModel.Description("CodCat")]
        public string CodCat
        {
            set
            {
                setVar("CodCat", value);
            }
            get
            {
                return getVarS("CodCat");
            }
        }

        [System.ComponentModel.Description("CodNaz")]
        public string CodNaz
        {
            set
            {
                setVar("CodNaz", value);
            }
            get
            {
                return getVarS("CodNaz");
            }
        }

        [System.ComponentModel.Description("Ute")]
        public string Ute
        {
            set
            {
                setVar("Ute", value);
            }
            get
            {
                return getVarS("Ute");
            }
        }


        [System.ComponentModel.Description("Altitudine media s.l.m")]
        public double Altitudine
        {
            set
            {
                setVar("Altitudine", value);
            }
            get
            {
                return getVarD("Altitudine");
            }
        }

        /// <summary>
        /// Resolves the numeric action to a command title through getCommands, so the check depends
        /// on the title set there. Only 'Esporta dati' is handled; any other action returns false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdText = component.getCommandKey(getCommands(), action);
            if (cmdText.Equals("Esporta dati"))
            {
                // The export goes to comuni_saved.xml in the etc folder under edsPath, with no
                // file prompt, unlike saveExternalData.
                component.saveComuni(component.edsPath + "\\etc\\comuni_saved.xml");
                return true;
            }
            return false;
        }
    }
}
