/*
 * Root object of a timber floor design project. registerObjects adds a prototype for each object
 * kind the project uses, and getObject rebuilds a stored object from its type code and creates its
 * data row. init() calls updateAnagrafica, rebuilds the shared list of calculation schemes and
 * seeds three NTC 2018 tables (2.5.I, 2.6.I, 4.4.III) while they are still empty. The tables are
 * kept as serialised strings and edited through data-sheet commands that getCommands adds and
 * ExecuteAction handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

using selneNor.Common;
using selneNor.SAP2000;
using selneNor.NTC;
using selviRen;

namespace selneNor
{
    public class zenlelixProgettoSolaioLegno : zenlelixObject
    {

        public zenlelixProgettoSolaioLegno(zenlelixComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Runs init(), unlike the single-argument form that registerObjects uses for this class.
        /// </summary>
        public zenlelixProgettoSolaioLegno(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();

            component.updateAnagrafica("Nominativo", false);
            // The scheme list is static and shared by every instance. It is refilled with type
            // 579, the code getObject maps to zenlelixSezioneSolaioLegno, reading the Nome field.
            _ListofSchema = component.fillStringList(_ListofSchema, 579, "Nome", true);
            // Each table is seeded only when its stored string is empty or 0. getTable...("")
            // builds the default table and getData... serialises it back, so tables a user edited
            // survive later init() calls.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals(""))
                tab2_5_I = selviRen.NTC18.getDataTab2_5_I(selviRen.NTC18.getTableTab2_5_I(""));

            if (tab2_6_I.Equals("0") || tab2_6_I.Equals(""))
                tab2_6_I = selviRen.NTC18.getDataTab2_6_I(selviRen.NTC18.getTableTab2_6_I(""));

            if (tab4_4_III.Equals("0") || tab4_4_III.Equals(""))
                tab4_4_III = selviRen.NTC18.getDataTab4_4_III(selviRen.NTC18.getTableTab4_4_III(""));
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Registers one prototype per object kind, built with the one-argument constructors; for
        /// this class that form skips init().
        /// </summary>
        public static void registerObjects(zenlelixComponent component)
        {

            component.registerObject(new zenlelixProgettoSolaioLegno(component));
            component.registerObject(new zenlelixResistenzaFuocoSolaioLegno(component));
            component.registerObject(new zenlelixCarico(component));
            component.registerObject(new zenlelixCaricoElementare(component));

            component.registerObject(new zenlelixSezioneSolaioLegno(component));

            component.registerObject(new zenlelixSezioneCalcoloSolaioLC(component));


            component.registerObject(new zenlelixSezioneVerificaSolaioLC(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioLCSLU(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioLCSLE(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioLegnoFUOCO(component));
            component.registerObject(new zenlelixTrattoSezioneSolaio(component));
            component.registerObject(new selviRenAzioniVento(component));
            component.registerObject(new selviRenAzioniSisma(component));
            component.registerObject(new selviRenAzioniNeve(component));

        }

        //Per il polimorfismo
        public static zenlelixObject getObject(selneNor.zenlelixComponent component, int ot_type, int index, bool bInit)
        {
            // Maps a stored type code to a new instance. Only the section and fire-resistance
            // classes receive bInit; the others get just the component and index.
            zenlelixObject tmp;
            switch (ot_type)
            {
                case 3246:
                    tmp = new zenlelixResistenzaFuocoSolaioLegno(component, index, bInit);
                    break;
                case 579:
                    tmp = new zenlelixSezioneSolaioLegno(component, index, bInit);
                    break;
                case 626:
                    tmp = new zenlelixSezioneCalcoloSolaioLegno(component, index, bInit);
                    break;
                case 633:
                    tmp = new zenlelixSezioneVerificaSolaioLegno(component, index, bInit);
                    break;
                case 636:
                    tmp = new zenlelixSezioneVerificaSolaioLegnoSLU(component, index, bInit);
                    break;
                case 635:
                    tmp = new zenlelixSezioneVerificaSolaioLegnoSLE(component, index, bInit);
                    break;
                case 593:
                    tmp = new zenlelixSezioneVerificaSolaioLegnoFUOCO(component, index, bInit);
                    break;
                case 462:
                    tmp = new zenlelixTrattoSezioneSolaio(component, index);
                    break;
                case 3273:
                    tmp = new selviRenAzioniVento(component, index);
                    break;
                case 3275:
                    tmp = new selviRenAzioniSisma(component, index);
                    break;
                case 3274:
                    tmp = new selviRenAzioniNeve(component, index);
                    break;

                case 136:
                    tmp = new zenlelixCarico(component, index);
                    break;
                case 199:
                    tmp = new zenlelixCaricoElementare(component, index);
                    break;

                // An unknown code returns null at once, so createDataRow runs only for an object
                // that was built.
                default:
                    return null;

            }
            if (!Object.Equals(tmp, null))
                tmp.createDataRow();
            return tmp;
        }

        #region OBJECT PROPERTY


        public override string objectName()
        {
            return "ProgettoSolaioLegno";
        }

        public const string catCalcolo = "D) Calcolo";

        public override int zenlelixType()
        {
            return 3207;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        /// <summary>
        /// Single-entry lists: the read-only TipoSolaio and the Normativa drop-down each have one
        /// allowed value.
        /// </summary>
        public static string[] _ListofTipoSolaio = { "Legno" };
        public static string[] _ListofTipoNormativa = { "NTC18-Stati limite" };


        /// <summary>
        /// Static and filled by init(), so every instance shares the same scheme names.
        /// </summary>
        public static string[] _ListofSchema = null;


        #endregion

        #region OBJECT COMMANDS

        /// <summary>
        /// Adds four or five commands to the base set, keyed by title. Each coefficient command
        /// gets an id equal to the dictionary count plus one when it is added, and ExecuteAction
        /// later recognises it by words in its title. Example: with no base commands, Dati progetto
        /// goes in first and the three coefficient commands get ids 2, 3 and 4. A base command with
        /// the same title would make Add throw.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> res = base.getCommands();
            if (Object.Equals(res, null))
                res = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand asd = new zenlelixActionCommand(component, this);
            // Opens a data tree view (type 3131, object id 1) rather than a data sheet.
            asd.cmd = (int)zenlelixActionType.DATATREEVIEW;
            asd.ot_type = 3131;
            asd.objID = 1;
            asd.icon = 35;
            asd.title = "Dati progetto";
            asd.bDataTreeView = false;
            asd.bDataEditView = true;
            res.Add(asd.title, asd);

            asd = new zenlelixActionCommand(component, this);
            asd.cmd = res.Count + 1;
            asd.bSend2obj = true;
            asd.bDataTreeView = false;
            asd.bDataEditView = true;
            asd.icon = 1037;
            asd.title = "Coefficienti di sicurezza azioni";
            res.Add(asd.title, asd);

            asd = new zenlelixActionCommand(component, this);
            asd.cmd = res.Count + 1;
            asd.bSend2obj = true;
            asd.bDataTreeView = false;
            asd.bDataEditView = true;
            asd.icon = 1037;
            asd.title = "Coefficienti di sicurezza combinazioni";
            res.Add(asd.title, asd);

            asd = new zenlelixActionCommand(component, this);
            asd.cmd = res.Count + 1;
            asd.bSend2obj = true;
            asd.bDataTreeView = false;
            asd.bDataEditView = true;
            asd.icon = 1037;
            asd.title = "Coefficienti di sicurezza materiali";
            res.Add(asd.title, asd);

            // The BIM entry appears only when the BIM flag is set for this object.
            if (zenlelixActionCommand.CheckFlag(component, this, "BIM", false))
            {
                asd = new zenlelixActionCommand(component, this);
                asd.cmd = (int)zenlelixActionType.DATATREEVIEW;
                asd.ot_type = 299;
                asd.objID = 1;
                asd.icon = 1291;
                asd.title = "BIM";
                asd.bDataTreeView = false;
                asd.bDataEditView = true;
                res.Add(asd.title, asd);
            }
            return res;

        }

        public override bool ExecuteAction(System.Object sender, int action, int param1, int param2, string param3)
        {
            // Resolves the action id to a command title and dispatches on words in it. The
            // combinazioni test must come first, because combinazioni itself contains azioni and
            // would otherwise open table 2.6.I.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Contains("combinazioni"))
            {
                // Each branch loads the stored string into a DataTable and shows it. The table is
                // written back only when ShowDataSheet returns true, so a false result leaves the
                // stored string unchanged. The branch returns true even when the table is null.
                DataTable dt = selviRen.NTC18.getTableTab2_5_I(tab2_5_I);
                if (dt != null)
                    if (zenlelixActionCommand.ShowDataSheet(component, this, "tab 2.5.I", dt))
                    { tab2_5_I = selviRen.NTC18.getDataTab2_5_I(dt); }
                return true;
            }
            else
                if (key.Contains("azioni"))
                {
                    DataTable dt = selviRen.NTC18.getTableTab2_6_I(tab2_6_I);
                    if (dt != null)
                        if (zenlelixActionCommand.ShowDataSheet(component, this, "tab 2.6.I", dt))
                        { tab2_6_I = selviRen.NTC18.getDataTab2_6_I(dt); }
                    return true;
                }
                else
                    if (key.Contains("materiali"))
                    {
                        DataTable dt = selviRen.NTC18.getTableTab4_4_III(tab4_4_III);
                        if (dt != null)
                        {
                            // Column layout option passed only for table 4.4.III; the other two
                            // sheets use the default call.
                            string[] col = new string[] { "WIDTH_COL=1;100" };
                            if (zenlelixActionCommand.ShowDataSheet(component, this, "tab 4.4.III", dt, col))
                                tab4_4_III = selviRen.NTC18.getDataTab4_4_III(dt);
                        }
                        return true;
                    }

                    else
                        return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        #endregion

        #region PROPERTIES

        [Description("Tipo di solaio"),
         DisplayName("Tipo di solaio"),
        Category("A) Generale"),
        TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio
        {
            get
            {
                // Has no setter: each read stores and returns the only allowed type from the
                // single-entry list.
                return setVarS("TipoSolaio", _ListofTipoSolaio[0]);
            }
        }

        [Description("Schema di calcolo"),
        Category(catCalcolo),
        TypeConverter(typeof(objStringConverter))]
        public string Schema
        {
            get
            {
                // Defaults to the first scheme name that init() put in the static list.
                return getCheckString("Schema", _ListofSchema[0]);
            }
            set
            {
                setVar("Schema", value);
            }
        }

        [Description("Normativa di calcolo"),
        Category("A) Generale"),
        TypeConverter(typeof(objStringConverter))]
        public string Normativa
        {
            get
            {
                return getCheckString("Normativa", _ListofTipoNormativa[0]);
            }
            set
            {
                setVar("Normativa", value);
            }
        }

        // TABELLE NTC 2018

        [Browsable(false)]
        public string tab2_5_I
        {
            // Hidden from the grid; holds table 2.5.I as the string that getDataTab2_5_I produces
            // and getTableTab2_5_I reads back.
            get
            {
                return getVarS("tab2_5_I");
            }
            set
            {
                setVar("tab2_5_I", value);
            }
        }

        [Browsable(false)]
        public string tab2_6_I
        {
            get
            {
                // Table 2.6.I, stored and read back the same way.
                return getVarS("tab2_6_I");
            }
            set
            {
                setVar("tab2_6_I", value);
            }
        }

        [Browsable(false)]
        public string tab4_4_III
        {
            get
            {
                // Table 4.4.III, stored and read back the same way.
                return getVarS("tab4_4_III");
            }
            set
            {
                setVar("tab4_4_III", value);
            }
        }

        [Browsable(false)]
        public double gammaMat
        {
            // Hidden read-only accessors over stored variables; this class only reads the gamma
            // values.
            get
            {
                return getVarD("gammaMat");
            }
        }

        [Browsable(false)]
        public double gammaG1
        {
            get
            {
                return getVarD("gammaG1");
            }
        }

        [Browsable(false)]
        public double gammaG2
        {
            get
            {
                return getVarD("gammaG2");
            }
        }

        [Browsable(false)]
        public double gammaQ
        {
            get
            {
                return getVarD("gammaQ");
            }
        }



        #endregion

        #region PROPERTY GRID CLASSES

        /// <summary>
        /// Drop-down converter for this class's string properties, chosen by property name.
        /// Progettista and Committente get the shared zenlelixComponent._ListofAnagrafica list, and
        /// any other name returns null.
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
                if (context.PropertyDescriptor.Name.Equals("Normativa")) return new TypeConverter.StandardValuesCollection(_ListofTipoNormativa);
                else if (context.PropertyDescriptor.Name.Equals("TipoSolaio")) return new TypeConverter.StandardValuesCollection(_ListofTipoSolaio);
                else if (context.PropertyDescriptor.Name.Equals("Schema")) return new TypeConverter.StandardValuesCollection(_ListofSchema);
                else if (context.PropertyDescriptor.Name.Equals("Progettista")) return new TypeConverter.StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Committente")) return new TypeConverter.StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
                else return null;
            }
        }

        #endregion
    }

}
