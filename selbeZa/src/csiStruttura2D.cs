/*
 * Defines a two-dimensional structure object that plugs into the component's object registry and
 * action system. registerObjects gives the component one prototype of the structure and of each of
 * the five related kinds listed there. getObject is the matching factory: it builds one of those
 * six kinds from a type code and an index and gives it a data row. getCommands appends Check and
 * Verifica to the base commands, and ExecuteAction maps an action number back to one of those
 * titles to run check or calculate as a process.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;



namespace selbeZa
{
    #region Struttura2D
    /// <summary>
    /// Only the indexed constructor runs init. The component-only constructor does not, and that is
    /// the form registerObjects uses for its prototypes.
    /// </summary>
    [Category("Struttura")]
    [Serializable()]
    [iconAttribute(icon.struttura2D)]
    [IOCAttribute(TipoOggetto.csiStruttura2D, 3236, Nome = "Struttura2D", ListName = "Strutture2D", Icon=icon.struttura2D)]
    public class csiStruttura2D : csiStruttura, ICsiViewObject
    {
        #region Costruttori
        public csiStruttura2D(csiComponent component) : base(component, 0) { }
        public csiStruttura2D(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        #endregion

        /// <summary>
        /// Every prototype is built without init. csiNodoStruttura and csiAstaStruttura are
        /// registered with the two extra strings given here.
        /// </summary>
        public static void registerObjects(csiComponent component)
        {
            component.registerObject(new csiStruttura2D(component));
            component.registerObject(new csiNodoStruttura(component), "Modelli.strutture.nodi", "Nodo.default");
            component.registerObject(new csiAstaStruttura(component), "Modelli.profilati", "IPE80");
            component.registerObject(new csiCaricoNodoStruttura(component));
            component.registerObject(new csiCaricoAstaStruttura(component));
            component.registerObject(new csiVerificaAstaStruttura(component));
        }

        /// <summary>
        /// An unknown type code returns null before any data row is made. Every recognised code
        /// gets createDataRow on the new object before it is returned. bInit reaches only the
        /// csiAstaStruttura constructor.
        /// </summary>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject csiObj;
            switch (ot_type)
            {
                case TipoOggetto.csiStruttura2D:
                    csiObj = new csiStruttura2D(component, index);
                    break;
                case TipoOggetto.csiNodoStruttura:
                    csiObj = new csiNodoStruttura(component, index);
                    break;
                case TipoOggetto.csiAstaStruttura:
                    csiObj = new csiAstaStruttura(component, index, bInit);
                    break;
                case TipoOggetto.csiCaricoNodoStruttura:
                    csiObj = new csiCaricoNodoStruttura(component, index);
                    break;
                case TipoOggetto.csiCaricoAstaStruttura:
                    csiObj = new csiCaricoAstaStruttura(component, index);
                    break;
                case TipoOggetto.csiVerificaAstaStruttura:
                    csiObj = new csiVerificaAstaStruttura(component, index);
                    break;
                default:
                    return null;
            }
            if (!ReferenceEquals(csiObj, null)) csiObj.createDataRow();
            return csiObj;
        }

        public override string objectName()
        {
            return "Struttura2D";
        }

        public override int csiType()
        {
            return TipoOggetto.csiStruttura2D;
        }

        public override int getIcon(Int32 mode)
        {
            return icon.struttura2D;
        }

        #region ICsiViewObject
        public virtual bool includiInTavola()
        {
            return false;
        }

        /// <summary>
        /// Both check and calculate return null rather than a message list. These are the delegates
        /// ExecuteAction hands to CalculateProcess for Check and Verifica.
        /// </summary>
        public virtual List<csiObjectMsgLink> check(int mode)
        {
            return null;
        }

        public virtual List<csiObjectMsgLink> calculate(int mode)
        {
            return null;
        }
        #endregion

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The new commands are numbered after the base ones. With three base commands, Check
            // gets cmd 4; because Check is added before Verifica is numbered, Verifica gets 5.
            // Titles are the dictionary keys, so a base command already titled Check or Verifica
            // would make Add throw ArgumentException.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = csiType();
            cmd.icon = icon.checkDocument;
            cmd.bDataEditView = true;
            cmd.title = "Check";
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = csiType();
            cmd.icon = icon.eseguiCalcolo;
            cmd.bDataEditView = true;
            // Only Verifica is also flagged for the CAD view.
            cmd.bCADView = true;
            cmd.title = "Verifica";
            commands.Add(cmd.title, cmd);
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt here to turn the action number into a title, so
            // getCommands must number its entries the same way on every call. The process command
            // gets the sender rather than this, and 0 is passed along with the delegate.
            string cmdName = component.getCommandKey(getCommands(), action);
            if (cmdName.Equals("Check"))
            {
                csiActionCommand thr = new csiActionCommand(component, sender);
                thr.CalculateProcess("Check struttura", new executeProcess2DelegateI(this.check), 0);
                return true;
            }
            if (cmdName.Equals("Verifica"))
            {
                csiActionCommand thr = new csiActionCommand(component, sender);
                thr.CalculateProcess("Verifica struttura", new executeProcess2DelegateI(this.calculate), 0);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #region Sottoclassi
        /// <summary>
        /// Declares an exclusive list of standard values but returns null as that list.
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
                return null;
            }
        }
        #endregion
    }

    #endregion
}
