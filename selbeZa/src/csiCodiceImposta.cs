/*
 * Defines a tax code record whose properties are stored in csiObject's named fields: name,
 * description, percentage and an optional legal reference. The getters and setters read and write
 * those fields through getVarS/getVarD and setVar. The overrides give the framework the type
 * number, the key property and the validation rules. The static add first looks up an existing
 * code by Nome and creates, defaults and registers a new one only when none is found, so repeated
 * calls with the same Nome return the same record.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCodiceImposta : csiObject
    {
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
        /// <summary>
        /// Holds the rate as a whole percentage, as the description's example shows, so a 22% code
        /// stores 22 rather than 0.22.
        /// </summary>
        [Description("Valore percentuale Es: 22"), Category(catGenerale)]
        public double Percentuale
        {
            get { return getVarD("Percentuale"); }
            set { setVar("Percentuale", value); }
        }
        [Description("Eventuale riferimento legge da riportare in fattura"), Category(catGenerale)]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
        #endregion
        #region Constructors
        public csiCodiceImposta(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCodiceImposta(csiComponent component, int index)
            : base(component, index) 
        {
        }
        public csiCodiceImposta(csiComponent component, int index, bool bInit)
            : base(component, index) 
        {
        }
        #endregion
        #region csiObject overrridable methods
        public override string objectName()
        {
            return "CodiceImposta";
        }
        public override string objectListName()
        {
            return "CodiciImposte";
        }
        public override int csiType()
        {
            return 246;
        }
        /// <summary>
        /// Nome is the key property; getCheck rejects a duplicate Nome on insert and add reuses any
        /// record with the same Nome.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCodiceImposta csiCOB = (csiCodiceImposta)csiObj;
            this.Nome = csiCOB.Nome;
            this.Descrizione = csiCOB.Descrizione;
            this.Percentuale = csiCOB.Percentuale;
            this.Riferimento = csiCOB.Riferimento;
        }
        /// <summary>
        /// The duplicate-name test runs only in insert mode, whereas a blank Nome or Descrizione
        /// fails in every mode; the duplicate test comes first, so it is the message reported when
        /// both apply.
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
        /// <summary>
        /// Lists show the record by Descrizione, while lookups and uniqueness are keyed on Nome.
        /// </summary>
        public override string ToString()
        {
            return Descrizione;
        }
        #endregion
        /// <summary>
        /// When a code with this Nome already exists it is returned as it is, and the Descrizione
        /// argument is ignored. Otherwise a row is created, defaults are applied first, the two
        /// fields are set afterwards, and the object is registered with the component.
        /// </summary>
        public static csiCodiceImposta add(csiComponent component, string Nome, string Descrizione)
        {
            csiCodiceImposta csiObj = (csiCodiceImposta)component.getObject(246, "Nome", Nome);
            if (object.Equals(csiObj, null))
            {
                csiObj = new csiCodiceImposta(component);
                csiObj.createDataRow();
                csiObj.setDefault();
                csiObj.Nome = Nome;
                csiObj.Descrizione = Descrizione;
                component.addNewObject(csiObj);
            }
            return csiObj;
        }
        private const string catGenerale = "A) Generale";
    }
}
