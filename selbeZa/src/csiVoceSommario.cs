/*
 * Represents one summary line that pairs a price-list article with a total quantity, price and
 * amount, and keeps every property in the csiObject variable store through getVarS, getVarD and
 * setVar. The static makeSommario clears all objects of this type (code 122, as csiType returns)
 * and rebuilds them. For each csiVoceElencoPrezzi article it sums the Quantita of the matching
 * csiVoceComputo objects, first for the component's own price list and then for the one in
 * cmpTipologie. init fills the static article list that the nested objStringConverter offers as
 * the only choices for Articolo. getCommands builds commands keyed by title, checkActionCommand
 * narrows the columns of command 1, and ExecuteAction maps an action number back to its title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVoceSommario : csiObject
    {
        /// <summary>
        /// Shared by every instance and replaced on each init call; objStringConverter reads the
        /// first two as the fixed choices for Articolo and Tariffa.
        /// </summary>
        public static string[] _ListofArticoli = null;
        public static string[] _ListofTariffe = null;
        public static string[] _ListofUdM = null;

        #region Proprietà dell'oggetto
        [Description("Oggetto proprietario del riferimento")]
        [Position(0, 0, 0)]
        [Browsable(false)]
        public string objLink
        {
            get { return getVarS("objLink"); }
            set { setVar("objLink", value); }
        }

        [Description("Associato a")]
        [Extended(true)]
        public string AssociatoA
        {
            // Resolves objLink to its object on every read and stores that object's text under
            // AssociatoA; an empty objLink stores "(non assegnato)" instead. The getter returns
            // whatever setVarS gives back after the store.
            get {
                string obj = getVarS("objLink");
                if (!obj.Equals("")) return setVarS("AssociatoA", csiObjectLink.getCsiObject(component, obj).ToString());
                return setVarS("AssociatoA", "(non assegnato)");
            }
        }

        [DisplayName("Num.")]
        [Description("Numero d'ordine")]
        [Category("A) Generale")]
        public int Num
        {
            get { return getVarI("Num"); }
            set { setVar("Num", value); }
        }

        [Description("Articolo elenco prezzi")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }

        [Description("Voce tariffa")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tariffa
        {
            get { return getVarS("Tariffa"); }
            set { setVar("Tariffa", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Unità di misura")]
        [Category("A) Generale")]
        public string UnMisura
        {
            get { return getVarS("UnMisura"); }
            set { setVar("UnMisura", value); }
        }

        [DisplayName("Quantità")]
        [Description("Quantità")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Quantita
        {
            get { return getVarD("Quantita"); }
            set { setVar("Quantita", value); }
        }

        [Description("Prezzo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }

        [Description("Importo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Importo
        {
            // Derived on every read from the current Quantita and Prezzo, and written back into
            // the store; Quantita 12.5 and Prezzo 8 yield and store 100. With no setter, the
            // stored value follows the two inputs.
            get { return setVarD("Importo", Quantita * Prezzo); }
        }

        [DisplayName("Numero di pezzi")]
        [Description("Numero di pezzi")]
        [Category("P) Produzione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true)]
        [Position(-1, -1)]
        [Decimal(0)]
        public double nPezzi
        {
            get { return getVarD("nPezzi"); }
            set { setVar("nPezzi", value); }
        }
        #endregion

        /// <summary>
        /// Price-list entry looked up by Articolo on the first call of any of the three
        /// getXxxArticolo methods, and reused by later calls while it is not null.
        /// </summary>
        private csiVoceElencoPrezzi voceEP = null;

        // *************************** csiVoceSommario **************************
        public csiVoceSommario(csiComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// The single-argument constructor uses index 0 and skips init; this one always runs init,
        /// and the three-argument form runs it only when bInit is true.
        /// </summary>
        public csiVoceSommario(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiVoceSommario(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies the fields of the object that getObject returns for this type, then assigns
            // Num from getNextName. Convert.ToInt16 parses that string, so "7" gives Num 7;
            // non-numeric text throws FormatException, and a value above 32767 throws
            // OverflowException.
            copyFrom(component.getObject(this.csiType()));
            Num = System.Convert.ToInt16(component.getNextName(this.csiType(), "Num", ""));
        }
        public override void init()
        {
            base.init();
            // A Num of 0 counts as unassigned, so only a line without a number gets the next one.
            // The table fetched with code 101 then sizes both static lists, which stay empty when
            // the table is null.
            if (Num == 0) Num = System.Convert.ToInt16(component.getNextName(this.csiType(), "Num", ""));
            System.Data.DataTable dt = component.getDataTable(101);
            // inizializza lista articoli
            _ListofArticoli = new string[object.Equals(dt, null) ? 0 : dt.Rows.Count];
            _ListofTariffe = new string[object.Equals(dt, null) ? 0 : dt.Rows.Count];
            if (!object.Equals(dt, null))
            {
                // Loops from 1 and writes to index i-1, so row 0 fills slot 0. The string cast
                // requires each row's Articolo to hold a string.
                for (int i = 1; i <= dt.Rows.Count; i++)
                {
                    _ListofArticoli[i - 1] = (string)dt.Rows[i - 1]["Articolo"];
                }
            }
        }
        public override void copyFrom(csiObject csiObj)
        {
            // The cast requires csiObj to be a csiVoceSommario. Num, nPezzi and the stored Importo
            // are not copied, which lets setDefault number the copy itself.
            csiVoceSommario csiObjC = (csiVoceSommario)csiObj;
            objLink = csiObjC.objLink;
            Articolo = csiObjC.Articolo;
            Tariffa = csiObjC.Tariffa;
            Descrizione = csiObjC.Descrizione;
            UnMisura = csiObjC.UnMisura;
            Quantita = csiObjC.Quantita;
            Prezzo = csiObjC.Prezzo;
        }

        public override string objectName() { return "VoceSommario"; }
        public override string objectListName() { return "Sommario"; }
        public override int csiType() { return 122; }
        public override int getIcon(int mode) { return 264; }
        public override csiCheck getCheck(checkMode mode)
        {
            // Checks apply only in insert mode, where a missing Articolo is reported before a
            // missing Tariffa; every other mode passes.
            if ((mode == checkMode.insert) && (Articolo.Equals("")))
                return csiCheck.getFalse("Articolo non assegnato");
            else if ((mode == checkMode.insert) && (Tariffa.Equals("")))
                return csiCheck.getFalse("Tariffa non assegnata");
            return csiCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            // Starts from the base list and appends AssociatoA and Tariffa, so both are hidden in
            // addition to whatever the base hides.
            List<string> hideList = new List<string>(base.getHideProperties());
            hideList.AddRange(new string[] { "AssociatoA", "Tariffa" });
            return hideList.ToArray();
        }
        public string getDescrizioneArticolo()
        {
            // On first use, loads voceEP with the object of code 101 whose Articolo matches, cast
            // to csiVoceElencoPrezzi. When none is found it stays null, this call returns an empty
            // string, and the next call searches again.
            if (object.Equals(voceEP, null)) voceEP = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Articolo);
            if (!object.Equals(voceEP, null)) return voceEP.Descrizione;
            return "";
        }
        public double getPrezzoArticolo()
        {
            // Same lookup as getDescrizioneArticolo and the same voceEP cache; returns 0.0 when no
            // entry is found.
            if (object.Equals(voceEP, null)) voceEP = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Articolo);
            if (!object.Equals(voceEP, null)) return voceEP.Prezzo;
            return 0.0;
        }
        public string getCategoriaArticolo()
        {
            // Same shared lookup, returning the entry's Categoria or an empty string.
            if (object.Equals(voceEP, null)) voceEP = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Articolo);
            if (!object.Equals(voceEP, null)) return voceEP.Categoria;
            return "";
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Command 1 in mode 1 is the "Senza costi" command from getCommands. It shows only
            // Num, Articolo, Descrizione, UnMisura and Quantita, leaving out Prezzo and Importo.
            if (ac.cmd == 1)
            {
                if (ac.mode == 1) ac.columns = "Num;Articolo;Descrizione;UnMisura;Quantita";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so a repeated title would make Add throw
            // ArgumentException.
            Dictionary<string, csiActionCommand> l = new Dictionary<string, csiActionCommand>();
            csiActionCommand cc = null;

            // The first command is read-only and runs on the list of this type without a selected
            // object. It gets cmd 1 and mode 1 so that checkActionCommand can match it.
            cc = new csiActionCommand(component, this);
            cc.cmd = 1;
            cc.bRO = true;
            cc.ot_type = csiType();
            cc.objID = ID;
            cc.mode = 1;
            cc.title = "Senza costi";
            cc.icon = getIcon(3);
            cc.bDataListView = true;
            cc.bListAction = true;
            cc.bNoObjAction = true;
            l.Add(cc.title, cc);

            cc = new csiActionCommand(component, this);
            cc.bSend2obj = true;
            // cmd is derived from the count, so with one command already added this one gets cmd
            // 2.
            cc.cmd = l.Count + 1;
            cc.title = "Visualizza associazione";
            cc.bDataEditView = true;
            cc.bDataListView = true;
            cc.icon = 85;
            l.Add(cc.title, cc);

            return l;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommandKey maps the action back to a title using a freshly built command
            // dictionary. For "Visualizza associazione" the linked object opens in its edit view
            // if objLink resolves, and the action counts as handled even when nothing is found.
            // Every other action goes to the base class.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Visualizza associazione"))
            {
                csiObject obj = csiObjectLink.getCsiObject(component, objLink);
                if (!object.Equals(obj, null)) csiActionCommand.ShowDataEdit(component, this, obj.csiType(), obj.ID);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public static void makeSommario(csiComponent component, int mode)
        {
            // Clears all objects of this type first, so each run rebuilds the summary rather than
            // adding to it.
            component.addCommentMessage("Creazione sommario");
            component.clearData(122);
            // crea voci elenco prezzi
            int n = component.getDataCount(101);
            // Price-list entries are fetched by position starting at 1. For each entry, every
            // object of code 102 with the same Articolo is cast to csiVoceComputo and its Quantita
            // summed; entries of 3 and 4.5 give 7.5.
            for (int i = 1; i <= n; i++)
            {
                double quantita = 0.0;
                double nPezzi = 0.0;
                csiVoceElencoPrezzi vep = (csiVoceElencoPrezzi)component.getObject(101, i);
                csiObject[] obj = component.getObjects(102, "Articolo", vep.Articolo);
                if (!object.Equals(obj, null))
                {
                    for (int j = 1; j <= obj.Length; j++)
                    {
                        csiVoceComputo vcm = (csiVoceComputo)obj[j - 1];
                        quantita += vcm.Quantita;
                    }
                }
                // A total of exactly 0.0, including the case where nothing matches, creates no
                // line.
                if (quantita == 0.0) continue;
                csiVoceSommario vs = new csiVoceSommario(component);
                // The row is created and defaulted before the fields are set, so setDefault's
                // template values and next Num come first and the price-list values then overwrite
                // them. With quantity 7.5 and price 20, Importo is stored as 150.
                vs.createDataRow();
                vs.setDefault();
                vs.Articolo = vep.Articolo;
                vs.Descrizione = vep.Descrizione;
                vs.UnMisura = vep.UnMisura;
                vs.Quantita = quantita;
                vs.Prezzo = vep.Prezzo;
                vs.nPezzi = nPezzi;
                vs.setVar("Importo", vs.Quantita * vs.Prezzo);
                component.addNewObject(vs);
            }
            // crea tipologie costruttive
            if (!object.Equals(component.cmpTipologie, null))
            {
                // This pass walks the price list of cmpTipologie when that component exists, but
                // it still sums quantities from this component's own objects of code 102. An
                // article listed in both price lists yields two lines.
                n = component.cmpTipologie.getDataCount(101);
                for (int i = 1; i <= n; i++)
                {
                    double quantita = 0.0;
                    double nPezzi = 0.0;
                    csiVoceElencoPrezzi vep = (csiVoceElencoPrezzi)component.cmpTipologie.getObject(101, i);
                    csiObject[] obj = component.getObjects(102, "Articolo", vep.Articolo);
                    if (!object.Equals(obj, null))
                    {
                        for (int j = 1; j <= obj.Length; j++)
                        {
                            csiVoceComputo vcm = (csiVoceComputo)obj[j - 1];
                            quantita += vcm.Quantita;
                        }
                    }
                    if (quantita == 0.0) continue;
                    csiVoceSommario vs = new csiVoceSommario(component);
                    vs.createDataRow();
                    vs.setDefault();
                    vs.Articolo = vep.Articolo;
                    vs.Descrizione = vep.Descrizione;
                    vs.UnMisura = vep.UnMisura;
                    vs.Quantita = quantita;
                    vs.Prezzo = vep.Prezzo;
                    vs.nPezzi = nPezzi;
                    component.addNewObject(vs);
                }
            }
            // Reports how many objects of this type exist after both passes.
            component.addCommentMessage("generate " + component.getDataCount(122).ToString()+" voci");

        }

        /// <summary>
        /// Reports the list as both supported and exclusive, so a property grid shows a drop-down
        /// and accepts only values from it.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return (true);
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return (true);
            }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Chooses the list by property name: Articolo gets _ListofArticoli, Tariffa gets
                // _ListofTariffe, and any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Articolo"))
                    return new StandardValuesCollection(_ListofArticoli);
                else if (context.PropertyDescriptor.Name.Equals("Tariffa"))
                    return new StandardValuesCollection(_ListofTariffe);
                return null;
            }
        }

    }
}
