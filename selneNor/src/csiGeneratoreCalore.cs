/*
 * Defines a plant element that shows fuel, hot-water, flue, gas and heating-result values in a
 * property grid, and takes part in the plant network. Some values, such as the fuel, firing powers
 * and flue temperatures, come from the element's assigned type on every read. Others are stored
 * variables, either edited in the grid or read-only results. Connected elements find this one by
 * its link name, which they hold in their "Origine" field. getImpiantoProperty uses that link to
 * add up values from the objects that start here, and OnChangeBasePoint uses it to move their ends
 * when this element moves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using selneNor.Controls;
using selneNor.csiIcon;
using selneNor.core;

namespace selneNor
{
    public class csiGeneratoreCalore : csiEnergyConversionDevice, ICsiNodoImpianto, ICsiElementoImpianto
    {
        #region attribute, local variables, properties

        public static string _current = "";
        /// <summary>
        /// The letter prefixes set the order of the grid categories, because the grid sorts
        /// categories by name.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catACS = "C) ACS";
        const string catElettrico = "E) Alimentazione";
        const string catScaricoFumi = "F) Scarico fumi";
        const string catGAS = "G) Gas";
        const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";

        /// <summary>
        /// Turns a property named "Vano" into a closed drop-down of csiEdificio._ListofVani.
        /// Because the values are exclusive, no free text is accepted. Any other property gets
        /// null, so it has no list.
        /// </summary>
        private class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Vano"))
                    return new TypeConverter.StandardValuesCollection(csiEdificio._ListofVani);
                return null;
            }
        }

        #endregion

        #region constructors
        public csiGeneratoreCalore(csiComponent component)
            :
            base(component)
        {
        }
        public csiGeneratoreCalore(csiComponent component, int index)
            :
            base(component, index)
        {
        }
        /// <summary>
        /// Of the constructors, only this one can run init, and only when bInit is true.
        /// </summary>
        public csiGeneratoreCalore(csiComponent component, int index, bool bInit)
            :
            base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Imposta valori di default
        /// </summary>		
        public override void setDefault()
        {
            // The base defaults run first, and the generated name is set after them, so the base
            // call cannot overwrite the new name.
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        #endregion

        #region returning functions

        public override string objectName()
        {
            return "GeneratoreCalore";
        }
        public override string objectListName()
        {
            return "GeneratoriCalore";
        }
        public override int csiType()
        {
            return 542;
        }


        /// <summary>
        /// Restituisce il link name
        /// </summary>
        /// <returns></returns>
        public override string getLinkName()
        {
            // Connected objects store this string as their "Origine", and getImpiantoProperty and
            // OnChangeBasePoint find them by it. For example, Nome "G1" gives "Generatore.G1". If
            // the name changes, the new string no longer matches links saved under the old name.
            return "Generatore." + Nome;
        }
        public override int getIcon(int mode)
        {
            return 1089;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string ret;
            ret = objectName() + "." + Nome;
            // The Z suffix appears only in draw mode 2. It is formatted with "0.##", so 123.456
            // shows as "(Z=123.46 cm)".
            if (mode.drawmode == 2)
                ret += " (Z=" + getZ().ToString("0.##") + " cm)";
            // A second line, after CRLF, shows the type's name and its description in brackets.
            ret += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
            return ret;
        }

        public override string[] getHideProperties()
        {
            // Hides the rotX and rotY properties from the grid.
            string[] hide = {
                                "rotX"
								,"rotY"
							};
            return hide;
        }

        #endregion

        #region assignment and copy functions

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiGeneratoreCalore obj = (csiGeneratoreCalore)csiObj;
        }
        #endregion
        #region controlling functions
        /// <summary>
        /// Esegue il controllo fornendo un risultato e un messaggio
        /// </summary>
        /// <param name="mode">csiObject.checkMode</param>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // In verify mode the base check is used. In every other mode only the name is checked.
            switch (mode)
            {
                case csiObject.checkMode.verify:
                    return base.getCheck(mode);
                default:
                    // The duplicate check runs only in insert mode and comes before the empty
                    // check. For example, inserting "G1" when one element of this type is already
                    // called "G1" gives a count of 1, so the result is "Nome già utilizzato". In
                    // other modes an existing name is accepted.
                    if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                        return csiCheck.getFalse("Nome già utilizzato");
                    else if (Nome.Equals(""))
                        return csiCheck.getFalse("Nome non assegnato");
                    return csiCheck.getTrue();
            }
        }
        #endregion

        #region proprietà controllo dati
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 is changed: its columns become the semicolon-separated list
            // Nome, Pacs, UC and Stile. Every other command is returned unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Pacs;UC;Stile";
            }

            return ac;
        }
        #endregion

        #region proprietà grafiche degli oggetti
        /**
		 * ritorna un dictionary con le coppie stringa (del comando) e csiActionCommand associato
		 */
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();

            // The base may return null, so a new dictionary is created to hold the added command.
            if (commands == null) commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;

            csiTipologia tipologia = this.getTipologia();
            // The command for editing the type's parameters is added only when a type is assigned.
            // It targets that type's component and ID, not this element.
            if (tipologia != null)
            {
                ac = new csiActionCommand(tipologia.component, this);
                ac.cmd = 30;
                ac.ot_type = 208;
                ac.objID = tipologia.ID;
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.title = "Parametri tipologia";
                ac.bMultipleAction = false;

                // Commands are keyed by title, and Dictionary.Add throws if the base already has
                // an entry titled "Parametri tipologia".
                commands.Add(ac.title, ac);
            }
            return commands;
        }

        #endregion

        #region impianto
        /// <summary>
        /// Adds up a value from the objects whose "Origine" is this element. Every name other than
        /// "UCf" and "Hct" returns 0, as does "Hct" when dir is 0 or less.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double ret = 0;
            csiObject[] objs = null;
            // "UCf" is answered by asking each type-479 object for "UCc", not "UCf". For example,
            // two runs that return 3 and 5 give 8. If getObjects returns null, the result stays 0.
            if (Name.Equals("UCf"))
            {
                objs = component.getObjects(479, "Origine", this.getLinkName(), true);
                if (objs != null)
                    foreach (csiObject obj in objs)
                        ret += ((ICsiTrattoImpianto)obj).getImpiantoProperty("UCc", dir, end);
            }
            else if (Name.Equals("Hct") && dir > 0)
            {
                // "Hct" passes the same name on to each type-549 object, so each one works out its
                // own sum further along the network.
                objs = component.getObjects(549, "Origine", this.getLinkName(), true);
                if (objs != null)
                    foreach (csiObject obj in objs)
                        ret += ((ICsiElementoImpianto)obj).getImpiantoProperty(Name, dir, end);
            }

            return ret;
        }

        public point3D getImpiantoPoint()
        {
            // The element joins the plant network at its base point.
            return getBasePoint();
        }

        #endregion

        #region Alimentazione (E)
        [Description("Combustibile"),
        Category(catGenerale)]
        public string Combustibile
        {
            // This property has no setter. Each read takes the Combustibile parameter from the
            // type and passes it through setVarS.
            get { return setVarS("Combustibile", getTipologia().getParameterS("Combustibile")); }
        }

        #endregion Alimentazione (E)

        #region Parametri Acqua Calda Sanitaria (ACS) (F)

        [Description("Pressione in uscita dell'acqua calda sanitaria"),
        Category(catACS),
        SdMAttribute(core.uSdM.mca, core.uSdM.mca),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pacs
        {
            // Pacs, UC, Qo and Qn have setters, so they can be edited in the grid and are stored
            // under their own names.
            get { return getVarD("Pacs"); }
            set { setVar("Pacs", value); }
        }

        [Description("Unità di carico totali"),
        Category(catACS),
        SdMAttribute(core.uSdM.litri_sec, core.uSdM.litri_sec),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double UC
        {
            get { return getVarD("UC"); }
            set { setVar("UC", value); }
        }
        [Description("ACS richiesta"),
        Category(catACS),
        SdMAttribute(core.uSdM.litri_sec, core.uSdM.litri_sec),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }




        #endregion Parametri Acqua Calda Sanitaria (ACS) (F)

        #region Parametri Scarico fumi (F)
        [Description("Potenza massima al focolare"),
        Category(catScaricoFumi),
        SdMAttribute(core.uSdM.kW, core.uSdM.kW),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qfmax
        {
            // Parameter "Qf" index 1 gives the maximum and index 2 the minimum. The flue
            // temperatures below use "Tw" the same way.
            get { return setVarD("Qfmax", getTipologia().getParameterD("Qf", 1)); }
        }

        [Description("Potenza minima al focolare"),
        Category(catScaricoFumi),
        SdMAttribute(core.uSdM.kW, core.uSdM.kW),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qfmin
        {
            get { return setVarD("Qfmin", getTipologia().getParameterD("Qf", 2)); }
        }

        [Description("Temperatura massima di uscita dei fumi"),
        Category(catScaricoFumi),
        SdMAttribute(core.uSdM.gradoc, core.uSdM.gradoc),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Twmax
        {
            get { return setVarD("Twmax", getTipologia().getParameterD("Tw", 1)); }
        }

        [Description("Temperatura minima di uscita dei fumi"),
        Category(catScaricoFumi),
        SdMAttribute(core.uSdM.gradoc, core.uSdM.gradoc),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Twmin
        {
            get { return setVarD("Twmin", getTipologia().getParameterD("Tw", 2)); }
        }
        #endregion Parametri Scarico fumi (F)

        #region Parametri tecnici GAS
        [Description("Potenza termica nominale"),
        Category(catGAS),
        SdMAttribute(core.uSdM.kW, core.uSdM.kW),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qn
        {
            get { return getVarD("Qn"); }
            set { setVar("Qn", value); }
        }

        [System.ComponentModel.DisplayName("Pressione residua"),
        Description("Pressione residua"),
        Category(catGAS),
        SdMAttribute(core.uSdM.mbar, core.uSdM.mbar),
        TypeConverter(typeof(selneNorDoubleConverter)),
        ]
        public double Pr
        {
            // This property has only a getter, so it shows a stored value and cannot be edited in
            // the grid. The same holds for G, Q, H, Tm and Tr.
            get { return getVarD("Pr"); }
        }
        #endregion
        #region Parametri stato (G)

        [System.ComponentModel.Description("Portata totale"),
        System.ComponentModel.Category(catCalcoloRiscaldamento),
        SdMAttribute(core.uSdM.litri_h, core.uSdM.litri_h),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            get { return getVarD("G"); }
        }
        [System.ComponentModel.Description("Potenza termica servita"),
        System.ComponentModel.Category(catCalcoloRiscaldamento),
        SdMAttribute(core.uSdM.kcal_h, core.uSdM.kcal_h),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        [System.ComponentModel.Description("Perdita di carico totale"),
        System.ComponentModel.Category(catCalcoloRiscaldamento),
        SdMAttribute(core.uSdM.kPa, core.uSdM.kPa),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
        }
        [System.ComponentModel.DisplayName("Temperatura di mandata"),
        System.ComponentModel.Description("Temperatura di mandata al circuito di riscaldamento"),
        System.ComponentModel.Category(catCalcoloRiscaldamento),
        SdMAttribute(core.uSdM.grado_c, core.uSdM.grado_c),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tm
        {
            get { return getVarD("Tm"); }
        }
        [System.ComponentModel.DisplayName("Temperatura di ritorno"),
        System.ComponentModel.Description("Temperatura di ritorno dal circuito di riscaldamento"),
        System.ComponentModel.Category(catCalcoloRiscaldamento),
        SdMAttribute(core.uSdM.grado_c, core.uSdM.grado_c),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tr
        {
            get { return getVarD("Tr"); }
        }


        #endregion

        #region draw

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Moves the ends of the connected type-479 objects from fromPt to toPt. The views are
            // refreshed only when updateEstremi reports a change.
            if (csiDiramazioneImpianto.updateEstremi(component, mode, 479, this, fromPt, toPt))
                component.UpdateViews((csiObject)this, new csiRefreshMode(true, true, true), false);
        }

        #endregion

        #region base element impianto
        /// <summary>
        /// Both links return null, so this element has no next or previous element in the chain.
        /// Derived classes can override them.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext() { return null; }
        public virtual ICsiElementoImpianto getImpiantoPrevious() { return null; }
        #endregion

    }
}
