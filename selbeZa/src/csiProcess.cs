/*
 * Represents a process record keyed by Codice, with Tipologia, Data, Descrizione, Stato and
 * Avanzamento stored through getVar/setVar. Its name, list name and icon come from static fields,
 * and set() changes them for every instance at once. Assigning Tipologia triggers
 * OnChangeTipologia, which fills an empty Codice or Descrizione from the matching csiTipologia.
 * find lets the property editor pick that Tipologia from a filtered list. The single "Attività"
 * command opens a list of objects of the type returned by getActivityType, which subclasses can
 * override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiProcess : csiObject
    {
        /// <summary>
        /// Static, so objectName, objectListName and getIcon return the same values for every
        /// instance until set() replaces them.
        /// </summary>
        public static string _objectName = "Process";
        public static string _objectListName = "Process";
        public static int _getIcon = 264;
        /// <summary>
        /// Order matters: the first entry, "iniziato", is the fallback the Stato getter passes to
        /// getCheckString, and the same array feeds the Stato drop-down.
        /// </summary>
        public static string[] _ListofStato = new string[] { "iniziato", "concluso", "sospeso" };

        /// <summary>
        /// Uses index 0 and skips init, so component.setDefault is not applied to this instance.
        /// </summary>
        public csiProcess(csiComponent component)
            : base(component, 0)
        {
        }

        public csiProcess(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiProcess(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // Runs after base.init, so component defaults are applied on top of whatever the base
            // initialised.
            component.setDefault(this);
        }


        public override string objectName()
        {
            return _objectName;
        }
        public override string objectListName()
        {
            return _objectListName;
        }
        public override int getIcon(int mode)
        {
            return _getIcon;
        }
        public override int csiType()
        {
            return coObjectType.cotProcess;
        }
        public override string getName()
        {
            return Codice;
        }
        public override string getPropKeyName()
        {
            return "Codice";
        }
        /// <summary>
        /// The duplicate check runs only in insert mode and comes first. For example, inserting
        /// Codice "P1" when a row with "P1" exists fails with "Codice già utilizzato". An empty
        /// Codice is rejected in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0)
                return csiCheck.getFalse("Codice già utilizzato");
            else
                if (Codice.Equals(""))
                    return csiCheck.getFalse("Codice non assegnato");
                else
                    return csiCheck.getTrue();
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Throws InvalidCastException if csiObj is not a csiProcess. Assigning Tipologia runs
            // OnChangeTipologia, which may fill an empty Codice or Descrizione.
            csiProcess c = (csiProcess)csiObj;
            Tipologia = c.Tipologia;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tipologia"))
            {
                // The filter keeps tipologie whose Categoria starts with the current list name.
                // With the default name the filter is "Categoria Like 'Process%'".
                csiTipologia c = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", coObjectType.cotTipologia, "Categoria Like '"+objectListName()+"%'", true, component.getCmpArchivio("tipologie"), false);
                if (!Object.Equals(c, null))
                    return c.Nome;
                // Returning "" when nothing is selected clears Tipologia; every other variable
                // keeps its current value.
                return "";
            }
            else
                return value;
        }
        /// <summary>
        /// ExecuteAction uses this as the object type of the activity list, so a subclass can
        /// redirect the "Attività" command to another type.
        /// </summary>
        public virtual int getActivityType()
        {
            return coObjectType.cotActivity;
        }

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
                // The list is exclusive, so Stato can be chosen only from _ListofStato. Other
                // properties get null, meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("Stato"))
                    return new StandardValuesCollection(_ListofStato);
                else
                    return null;
            }
        }

        /// <summary>
        /// Affects all csiProcess instances, because the three fields are static.
        /// </summary>
        public static void set(string oname, string olistname, int icon)
        {
            _objectName = oname;
            _objectListName = olistname;
            _getIcon = icon;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // Count is 0 here, so the only command gets cmd 1. ExecuteAction finds it again by
            // title through getCommandKey.
            ac.cmd = commands.Count + 1;
            ac.title = "Attività";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 264;
            commands.Add(ac.title, ac);
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string scmd = component.getCommandKey(getCommands(), action);
            if (scmd.Equals("Attività"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                // Builds a separate List command instead of reusing the one from getCommands; the
                // component's handler opens the list of type getActivityType().
                ac.cmd = (int)csiActionCommand.eAction.List;
                ac.ot_type = getActivityType();
                ac.title = "Attività";
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = 85;
                component.handleCommand(ac);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public virtual void OnChangeTipologia()
        {
            // Runs on every Tipologia assignment. It fills only empty fields, so a Codice or
            // Descrizione typed by the user is never overwritten.
            if (!Tipologia.Equals(""))
            {
                csiTipologia t = component.getTipologia(Tipologia, true);
                if (!Object.Equals(t, null))
                {
                    if (Codice.Equals(""))
                        Codice = t.Nome;
                    if (Descrizione.Equals(""))
                        Descrizione = t.Descrizione;
                }
            }
        }

        [Description("Codice"), Category("A) Generale"), Position(1, 1)]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Tipologia dell'attività"), Category("A) Generale"), Position(2,2)]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); OnChangeTipologia(); }
        }
        [Position(3,3), Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Data"), Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [Description("Descrizione"),
            Category("A) Generale"),
            Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
             TypeConverter(typeof(edsMultilineStringConverter)),
             Position(4,4)
            ]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Stato"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), Position(5, 5),
         RefKey(1, "iniziato;concluso;sospeso")]
        public string Stato
        {
            // Falls back to "iniziato" through getCheckString.
            get { return getCheckString("Stato", _ListofStato[0]); }
            set { setVar("Stato", value); }
        }

        [Description("Avanzamento [%]"), Category("A) Generale"), Position(6, 6)]
        public double Avanzamento
        {
            get { return getVarD("Avanzamento"); }
            set
            {
                setVar("Avanzamento", value);
            }
        }
    }
}
