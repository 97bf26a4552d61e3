/*
 * Defines a load object whose name, description and two distributed-force values, Qx and Qy, are
 * read and written by key through the getVar/setVar storage it inherits from csiObject. setDefault
 * asks the owning component for the next name for objects of this type. getCheck blocks insertion
 * when that name is empty or already used by another object of the same type.
 */
using System;

using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCaricoAstaStruttura : csiObject
    {
        public const string catGenerale = "A) Generale";
        #region Property
        [Category(catGenerale), Description("Nome assegnato al carico")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Category(catGenerale), Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Category(catGenerale), Description("Forza distribuita lungo x")]
        public double Qx
        {
            get { return getVarD("Qx"); }
            set { setVar("Qx", value); }
        }
        [Category(catGenerale), Description("Forza distribuita lungo y")]
        public double Qy
        {
            get { return getVarD("Qy"); }
            set { setVar("Qy", value); }
        }
        #endregion

        /// <summary>
        /// This constructor passes index 0 and skips init, so the object is not loaded from the
        /// component until init is called.
        /// </summary>
        public csiCaricoAstaStruttura(csiComponent component) : base(component, 0)
        {
        }

        public csiCaricoAstaStruttura(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller build the object at a given index without loading it; passing true
        /// gives the same result as the two-argument constructor.
        /// </summary>
        public csiCaricoAstaStruttura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }

        /// <summary>
        /// inizializza variabili da componente
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// imposta valore di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            // The name is asked from the component for this object's type code, so it can differ
            // from names already given to objects of type 3247.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "CaricoAstaStruttura";
        }

        public override int csiType()
        {
            return 3247;        // CSM_CARICOSTRUTTURA
        }

        /// <summary>
        /// Restituisce l'icona associata all'oggetto
        /// </summary>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 147;     // LOAD
        }

        /// <summary>
        /// verifica se i valori degli attributi sono corretti
        /// </summary>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // The duplicate test runs only in insert mode and comes before the empty test; on
            // insert, an empty name that another object of this type already has returns "Nome già
            // utilizzato".
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

    } // Class
} // Namespace
