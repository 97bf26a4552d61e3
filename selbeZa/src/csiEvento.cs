/*
 * Defines a dated event linked to another record through objLink, with a category picked from a
 * shared list, and bulk-creates events from semicolon-separated text. init fills the static
 * _ListofTipoEvent from the category table, and both the Tipo dropdown and the Tipo getter read
 * that array, so every instance sees the list from the latest init. loadExternalData matches each
 * row's code to a contact, validates the date and adds one event per good row, logging warnings
 * through the component for rejected rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;

namespace selbeZa
{
    public class csiEvento : csiObject
    {
        /// <summary>
        /// Shared by all instances, starts null and is replaced each time init runs.
        /// </summary>
        public static string[] _ListofTipoEvent;
        /// <summary>
        /// Makes the property grid offer the category descriptions as a closed dropdown for Tipo;
        /// any other property gets no list.
        /// </summary>
        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(csiEvento._ListofTipoEvent);
                return null;
            }
        }
        public csiEvento(csiComponent component)
            : base(component, 0)
        {
        }

        public csiEvento(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiEvento(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies objLink, Data and Descrizione from the object the component returns for this
            // type, after the base defaults; Tipo is not part of copyFrom, so it is not taken
            // over.
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
            DataTable dtTipoEvento = component.getDataTable(308);
            _ListofTipoEvent = new string[dtTipoEvento.Rows.Count];
            if (!object.Equals(dtTipoEvento, null))
            {
                // j runs from 1 to the row count and writes slot j-1, so the array keeps the
                // table's row order: three category rows fill slots 0, 1 and 2.
                for (int j = 1; j <= dtTipoEvento.Rows.Count; j++) _ListofTipoEvent[j - 1] = (string)dtTipoEvento.Rows[j - 1]["Descrizione"];
            }
        }

        public override void copyFrom(csiObject csiObj)
        {
            csiEvento t = (csiEvento)csiObj;
            objLink = t.objLink;
            Data = t.Data;
            Descrizione = t.Descrizione;
        }

        public override string objectName()
        {
            return "Evento";
        }

        public override string objectListName()
        {
            return "Eventi";
        }

        public override int csiType()
        {
            return 126;
        }

        public override int getIcon(int mode)
        {
            return 85;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public virtual string getCategoryFilter()
        {
            return "";
        }

        public override bool loadExternalData(string filename)
        {
            // Only names ending in .csv, compared case-sensitively, are read; any other file
            // returns false with nothing loaded.
            if (!filename.EndsWith(".csv")) return false;
            int iRow = 0;
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            using (StreamReader sr = new StreamReader(filename))
            {
            string sLine;
            while ((sLine = sr.ReadLine()) != null)
            {
                iRow++;
                component.executeProcessLabel = "Caricamento dati " + iRow.ToString();
                // Blank lines and lines starting with # are skipped but still counted, so row
                // numbers in warnings match the file's line numbers.
                if (sLine.Equals("") || sLine.StartsWith("#")) continue;
                // Expected layout is code;date;type;description, at least four fields; shorter
                // rows get the "Numero di dati non valido" warning.
                string[] sSplit = sLine.Split(';');

                // carico dati
                if (sSplit.Length >= 4)
                {
                    // get codice
                    string sCodice = sSplit[0];
                    // Looks up the contact whose Codice equals the first field; a row whose code
                    // matches nothing adds no event.
                    csiDataRow drow = component.getCsiDataRow((int)csiTypes.CSI_ANAGRAFICA, "Anagrafica", "Codice", sCodice);
                    if (!object.Equals(drow, null))
                    {
                        // get sData
                        string sData = sSplit[1];
                        // The date is year, month, day in that order, split on slash or dash, e.g.
                        // 2021-03-05 or 2021/3/5; a non-numeric part is logged as an invalid date.
                        string[] sSplitDate = sSplit[1].Split(new char[] { '/', '-' });
                        if (sSplitDate.Length == 3)
                        {
                            Int16 iYear, iMonth, iDay;
                            if (!Int16.TryParse(sSplitDate[0], out iYear) || !Int16.TryParse(sSplitDate[1], out iMonth) || !Int16.TryParse(sSplitDate[2], out iDay))
                            {
                                component.addWarning("(" + iRow.ToString() + ") Data non valida: " + sLine);
                                continue;
                            }
                            // Years outside 1900 to 3000, months outside 1 to 12 and days not in
                            // that month are logged and the loop moves to the next line.
                            if (iYear < 1900 || iYear > 3000 || iMonth < 1 || iMonth > 12 || iDay < 1 || iDay > DateTime.DaysInMonth(iYear, iMonth))
                            {
                                component.addWarning("(" + iRow.ToString() + ") Data non valida: " + sLine);
                                continue;
                            }

                            // get tipo contatto
                            string sTipo = sSplit[2];
                            component.checkCategoriaEvento(sTipo);

                            // get sDescrizione
                            string sDescrizione = "";
                            // Joins every field from the fourth on with no separator, so
                            // semicolons inside the description are lost: fields "prima" and
                            // "parte" give "primaparte".
                            for (int iSplit = 4; iSplit <= sSplit.Length; iSplit++) sDescrizione += sSplit[iSplit - 1];

                            // add
                            csiEvento newObj = new csiEvento(component);
                            newObj.createDataRow();
                            // Runs after createDataRow and before the assignments below, so the
                            // imported values replace whatever the defaults copied in.
                            newObj.setDefault();
                            // Stores the link as 100, a semicolon and the contact's ID; ID 42
                            // gives "100;42".
                            newObj.objLink = 100.ToString() + ";" + drow.getI("ID").ToString();
                            newObj.Tipo = sTipo;
                            newObj.Data = new DateTime(iYear, iMonth, iDay);
                            newObj.Descrizione = sDescrizione;
                            component.addNewObject(newObj);
                        }
                        else component.addWarning("(" + iRow.ToString() + ") Data non valida: " + sLine);
                    }
                    else component.addWarning("(" + iRow.ToString() + ") Contatto sconosciuto: " + sLine);
                }
                else component.addWarning("(" + iRow.ToString() + ") Numero di dati non valido: " + sLine);
            }
            sr.Close();
            }
            return true;
        }

        [DescriptionAttribute("Oggetto proprietario del riferimento")]
        [Browsable(false)]
        [Position(0, 0, 0)]
        public string objLink
        {
            get { return getVarS("objLink"); }
            set { setVar("objLink", value); }
        }

        [CategoryAttribute("A) Generale")]
        [DescriptionAttribute("Data")]
        [Position(1, -1)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [CategoryAttribute("A) Generale")]
        [DescriptionAttribute("Tipologia dell'evento")]
        [Position(2, -1)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get {
                // With a non-empty category list the stored value is read with the first category
                // as the fallback argument; before init or with no categories the getter returns
                // "(non assegnato)".
                if (_ListofTipoEvent != null && _ListofTipoEvent.Length > 0) return getCheckString("Tipo", _ListofTipoEvent[0]);
                return "(non assegnato)";
            }
            set { setVar("Tipo", value); }
        }

        [CategoryAttribute("A) Generale")]
        [DescriptionAttribute("Descrizione")]
        [Position(3, -1)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }


    }
}
