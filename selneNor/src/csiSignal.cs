/*
 * Defines the signal object, whose Nome, Tipo, Descrizione, Origine, Modello, Valore and
 * ValorePrec properties are stored through the base class's setVar/getVarS and shown in a
 * categorised property grid. Signals can be bulk-imported from a comma- or semicolon-separated
 * text file, with one signal created and added to the owning component per valid line. Tipo is
 * edited through a dropdown restricted to the two entries of _ListofTipo. Assigning Valore first
 * copies the old value into ValorePrec.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using selneNor.core;
using System.IO;
using selneNor.Geometry;

namespace selneNor
{
    public class csiSignal : csiObject
    {
        /// <summary>
        /// Allowed values for Tipo; entry 0 is the getter's fallback and both fill the
        /// property-grid dropdown.
        /// </summary>
        public static string[] _ListofTipo = { "analogico", "digitale" };

        /// <summary>
        /// This constructor passes index 0 and, unlike the indexed one, does not call init.
        /// </summary>
        public csiSignal(csiComponent component) : base(component, 0)
        {
        }

        public csiSignal(csiComponent component, int index) : base(component, index)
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
            return "Signal";
        }
        public override string objectListName()
        {
            return "Signals";
        }

        public override int csiType()
        {
            return (int)selneNor.core.csiType.Signal;
        }

        public override int getIcon(int mode)
        {
            return (int)edsFormResources.IconType.I231;
        }

        /// <summary>
        /// On insert a name is required; other modes always pass.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            // File-dialog filter string: the text before '|' is the label, listing columns with
            // optional ones in brackets, and after it come the accepted extensions.
            return "Segnali (Nome,Tipo,[Descrizione],[Valore])|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// Returns false only when the file is missing; otherwise it imports what it can and
        /// returns true, even if no line was valid.
        /// </summary>
        public override bool loadExternalData(string filename)

        {
            if (!File.Exists(filename))
                return false;

            FileInfo fi = new FileInfo(filename);
            long fileSize = fi.Length;
            long readSize = 0;

            StreamReader sr = new StreamReader(filename);
            try
            {
            // The first line is discarded as a header.
            string line = sr.ReadLine();
            line = sr.ReadLine(); //Intercetta
            if (!object.Equals(line, null))
                readSize += line.Length + 2;
            int index = 0;
            while (!object.Equals(line, null))
            {
                readSize += line.Length + 2;

               
                // Fields may be separated by commas or semicolons; lines with fewer than two
                // fields are skipped silently.
                string[] sp = line.Split(',',';');
                if (sp.Length >= 2)
                {
                    csiSignal sig = (csiSignal)component.getObject((int)selneNor.core.csiType.Signal, 0);
                    sig.createDataRow();
                    sig.setDefault();

                    sig.Nome = sp[0].Trim();
                    // The short codes "A" and "D" map to the two list values; any other text is
                    // stored as given. For example, "P1;D;pressure;1" gives Tipo "digitale" and
                    // Valore "1".
                    if(sp[1].Trim().Equals("A")) 
                        sig.Tipo = "analogico";
                    else if (sp[1].Trim().Equals("D"))
                            sig.Tipo = "digitale";
                    else 
                        sig.Tipo = sp[1].Trim();
                    if (sp.Length > 2)
                        sig.Descrizione = sp[2].Trim();
                    if (sp.Length > 3)
                        sig.Valore = sp[3].Trim();
                    component.addNewObject(sig);

                    // Progress is the percentage of the file size reached by the counted
                    // characters, adding 2 per line for the line ending. For example, 500 of 2000
                    // gives 25.
                    component.executeProcess = (int)((double)readSize / (double)fileSize * 100);
                    component.executeProcessLabel = (index + 1).ToString();
                    index++;
                }

                line = sr.ReadLine();
            }
            }
            finally
            {
                sr.Close();
            }
            return true;
        }

        /// <summary>
        /// Makes the property grid show Tipo as a fixed dropdown that rejects free text.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }


            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }


            /// <summary>
            /// Only the property named Tipo gets values; any other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiSignal._ListofTipo);
                return null;
            }
        }

        [Description("Nome del segnale Es: T1,P1,T4"), Category("A) Generale")]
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

        [Description("Tipo di segnale"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                // Passes the first list entry, "analogico", as the fallback to getCheckString.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        [Description("Indica il significato della grandezza misurata"), Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [Description("Origine"), Category("A) Generale")]
        public string Origine
        {
            get
            {
                return getVarS("Origine");
            }
            set
            {
                setVar("Origine", value);
            }
        }

        [Description("Riferimento al modello"), Category("A) Generale")]
        public string Modello
        {
            get
            {
                return getVarS("Modello");
            }
            set
            {
                setVar("Modello", value);
            }
        }

        [Description("Valore corrente del segnale: dipende dal tipo e dalla udm"), Category("A) Generale")]
        public string Valore
        {
            get
            {
                return getVarS("Valore");
            }
            set
            {
                // The old value is saved before the new one is written, so ValorePrec always holds
                // the value just replaced.
                setVar("ValorePrec", Valore);
                setVar("Valore", value);
            }
        }

        [Description("Valore precedente del segnale"), Category("A) Generale")]
        [Browsable(false)]
        public string ValorePrec
        {
            get
            {
                return getVarS("ValorePrec");
            }
            set
            {
                setVar("ValorePrec", value);
            }
        }
    }
}
