/*
 * Represents a named rule with a condition, an action and an integer priority, each kept as a
 * named value through getVar/setVar. Its check always passes, and it can import external data from
 * .rules files. loadExternalData reads a semicolon-separated text file line by line, skips the
 * header and comment lines, and parses the first four fields of each record.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selneNor
{
    public class csiSimulRule : csiObject
    {
        /// <summary>
        /// The index-less constructor skips init, unlike the indexed one below.
        /// </summary>
        public csiSimulRule(csiComponent component)
            : base(component, 0)
        {
        }

        public csiSimulRule(csiComponent component, int index)
            : base(component, index)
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
            return (int)selneNor.csiTYPE.csiSimulRule;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Returns the passing result for every checkMode.
            csiCheck e = csiCheck.getTrue();
            return e;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            // The filter follows the Windows Forms dialog format of a description, then "|", then
            // a pattern.
            return "File regole|*.rules";
        }

        public override bool loadExternalData(string filename)
        {
            string sz_nome = "";
            string sz_condizione = "";
            string sz_azione = "";
            string sz_priority = "";

            // The first line is read and thrown away as a header label. The loop then runs until
            // ReadLine returns null at the end of the file.
            StreamReader stream = new StreamReader(filename);
            string record = stream.ReadLine();     // label
            record = stream.ReadLine();
            while (!object.Equals(record, null))
            {
                record = record.Trim();
                // Lines are trimmed first, so comments with leading spaces are also skipped. The
                // next line must be read before continue, or the loop would test the same line
                // again forever.
                if (record.StartsWith("#") || record.StartsWith("//"))
                {
                    record = stream.ReadLine();
                    continue;
                }
                string[] line = record.Split(';');
                // Records with fewer than four fields are ignored. An empty field keeps the value
                // from an earlier record: "R1;a>b;x;1" followed by ";c;;" leaves nome R1,
                // condizione c, azione x and priority "1".
                if (line.Length >= 4)
                {
                    if (!line[0].Equals("")) sz_nome = line[0];
                    if (!line[1].Equals("")) sz_condizione = line[1];
                    if (!line[2].Equals("")) sz_azione = line[2];
                    if (!line[3].Equals("")) sz_priority = line[3];
                }
                record = stream.ReadLine();
            }
            stream.Close();
            return true;
        }

        [DisplayName("Nome")]
        [Description("Nome della regola")]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }

        [DisplayName("Condizione")]
        [Description("Condizione logica della regola")]
        public string Condizione
        {
            get
            {
                return getVarS("Condizione");
            }
            set
            {
                setVar("Condizione", value);
            }
        }

        [DisplayName("Azione")]
        [Description("Azione da eseguire se la condizione è vera (possono essere inserite azioni complesse usando il separatore ';'")]
        public string Azione
        {
            get
            {
                return getVarS("Azione");
            }
            set
            {
                setVar("Azione", value);
            }
        }

        [DisplayName("Priorità")]
        [Description("Priorità della regola")]
        public int priority
        {
            get
            {
                // Priority is read as an integer through getVarI.
                return getVarI("priority");
            }
            set
            {
                setVar("priority", value);
            }
        }


    }
}
