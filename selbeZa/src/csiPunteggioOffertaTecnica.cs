/*
 * Holds a commissioner's score for one bidder on one technical element, both as the sum of
 * pairwise points and as a 0–1 score. It also moves these rows to and from semicolon-separated
 * text files. Import replaces every object of type 335 with the rows read, while export writes
 * each one with the same header and number culture, so its four fields read back. The "Crea
 * punteggi" command is handled as action 1 and asks the tender to build the score matrix when its
 * criterion contains "Offerta".
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ComponentModel;
using System.ComponentModel.Design;

using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Threading;

namespace selbeZa
{
    public class csiPunteggioOffertaTecnica : csiObject
    {
        public csiPunteggioOffertaTecnica(csiComponent component) : base(component, 0)
        {
        }

        public csiPunteggioOffertaTecnica(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
       }

        public override string objectName()
        {
            return "PunteggioOffertaTecnica";
        }

        public override int csiType()
        {
            return 335;
        }

        public override int getIcon(int mode)
        {
            return 1117;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiPunteggioOffertaTecnica csiObjPunteggioOffertaTecnica = (csiPunteggioOffertaTecnica)csiObj;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();
            csiActionCommand Action = null;

            Action = new csiActionCommand(component, this);
            Action.bSend2obj = true;
            Action.cmd = 1;
            // Ties the command to this object type in addition to command number 1, which
            // ExecuteAction handles.
            Action.ot_type = csiType();
            Action.title = "Crea punteggi";
            Action.bDataEditView = true;
            Action.bDataListView = true;
            Action.icon = 1056;
            dic.Add(Action.title, Action);

            return dic;
        }

        private csiGara getGara()
        {
            return (csiGara)(component.getObject(331, 1));
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            // Standard file-dialog filter: the text before the bar is shown, and the patterns
            // after it select the files.
            return "Punteggi (Commissario;ElementoTecnico;Partecipante;Punteggio)|*.csv;*.dat;*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            // A missing file returns false before any existing data is cleared.
            if (!File.Exists(filename)) return false;
            StreamReader stream = new StreamReader(filename);
            // The first line is the header and is discarded; the loop starts from the second line.
            string line = stream.ReadLine();
            //Leggo l'intestazione
            line = stream.ReadLine();

            int i = 1;
            // All existing rows of this type are removed before reading, so the import replaces
            // rather than merges, and a header-only file leaves none. If a score fails to parse,
            // the rows cleared or added so far stay as they are.
            component.clearData(335);
            while (!Object.Equals(line, null))
            {
                string[] words = line.Split(';');
                // Lines without exactly four fields, blank ones included, are skipped without
                // notice.
                if (!Object.Equals(words, null) && words.Length == 4)
                {
                    csiPunteggioOffertaTecnica obj = new csiPunteggioOffertaTecnica(component, 0);
                    // Defaults are applied first, so the imported fields override them.
                    obj.createDataRow();
                    obj.setDefault();
                    obj.Commissario = words[0];
                    obj.ElementoTecnico = words[1];
                    obj.Partecipante = words[2];
                    //Dobbiamo forzare la cultura in uso
                    CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = component.csiCulture;
                    try
                    {
                        obj.Punteggio = Convert.ToDouble(words[3]);
                    }
                    catch
                    {
                        // On a parse error the file is closed and the exception passed on, while
                        // finally still restores the culture.
                        stream.Close();
                        throw;
                    }
                    finally
                    {
                        Thread.CurrentThread.CurrentCulture = oldCulture;
                    }

                    //vengono inserite le nuovi righe
                    component.addNewObject(obj);
                }
                line = stream.ReadLine();
                i++;
            }
            stream.Close();
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Punteggi (Commissario;ElementoTecnico;Partecipante;Punteggio)|*.csv;*.dat;*.txt";
        }
        public override bool saveExternalData(string filename, string filter)
        {
            // Creates or overwrites the file; this header line is the one loadExternalData skips.
            StreamWriter stream = new StreamWriter(filename);
            stream.WriteLine("File Punteggi formato: Commissario;ElementoTecnico;Partecipante;Punteggio");
            csiObject[] objs = component.getObjects(csiType());
            if(!Object.Equals(objs,null))
            {
                // Rows are written in the order getObjects returns them; Nota and Punteggi are not
                // written.
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPunteggioOffertaTecnica obj = (csiPunteggioOffertaTecnica)objs[i - 1];
                    // The score is formatted with the component's culture so the import can parse
                    // it back.
                    stream.WriteLine(obj.Commissario + ";" + obj.ElementoTecnico + ";" + obj.Partecipante + ";" + obj.Punteggio.ToString(component.csiCulture));
                }
            }
            stream.Close();
            return true;
        }

        [Description("Commissario")]
        [Category("A) Generale")]
        public string Commissario
        {
            get { return getVarS("Commissario"); }
            set { setVar("Commissario", value); }
        }
        [Description("Elemento tecnico dell'offerta")]
        [Category("A) Generale")]
        public string ElementoTecnico
        {
            get { return getVarS("ElementoTecnico"); }
            set { setVar("ElementoTecnico", value); }
        }
        [Description("Partecipante")]
        [Category("A) Generale")]
        public string Partecipante
        {
            get { return getVarS("Partecipante"); }
            set { setVar("Partecipante", value); }
        }
        [Decimal(3)]
        [Description("Somma dei punteggi ottenuti con il metodo del confronto a coppie")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Punteggi
        {
            get { return getVarD("Punteggi"); }
            set { setVar("Punteggi", value); }
        }
        [Range("[0;1]")]
        [Decimal(3)]
        [Description("Punteggio compreso fra 0 e 1; inserito manualmente o interpolato")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Punteggio
        {
            get { return getVarD("Punteggio"); }
            set { setVarRange("Punteggio", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Nota")]
        [Category("A) Generale")]
        public string Nota
        {
            get { return getVarS("Nota"); }
            set { setVar("Nota", value); }
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case 1:
                    {
                        csiGara csiObjGara = getGara();
                        if (!Object.Equals(csiObjGara, null))
                        {
                            // The test is case-sensitive. With no tender, or another criterion,
                            // nothing is built, but true is still returned.
                            if (csiObjGara.Criterio.Contains("Offerta")) csiObjGara.creaMatricePunteggi();
                        }
                        return true;
                    }
            }
            // Any other action number is reported as unhandled.
            return false;
        }
    }
}
