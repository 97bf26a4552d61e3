/*
 * Models one priced line of a bill of quantities whose fields live in the inherited variable
 * store, read and written through getVar/setVar by key. Unit and price are not kept by the line
 * itself: they are looked up on each read from the price-list object (type 101) whose Articolo
 * matches, and Importo is derived from them. Lines are created through the static add overloads,
 * either from explicit values, from CSV import, or from a computable object resolved against a
 * criterion. init fills the static category list that objStringConverter offers in the property
 * grid, so it must have run before that drop-down is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;

namespace selbeZa
{
    public partial class csiVoceComputo : csiObject
    {
        /// <summary>
        /// Shared by every instance and rebuilt by each init call: entry 0 is the "(non assegnato)"
        /// placeholder, followed by one Descrizione per row of data table 121, in row order.
        /// </summary>
        public static string[] _ListofCategorie;

        /// <summary>
        /// Refilled by init from the Articolo field of type 101 objects; the current array is
        /// passed back into fillStringList.
        /// </summary>
        public static string[] _ListofArticoli;

        [DisplayName("Num.")]
        [Description("Numero d'ordine")]
        [Category("A) Generale")]
        public int Num
        {
            get
            {
                return getVarI("Num");
            }
            set
            {
                setVar("Num", value);
            }
        }

        /// <summary>
        /// The editor's lookup ends in the find override below, which opens a selection list over
        /// the price list and returns the chosen Articolo.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Articolo elenco prezzi")]
        [Category("A) Generale")]
        public string Articolo
        {
            get
            {
                return getVarS("Articolo");
            }
            set
            {
                setVar("Articolo", value);
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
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

        [Description("Unità di misura")]
        [Category("A) Generale")]
        public string UnMisura
        {
            get
            {
                // The stored unit is only a fallback; a price-list item with the same Articolo
                // overrides it. The result is written back through setVarS, whose return value is
                // what the getter returns.
                string retStr = getVarS("UnMisura");
                var ep = (csiVoceElencoPrezzi) component.getObject(101, "Articolo", Articolo);
                if (!object.Equals(ep, null))
                    retStr = ep.UnMisura;
                return setVarS("UnMisura", retStr);
            }
        }

        [DisplayName("Quantità")]
        [Description("Quantità")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Quantita
        {
            get
            {
                return getVarD("Quantita");
            }
            set
            {
                setVar("Quantita", value);
            }
        }

        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get
            {
                // The default is the same placeholder text held in _ListofCategorie[0], so an
                // unassigned line matches the first drop-down entry.
                return getCheckString("Categoria", "(non assegnato)");
            }

            set
            {
                setVar("Categoria", value);
            }
        }

        [Description("Voce generata in modo automatico")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Automatica
        {
            get
            {
                return getVarB("Automatica");
            }

            set
            {
                setVar("Automatica", value);
            }
        }

        [Description("Prezzo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Prezzo
        {
            get
            {
                // Recomputed from the price list on every read and stored back, so the stored
                // Prezzo follows whatever the price list holds at the time of reading.
                return setVarD("Prezzo", getPrezzo());
            }
        }

        [Description("Importo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Importo
        {
            get
            {
                // Uses the stored quantity and the current list price, e.g. Quantita 2.5 with a
                // list price of 40 gives 100.
                return setVarD("Importo", Quantita * getPrezzo());
            }
        }

        /// <summary>
        /// Both Supported and Exclusive are true, so the grid shows a closed drop-down; values are
        /// supplied only for the property named Categoria, and any other property gets null.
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
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);
                return null;
            }
        }

        /// <summary>
        /// Does not call init, so the static lists are left as they are; the add methods use this
        /// form and fill the line through createDataRow and setDefault.
        /// </summary>
        public csiVoceComputo(csiComponent component)
            : base(component, 0)
        {
        }

        public csiVoceComputo(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller skip init, and with it the reload of both static lists, when bInit is
        /// false.
        /// </summary>
        public csiVoceComputo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Convert.ToInt16 throws if the next number does not fit a 16-bit integer.
            Num = Convert.ToInt16(component.getNextName(csiType(), "Num", ""));
        }

        public override void init()
        {
            base.init();

            // Only a line without a number gets a new one, so lines that already carry a Num keep
            // it.
            if (Num == 0)
                Num = Convert.ToInt16(component.getNextName(csiType(), "Num", ""));

            DataTable cat = component.getDataTable(121);
            // One slot per category row plus the placeholder: 3 rows give 4 entries; a null table
            // gives just the placeholder.
            _ListofCategorie = new string[(object.Equals(cat, null) ? 0 : cat.Rows.Count) + 1];
            _ListofCategorie[0] = "(non assegnato)";
            if (!object.Equals(cat, null))
            {
                // Slot i takes row i-1, shifting every description one place up to leave slot 0
                // for the placeholder.
                for (int i = 1; i <= cat.Rows.Count; i++)
                    _ListofCategorie[i] = (string)cat.Rows[i + -1]["Descrizione"];
            }

            _ListofArticoli = component.fillStringList(_ListofArticoli, 101, "Articolo", false);
        }

        public override string objectName()
        {
            return "VoceComputo";
        }

        public override string objectListName()
        {
            return "Computo";
        }

        public override int csiType()
        {
            // 102 is the type id used throughout for these lines, in getObjects, clearData and the
            // "102." link prefix.
            return 102;
        }

        public override int csiParent()
        {
            // 121 is the same data table init reads the category descriptions from.
            return 121;
        }

        public override string[] csiParentRelation()
        {
            // Pairs this line's Categoria with the Descrizione column of the type 121 parent.
            return new string[2]
            {
                "Categoria",
                "Descrizione"
            };
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every line passes the check in every mode.
            return csiCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            // Only Articolo has a lookup: the chosen price-list item's Articolo is returned, or an
            // empty string when nothing is chosen; any other variable keeps the value passed in.
            if (varname.Equals("Articolo"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona dall'elenco prezzi", 101, "", true);
                if (!object.Equals(obj, null))
                    return obj.getVarS("Articolo");
                return "";
            }
            return value;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterExportData(int mode)
        {
            // XPWE appears here for export, while loadExternalData imports only CSV and TXT.
            return "File CSV|*.csv;*.txt|File XPWE|*.xpwe";
        }

        public override string[] getHideProperties()
        {
            List<string> items = new List<string>(base.getHideProperties());
            // Automatica is hidden from the grid only when the extension is exactly "computo".
            if (getExt().Equals("computo"))
                items.Add("Automatica");
            return items.ToArray();
        }

        public static void clear(csiComponent component, bool bNotAutomatic)
        {
            // True removes every line of type 102; false removes only lines whose Automatica field
            // is "True".
            if (bNotAutomatic)
                component.clearData(102);
            else
                component.clearData(102, "Automatica", "True");
        }

        public static csiVoceComputo add(csiComponent component, string Categoria, string Articolo, string Descrizione, double qta)
        {
            // A non-empty category is handed to csiCategoriaComputo.check before the line is
            // built.
            if (!Categoria.Equals(""))
                csiCategoriaComputo.check(component, Categoria);
            // Order: row, then setDefault (which assigns Num), then the caller's values, so
            // setDefault cannot overwrite them; the line is registered with the component last.
            var newItem = new csiVoceComputo(component);
            newItem.createDataRow();
            newItem.setDefault();
            newItem.Articolo = Articolo;
            newItem.Categoria = Categoria;
            newItem.Descrizione = Descrizione;
            newItem.Quantita = qta;
            component.addNewObject(newItem);
            return newItem;
        }

        public static csiVoceComputo add(csiComponent component, IComputable cmp, csiCriterioComputo criterio)
        {
            if (object.Equals(cmp, null)) return null;
            // Rounded to two decimals, e.g. 3.14159 becomes 3.14; a zero or negative result
            // creates no line and returns null.
            double qta = Math.Round(cmp.resolveCriterioComputo(criterio), 2);
            if (qta > 0)
            {
                string Categoria = criterio.Categoria;
                string Articolo = criterio.Articolo;
                csiVoceElencoPrezzi vep = null;
                // The keyword "bytipologia", in any letter case, lets getVoceEP pick the
                // price-list item from the computable itself, and that item's Categoria and
                // Articolo replace the criterion's; with no match no line is created.
                if (criterio.Articolo.ToLower().Equals("bytipologia"))
                {
                    vep = csiVoceElencoPrezzi.getVoceEP(component, cmp);
                    if (!object.Equals(vep, null))
                    {
                        Categoria = vep.Categoria;
                        Articolo = vep.Articolo;
                    }
                    else
                        return null;
                }
                else
                {
                    // With an explicit code the criterion's Categoria is kept, but the code must
                    // exist in the price list or null is returned.
                    vep = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", criterio.Articolo);
                    if (object.Equals(vep, null))
                        return null;
                }
                // cmp must also be a csiObject, or the cast throws; the description joins its
                // object name and name with a dot.
                csiVoceComputo newItem = add(component, Categoria, Articolo, ((csiObject)cmp).objectName() + "." + ((csiObject)cmp).getName(), qta);
                if (!object.Equals(newItem, null))
                    newItem.setVar("UnMisura", vep.UnMisura);
                return newItem;
            }
            else
                return null;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand newItem = null;

            newItem = new csiActionCommand(component, this);
            // cmds is empty here, so "Aggiorna" gets command number 1.
            newItem.cmd = cmds.Count + 1;
            newItem.bSend2obj = true;
            newItem.bRefreshView = false;
            newItem.title = "Aggiorna";
            newItem.bDataEditView = true;
            newItem.icon = 1087;
            newItem.bDataListView = true;
            cmds.Add(newItem.title, newItem);

            // Commands are keyed by title, so each title must be unique. This one opens the type
            // 103 measurement rows tied to this line through getLink().
            newItem = new csiActionCommand(component, this);
            newItem.cmd = 54;
            newItem.ot_type = 103;
            newItem.link = getLink();
            newItem.title = "Righi di misurazione";
            newItem.bDataEditView = true;
            newItem.bDataListView = true;
            newItem.icon = 264;
            cmds.Add(newItem.title, newItem);

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt to map the action number back to its title.
            string cmdText = component.getCommandKey(getCommands(), action);
            if (cmdText.Equals("Aggiorna"))
            {
                // update recalculates every line in the component, not just this one.
                update(component);
            }

            // Base handling always runs, including after "Aggiorna".
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool loadExternalData(string filename)
        {
            // The extension test ignores case; any other extension, .xpwe included, returns false
            // without reading.
            if (filename.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) || filename.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                loadCSV(filename);
            else
                return false;

            return true;
        }

        /// <summary>
        /// Blank lines and lines starting with "#" or "//" are skipped. A row is used only when it
        /// has exactly five ';'-separated fields: 0 Articolo, 1 Categoria, 2 Descrizione, 3
        /// quantity; field 4 is not read. Rows with any other count, such as the six-field rows
        /// saveCSV writes, are skipped.
        /// </summary>
        public void loadCSV(string filename)
        {
            var sr = new System.IO.StreamReader(filename);
            string strLine;
            while (!object.Equals((strLine = sr.ReadLine()), null))
            {
                if (strLine.Equals("") || strLine.StartsWith("#") || strLine.StartsWith("//"))
                {
                    continue;
                }

                string[] items = strLine.Split(new char[] { ';' });
                if (object.Equals(items, null))
                    continue;

                if (items.Length == 5)
                {
                    try
                    {
                        add(component, items[1], items[0], items[2], Convert.ToDouble(items[3]));
                    }
                    catch
                    {
                        continue;
                    }
                }
            }
            sr.Close();
        }
    }
}
