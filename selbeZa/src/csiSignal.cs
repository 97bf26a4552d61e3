/*
 * Builds signal records from a name, a type, a description, an origin, a model, and a current and
 * a previous value, all kept through the base getVar/setVar store. It also imports them from
 * comma- or semicolon-separated text files, one signal per data line. In a property grid, the
 * nested converter limits the type to the two entries of _ListofTipo. loadExternalData asks the
 * component for a fresh signal for each line, fills it and adds it, updating the component's
 * progress fields as it reads.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class csiSignal : csiObject
    {
        /// <summary>
        /// Shared by the Tipo getter, where index 0 is the default passed to getCheckString, and by
        /// the converter's dropdown list.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "analogico", "digitale" };

        #region Proprietà dell'oggetto
        [Description("Nome del segnale Es: T1,P1,T4")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Tipo di segnale")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [Description("Indica il significato della grandezza misurata")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Origine")]
        [Category("A) Generale")]
        public string Origine
        {
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }

        [Description("Riferimento al modello")]
        [Category("A) Generale")]
        public string Modello
        {
            get { return getVarS("Modello"); }
            set { setVar("Modello", value); }
        }

        [Description("Valore corrente del segnale: dipende dal tipo e dalla udm")]
        [Category("A) Generale")]
        public string Valore
        {
            get { return getVarS("Valore"); }
            set {
                // Order matters here: the current value is copied to ValorePrec before it is
                // overwritten, so each assignment shifts the history one step, and assigning the
                // same text twice makes both values equal.
                setVar("ValorePrec", Valore);
                setVar("Valore", value); }
        }

        [Description("Valore precedente del segnale")]
        [Category("A) Generale")]
        [Browsable(false)]
        public string ValorePrec
        {
            get { return getVarS("ValorePrec"); }
            set { setVar("ValorePrec", value); }
        }
        #endregion

        /// <summary>
        /// Gives the _ListofTipo entries only for a property named Tipo and null for any other
        /// property; because the values are marked exclusive, the grid offers a fixed list instead
        /// of free text.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }

        /// <summary>
        /// Builds the object without calling init, unlike the indexed constructor below.
        /// </summary>
        public csiSignal(csiComponent component)
            : base(component, 0)
        {
        }
        public csiSignal(csiComponent component, int index)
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

        public override string objectName() { return "Signal"; }
        public override string objectListName() { return "Signals"; }
        public override int csiType() { return 375; }
        public override int getIcon(int mode) { return 463; }
        public override csiCheck getCheck(checkMode mode)
        {
            // Only insertion is checked: there an empty name blocks the object with the message,
            // while other modes, or a filled name, always pass.
            if ((mode == checkMode.insert) && (Nome.Equals("")))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        public override Boolean canLoadExternalData(int mode) { return true; }
        public override string getFilterImportData(int mode)
        { return "Segnali (Nome,Tipo,[Descrizione],[Valore])|*.csv;*.dat;*.txt"; }
        public override Boolean loadExternalData(string filename)
        {
            // A missing file returns false before anything is opened; otherwise the result is true
            // even when no line yields a signal.
            if(!File.Exists(filename)) return false;

            FileInfo finfo = new FileInfo(filename);
            long filelen = finfo.Length;
            long rdlen = 0;
            StreamReader ifs = new StreamReader(filename);
            try
            {
            string line = ifs.ReadLine();//intestazione
            // Each line adds its length plus 2 for the line terminator, so rdlen follows the read
            // position for the progress percentage below.
            if (!object.Equals(line, null)) rdlen += line.Length + 2;
            line = ifs.ReadLine();
            int n=0;
            while (!object.Equals(line, null))
            {
                rdlen += line.Length + 2;
                // Comma and semicolon both separate fields: "T1;A;Temperatura;21.5" gives name T1,
                // type analogico, a description and a value, while a line with only one field is
                // skipped.
                string[] par = line.Split(new char[] { ',', ';' });
                if (par.Length >= 2)
                {
                    // 375 is this class's own csiType, so the returned object can be cast to
                    // csiSignal; it gets a data row and its defaults before any field is set.
                    csiSignal sig = (csiSignal)component.getObject(375, 0);
                    sig.createDataRow();
                    sig.setDefault();
                    sig.Nome = par[0].Trim();
                    if (par[1].Trim().Equals("A")) sig.Tipo = "analogico";
                    else if (par[1].Trim().Equals("D")) sig.Tipo = "digitale";
                    else sig.Tipo = par[1].Trim();
                    if (par.Length > 2) sig.Descrizione = par[2].Trim();
                    if (par.Length > 3) sig.Valore = par[3].Trim();
                    component.addNewObject(sig);
                    // Progress is the characters read as a share of the file length; for example,
                    // 250 of 1000 gives 25. The label shows the 1-based count of signals added so
                    // far.
                    component.executeProcess = (int)(rdlen / (double)filelen * 100.0);
                    component.executeProcessLabel = (n + 1).ToString();
                    n++;
                }
                line = ifs.ReadLine();
            }
            }
            finally
            {
                // Closes the reader even when a line throws during the import.
                ifs.Close();
            }
            return true;
        }
    }
}
