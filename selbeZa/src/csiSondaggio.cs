/*
 * Holds a survey point with name, description, X and Y and water-table data, and a child record
 * tied to it by name. All values live in the base object's named variables; setDefault copies the
 * type's template and then gives a new name with prefix S. getCheck validates the name and
 * copyFrom carries position and water data between surveys.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Sondaggio geotecnico (tipo 175): la verticale indagata a cui appartengono gli strati di terreno (csiStratoTerreno, tipo 134,
    /// collegati per "Sondaggio" = Nome) e la falda, misurata come profondità Zw dal piano di campagna.
    /// Lo leggono il muro di sostegno, il carico limite delle fondazioni e la portanza dei pali.
    /// </summary>
    public class csiSondaggio : csiObject
    {
        public csiSondaggio(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Always runs init, unlike the one-argument constructor.
        /// </summary>
        public csiSondaggio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false init is left to the caller.
        /// </summary>
        public csiSondaggio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// The name is set after copyFrom so the generated name replaces any copied one.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "S");
        }

        public override string objectName()
        {
            return "Sondaggio";
        }

        public override string objectListName()
        {
            return "Sondaggi";
        }

        public override int csiType()
        {
            return 175;
        }

        /// <summary>
        /// On insert a name already present for type 175 fails first, so an empty name that is
        /// already used reports Nome già utilizzato; in other modes only the empty name fails.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
            }
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // A source of another type gets only the base copy; Nome and Descrizione are not
            // copied here.
            if (!(csiObj is csiSondaggio)) return;
            csiSondaggio el = (csiSondaggio)csiObj;
            X = el.X;
            Y = el.Y;
            Falda = el.Falda;
            Zw = el.Zw;
        }

        [Category("A) Generale"), Description("Nome del sondaggio")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // A name rejected by checkPrimaryKey is not stored; showPrimaryKey is called and
                // the old name stays.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

        [Category("A) Generale"), Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category("A) Generale"), Description("Coordinata X del sondaggio")]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category("A) Generale"), Description("Coordinata Y del sondaggio")]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [Category("B) Falda"), DisplayName("Presenza falda"), Description("Falda presente nel sondaggio")]
        public bool Falda
        {
            get { return getVarB("Falda"); }
            set { setVar("Falda", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category("B) Falda"), DisplayName("Profondità falda"), Description("Profondità della falda dal piano di campagna")]
        public double Zw
        {
            // Only stored; Falda is not consulted when it is read or written.
            get { return getVarD("Zw"); }
            set { setVar("Zw", value); }
        }
    }

    /// <summary>
    /// Dati di un sondaggio (tipo 176), figli del sondaggio (tipo 175) per "Sondaggio" = Nome.
    /// </summary>
    public class csiDatiSondaggio : csiObject
    {
        /// <summary>
        /// Neither constructor here takes a bInit flag.
        /// </summary>
        public csiDatiSondaggio(csiComponent component) : base(component, 0)
        {
        }

        public csiDatiSondaggio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override string objectName()
        {
            return "DatiSondaggio";
        }

        public override int csiType()
        {
            return 176;
        }

        public override int csiParent()
        {
            return 175;
        }

        public override string[] csiParentRelation()
        {
            // The child's Sondaggio value matches the parent's Nome, so renaming a survey does not
            // update children through this class.
            return new string[2] { "Sondaggio", "Nome" };
        }

        [Category("A) Generale"), Description("Sondaggio")]
        public string Sondaggio
        {
            get { return getVarS("Sondaggio"); }
            set { setVar("Sondaggio", value); }
        }
    }
}
