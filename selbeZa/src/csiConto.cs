/*
 * Represents a ledger account that holds debit and credit totals and derives its balance from them
 * according to Tipo. It implements IBill, which lets csiContabilita.updateContabilità match
 * entries against Nome and write the totals into the DARE and AVERE fields; those fields have no
 * setters here. Its commands create accounts from a chosen client, supplier or service record, and
 * the extra service kinds offered depend on getExt. An Aggiorna command recomputes every balance
 * through the accounting object, and both add and getCheck treat Nome as unique.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiConto : csiObject, IBill
    {
        #region Object Listvalues
        /// <summary>
        /// Lists the allowed Tipo values. Index 0 is the default; Saldo treats DARE and DARE/AVERE
        /// as debit-normal and the other two as credit-normal.
        /// </summary>
        public static string[] _ListofTipo = new string[4] {"DARE",
															"AVERE",
															"DARE/AVERE",
															"AVERE/DARE"};
		#endregion
		#region Alternate Typeconverter
        /// <summary>
        /// Turns Tipo into a closed drop-down in a property editor: the standard values are marked
        /// as supported and exclusive, and only the Tipo property receives the list, while any
        /// other property gets null.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo")) 
                    return new TypeConverter.StandardValuesCollection(csiConto._ListofTipo);
                else
                    return null;
            }
        }
        #endregion
        #region Object Properties
        [Description("Nome"), Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Tipo"), Category(catGenerale), TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Passes DARE, the first entry of the list, as the default value to getCheckString.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
        [Description("DARE"), Category(catGenerale)]
        public double DARE
        {
            // Has no setter here; the value is written with setVar by updateContabilità, under the
            // field name returned by getVarDARE, and by copyFrom.
            get { return getVarD("DARE"); }
        }
        [Description("AVERE"), Category(catGenerale)]
        public double AVERE
        {
            get { return getVarD("AVERE"); }
        }
        [Description("Saldo"), Category(catGenerale), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Saldo
        {
            // Each read recalculates the balance and stores it through setVarD. Debit-normal types
            // give DARE minus AVERE, and the others AVERE minus DARE: DARE 500 and AVERE 200 give
            // 300 for a DARE account and -300 for an AVERE account.
            get 
            {
                if (Tipo.Equals("DARE") || Tipo.Equals("DARE/AVERE")) 
                    return setVarD("Saldo", DARE - AVERE);
                return setVarD("Saldo", AVERE - DARE); 
            }
        }
        [Description("Eventuale riferimento ad un conto ufficiale"), Category(catGenerale)]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
        #endregion
        #region Constructors
        public csiConto(csiComponent component)
            : base(component, 0)
        {
        }
        public csiConto(csiComponent component, int index)
            : base(component, index) 
        {
        }
        public csiConto(csiComponent component, int index, bool bInit)
            : base(component, index) 
        {
        }
        #endregion
        #region csiObject overrridable methods
        public override string objectName()
        {
            return "Conto";
        }
        public override string objectListName()
        {
            return "Conti";
        }
        public override int csiType()
        {
            return 128;
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }
        /// <summary>
        /// Copies the name, the description and both totals; Saldo is recomputed from them the next
        /// time it is read.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiConto csiCOB = (csiConto)csiObj;
            this.Nome = csiCOB.Nome;
            this.Descrizione = csiCOB.Descrizione;
            this.setVar("DARE", csiCOB.DARE);
            this.setVar("AVERE", csiCOB.AVERE);
        }
        /// <summary>
        /// On insert, a Nome that is already present is rejected; a blank Nome or Descrizione fails
        /// in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            // Verifica univocità
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già esistente");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            if (Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }
        public override string ToString()
        {
            return Descrizione;
        }
        #endregion
        /// <summary>
        /// Scans all accounts in order and returns the first whose Link equals linkName, or null
        /// when nothing matches or there are no accounts.
        /// </summary>
        public static csiConto find(csiComponent component, string linkName)
        {
            csiObject[] csiCOs = component.getObjects(128);
            if (!object.Equals(csiCOs, null))
            {
                foreach (csiConto csiCO in csiCOs) if (csiCO.Link.Equals(linkName))
                        return csiCO;
            }
            return null;
        }
        public override bool canLoadExternalData(int mode)
        { 
            return true; 
        }
        public override bool canSaveExternalData(int mode)
        { 
            return true; 
        }
        /// <summary>
        /// Nome is the value compared with the DARE and AVERE columns of the entries, and it also
        /// serves as the prefix for rolling up sub-accounts such as CLIENTI.&lt;code&gt;.
        /// </summary>
        public string getBillName()
        {
            return Nome; 
        }
        /// <summary>
        /// Names the field that receives the debit total; getVarAVERE does the same for the credit
        /// total.
        /// </summary>
        public string getVarDARE()
        {
            return "DARE"; 
        }
        public string getVarAVERE()
        {
            return "AVERE";
        }
        /// <summary>
        /// Looks up the account by Nome first; when one exists it is returned unchanged, and the
        /// Descrizione, Tipo and linkName arguments are ignored.
        /// </summary>
        public static csiConto add(csiComponent component, string Nome, string Descrizione, string Tipo, string linkName)
        {
            csiConto csiObj = (csiConto)component.getObject(128, "Nome", Nome);
            if (object.Equals(csiObj, null))
            {
                csiObj = new csiConto(component);
                csiObj.createDataRow();
                csiObj.setDefault();
                csiObj.Nome = Nome;
                csiObj.Descrizione = Descrizione;
                csiObj.Tipo = Tipo;
                csiObj.Link = linkName; 
                component.addNewObject(csiObj);
            }
            return csiObj;
        }
        #region Actions
        /// <summary>
        /// Command numbers come from cmds.Count + 1, so they depend on getExt. Aggiorna is 1,
        /// CLIENTE 2 and FORNITORE 3; after that, CONSULENZA is 4 for studio, while MANUTENZIONE is
        /// 4 and COSTRUZIONE 5 for impresa. ExecuteAction rebuilds this same dictionary to map an
        /// action number back to its title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;
            // Azioni standard - di tipo lista: modifica strutture 
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = 1;
            cmd.bDataListView = true;
            cmd.bListAction = true;
            cmd.bNoObjAction = true; 
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmds.Add(cmd.title, cmd);
            // Azioni generali
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.title = "Aggiungi conto CLIENTE";
            cmd.bDataListView = true;
            cmd.icon = 452;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmds.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.title = "Aggiungi conto FORNITORE";
            cmd.bDataListView = true;
            cmd.icon = 452;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmds.Add(cmd.title, cmd);
            if (getExt().Equals("studio"))
            {
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = cmds.Count + 1;
                cmd.title = "Aggiungi conto CONSULENZA";
                cmd.bDataListView = true;
                cmd.icon = csiProcess._getIcon;
                cmd.bListAction = true;
                cmd.bNoObjAction = true;
                cmds.Add(cmd.title, cmd);
            }
            if (getExt().Equals("impresa"))
            {           
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = cmds.Count + 1;
                cmd.title = "Aggiungi conto MANUTENZIONE";
                cmd.bDataListView = true;
                cmd.icon = csiProcess._getIcon;
                cmd.bListAction = true;
                cmd.bNoObjAction = true;
                cmds.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = cmds.Count + 1;
                cmd.title = "Aggiungi conto COSTRUZIONE";
                cmd.bDataListView = true;
                cmd.icon = csiProcess._getIcon;
                cmd.bListAction = true;
                cmd.bNoObjAction = true;
                cmds.Add(cmd.title, cmd);
            }
            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Titles are matched by substring, so each keyword has to appear in only one title.
            // Each add command opens a selection list of the given type; if nothing is chosen, no
            // account is created, but the action still counts as handled.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Contains("CLIENTE"))
            {
                csiCliente csiObj = (csiCliente)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", OBJ_TYPES.CLIENTI, "", true);
                // Client accounts are named CLIENTI.<Codice>, are debit-normal and use the code as
                // their description; supplier accounts below use the FORNITORI. prefix and are
                // credit-normal.
                if (csiObj != null) csiConto.add(csiObj.component, "CLIENTI." + csiConto.getContoName(csiObj), csiObj.Codice, "DARE", csiObj.getLinkName()); // Niente Subnasted
                return true;
            }
            if (key.Contains("FORNITORE"))
            {
                csiFornitore csiObj = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", enumCsiType.Fornitore, "", true);
                if (csiObj != null) csiConto.add(csiObj.component, "FORNITORI." + csiConto.getContoName(csiObj), csiObj.Codice, "AVERE", csiObj.getLinkName()); // Niente Subnasted
                return true;
            }
            if (key.Contains("CONSULENZA"))
            {
                csiConsulenza csiObj = (csiConsulenza)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 343, "", true);
                // Service accounts are named VENDITE.<Codice>, take the service's description and
                // are credit-normal; the two impresa kinds below follow the same pattern.
                if (csiObj != null) csiConto.add(csiObj.component, "VENDITE." + csiObj.Codice, csiObj.Descrizione, "AVERE", csiObj.getLinkName()); // Niente Subnasted
                return true;
            }
            if (key.Contains("MANUTENZIONE"))
            {
                csiManutenzione csiObj = (csiManutenzione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 3117, "", true);
                if (csiObj != null) csiConto.add(csiObj.component, "VENDITE." + csiObj.Codice, csiObj.Descrizione, "AVERE", csiObj.getLinkName()); // Niente Subnasted
                return true;
            }
            if (key.Contains("COSTRUZIONE"))
            {
                csiCostruzione csiObj = (csiCostruzione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 389, "", true);
                if (csiObj != null) csiConto.add(csiObj.component, "VENDITE." + csiObj.Codice, csiObj.Descrizione, "AVERE", csiObj.getLinkName()); // Niente Subnasted
                return true;
            }
            if (key.Equals("Aggiorna"))
            {
                // Fetches the accounting object by type 160 and index 1, sets the shared type list
                // for the current extension, and recomputes names and balances; when that object
                // is missing, nothing is recomputed.
                csiContabilita csiCO = (csiContabilita)component.getObject(160, 1);
                if (csiCO != null) { 
                    if (getExt().Equals("studio")) csiContabilita._ListofTipoConti = new int[2] { 343, 128 };
                    if (getExt().Equals("impresa")) csiContabilita._ListofTipoConti = new int[3] { 389, 3117, 128 }; 
                    csiCO.updateConti();
                    csiCO.updateContabilità();
                }
                return true; 
            }
            return base.ExecuteAction(sender, action, param1, param2, param3); 
        }
        /// <summary>
        /// Reads the Codice field of any object, so the account name follows the client's or
        /// supplier's code.
        /// </summary>
        public static string getContoName(csiObject obj)
        {
            return obj.getVarS("Codice"); 
        }
        #endregion
        private const string catGenerale = "A) Generale";
    }
}
