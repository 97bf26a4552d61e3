/*
 * Models a device object that reports its display names, type code, icon and a tooltip with its
 * name, its height in the upper-floor view and its tipologia. Validation checks name rules in
 * every mode except verify, and only verify reaches the base check. The command list gains a
 * "Parametri tipologia" entry that points at the object's tipologia. New graphic objects get a
 * default style and tipologia before creation. Qf and Tw have no setters and are read from the
 * tipologia's parameters each time they are accessed.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    #region csiCaminetto

    public class csiCaminetto : csiEnergyConversionDevice
    {
        #region class name
        private const string catScaricoFumi = "F) Scarico fumi";
        private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";
        #endregion

        #region costruttori in comune
        /// <summary>
        /// This constructor skips init; the index overloads run it always, or only when bInit is
        /// true.
        /// </summary>
        public csiCaminetto(csiComponent component) : base(component){}

        public csiCaminetto(csiComponent component, int index) : base(component, index) { init(); }

        public csiCaminetto(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init();}
        #endregion

        public override void init()
        {
            base.init();
        }

        // imposta valori di default
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "Caminetto";
        }

        public override string objectListName()
        {
            return "Caminetti";
        }
        public override int csiType(){return csiObj._Caminetto;}

        // link per dumptext
        public override string getLinkName()
        {
            return "Caminetto." + this.Nome;
        }


        // icona per disegnarlo
        public override int getIcon(int mode){return (int)csiClon._ICO_Caminetto;}

        // Tooltip da visualizzare quando il mouse si ferma sopra l'icona
        public override string getTooltip(csiDrawMode mode)
        {
            // Upper-floor mode appends the height, and a tipologia, when present, adds a second
            // line; e.g. name C1 at Z 2.5 with tipologia T1 described as "base" gives
            // "Caminetto.C1 (Z=2.5 m)" then "T1 (base)".
            string s = objectName() + "." + this.Nome;
            if (mode.drawmode == csiDrawMode._drPIANOSUPERIORE)
                s += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " m)";
            csiTipologia tp = getTipologia();
            if (!object.Equals(tp, null))
                s += "\r\n" + tp.Nome + " (" + tp.Descrizione + ")";
            return s;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCaminetto src = (csiCaminetto)csiObj;
        }

        //verifica la correttezza dell'oggetto - true=ok
        //mode= verify, insert, update, delete
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // controllo Nome libero
            if ( mode != csiObject.checkMode.verify )
                if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                else if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
                else
                    return csiCheck.getTrue();
            // Only verify mode gets here, because for any other mode the chain above always
            // returns. Insert fails when this type already has an object with the same name. Every
            // non-verify mode fails on an empty name, and otherwise succeeds without running the
            // base checks.
            return base.getCheck(mode);
        }

        public override bool isRotation(string viewtype){
            // Rotation is allowed only in the "pianta" view; the comparison is exact and
            // case-sensitive.
            if (viewtype.Equals("pianta"))return true;
            return false;
        }
        public override string[] getHideProperties()
        {
            // Copies the base list so that "Tipo" is hidden in addition to whatever the base
            // already hides.
            List<string> arr = new List<string>(base.getHideProperties());
            arr.AddRange(new string[] { "Tipo" });
            return arr.ToArray();
        }
        #region Azioni
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // colonne da visualizzare nella ricerca
            if (ac.cmd == csiAction._Identifica)
            {
                // Only the identify command in properties mode gets its search columns set; the
                // same object is returned, changed in place.
                if (ac.mode == csiAction._PROPERTIES)
                    ac.columns = "Nome;Piano;Stile";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> arr = base.getCommands();
            // A null base result is replaced with an empty dictionary so the tipologia command can
            // still be added.
            if (object.Equals(arr, null)) arr = new Dictionary<string, csiActionCommand>();
            // aggiunta comandi

            csiActionCommand ac;
            csiTipologia tp = this.getTipologia();
            if (!object.Equals(tp, null))
            {
                // The command is built on the tipologia's own component and ID, so it shows that
                // tipologia rather than this object.
                ac = new csiActionCommand(tp.component, this);
                ac.cmd = csiAction._SHOW;
                ac.ot_type = csiObj._Tipologia;
                ac.objID = tp.ID;
                ac.icon = csiIcon._ICO_MODELLO + (int)csiClon._ICO_CAMINETTO;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.title = "Parametri tipologia";
                ac.bMultipleAction = false;
                // The title doubles as the key, so Add throws if the base already returned a
                // command with that title.
                arr.Add(ac.title, ac);
            }

            return arr;
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Only a request that carries an object gets the default style and tipologia variables
            // set.
            if (!object.Equals(req.ac.csiObj, null))
            {
                req.ac.csiObj.setVar(csiCost.str_Stile, "Caminetto");
                req.ac.csiObj.setVar(csiCost.str_Tipologia, "Caminetto1");

            }
        }

        #endregion

        #region Impianto

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // Always yields zero, whatever the name, direction or end element.
            double ret = 0;
            return ret;
        }
        // punto di effettivo inserimento
        public point3D getImpiantoPoint()
        {
            return this.getBasePoint();
        }

        // oggetto successivo
        public virtual ICsiElementoImpianto getImpiantoNext(){return null;}

        // oggetto precedente
        public virtual ICsiElementoImpianto getImpiantoPrevious(){return null;}

        #endregion
        #region Properties
        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza focolare")]
        [Description("Potenza al focolare")]
        [Category(catScaricoFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qf
        {
            get{
                // Each read passes the tipologia's "Qf" parameter through setVarD and returns its
                // result.
                return setVarD("Qf", this.getTipologia().getParameter("Qf"));
            }
        }
        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Temperatura fumi")]
        [Description("Temperatura di uscita dei fumi")]
        [Category(catScaricoFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tw
        {
            get{
                // Read like Qf, from the tipologia's "Tw" parameter on each access.
                return setVarD("Tw", this.getTipologia().getParameter("Tw"));
            }
        }
        #endregion
        #region Variabili private
        public static string _current = "";
        #endregion
    }
    #endregion

}
