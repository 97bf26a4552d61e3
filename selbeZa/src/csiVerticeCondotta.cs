/*
 * Models a pipeline vertex whose values live in the base class's named-variable store. Each
 * property reads through getVarS or getVarD and writes through setVar under a string key equal to
 * its own name. getCommands publishes three commands numbered 1 to 3, checkActionCommand may set
 * the result columns for command 1, and ExecuteAction dispatches on the same numbers after the
 * base class has had first claim. The variable keys must stay in step with the column lists and
 * the compare list, since both refer to the values only by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    public class csiVerticeCondotta : csiVertice
    {
        public csiVerticeCondotta(csiComponent component) : base(component)
        {
        }

        public csiVerticeCondotta(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVerticeCondotta(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "VerticeCondotta";
        }

        /// <summary>
        /// Returns the type code that getCommands stamps into each command's ot_type.
        /// </summary>
        public override int csiType()
        {
            return 155;
        }

        public override int getIcon(int mode)
        {
            return 460;
        }


        public override string[] getHideProperties()
        {
            // Copies the base list so the base array is left untouched, then appends this vertex's
            // hidden names; no de-duplication is done, so a name the base already hides would
            // appear twice.
            List<string> asHpOrig = new List<string>(base.getHideProperties());
            asHpOrig.AddRange(new string[] { "Stile", "X2", "Y2", "rotZ", "XLog", "YLog", "ZLog" });
            return asHpOrig.ToArray();
        }

        public override string[] getConfigurationParametersForCompare()
        {
            // Only the keys H and Pc are offered for comparison, and they must match the keys used
            // by the H and Pc getters.
            return new string[] { "H", "Pc" };
        }

        /// <summary>
        /// The key string must be the same in the getter, the setter and the column lists in
        /// checkActionCommand, otherwise the value is read, written and shown under different
        /// names.
        /// </summary>
        [DescriptionAttribute("Codice")]
        [CategoryAttribute("B) Posizione")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        [DescriptionAttribute("Eventuale pozzetto associato")]
        [CategoryAttribute("B) Posizione")]
        public string Pozzetto
        {
            get { return getVarS("Pozzetto"); }
            set { setVar("Pozzetto", value); }
        }

        [DescriptionAttribute("Quota del terreno")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double qt
        {
            get { return getVarD("qt"); }
            set { setVar("qt", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DescriptionAttribute("Affondamento della condotta")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(4, 4, 4)]
        public double zf
        {
            get { return getVarD("zf"); }
            set { setVar("zf", value); }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DescriptionAttribute("Quota piezometrica")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }


        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DescriptionAttribute("Pressione sul terreno")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pt
        {
            get { return getVarD("Pt"); }
            set { setVar("Pt", value); }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DescriptionAttribute("Pressione sulla condotta")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pc
        {
            get { return getVarD("Pc"); }
            set { setVar("Pc", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [DescriptionAttribute("Portata")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [DescriptionAttribute("Informazioni sul vertice")]
        [CategoryAttribute("B) Posizione")]
        public string Info
        {
            get { return getVarS("Info"); }
            set { setVar("Info", value); }
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base may return null, in which case a fresh dictionary is started. Commands are
            // keyed by title, so a base command with one of these titles would make Add throw
            // ArgumentException.
            Dictionary<string, csiActionCommand> coms = base.getCommands();
            if (Object.Equals(coms, null)) coms = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;
            // The cmd numbers 1, 2 and 3 set here are the same values ExecuteAction and
            // checkActionCommand test for, so renumbering one side requires renumbering the other.
            cmd = new csiActionCommand(this.component, this);
            cmd.bSend2obj = true;
            cmd.cmd = 1;
            cmd.bRefreshView = false;
            cmd.bDataListView = true;
            cmd.icon = 1087;
            cmd.ot_type = this.csiType();
            cmd.title = "Ricalcola vertici";
            coms.Add(cmd.title, cmd);

            cmd = new csiActionCommand(this.component, this);
            cmd.bSend2obj = true;
            cmd.cmd = 2;
            cmd.bRefreshView = false;
            cmd.bDataListView = true;
            cmd.icon = 1020;
            cmd.ot_type = this.csiType();
            cmd.title = "Visualizza condotta";
            // Commands 2 and 3 set bMultipleAction to false, while command 1 keeps whatever the
            // constructor leaves.
            cmd.bMultipleAction = false;
            coms.Add(cmd.title, cmd);

            cmd = new csiActionCommand(this.component, this);
            cmd.bSend2obj = true;
            cmd.cmd = 3;
            cmd.bRefreshView = false;
            cmd.bDataListView = true;
            cmd.icon = 10;
            cmd.ot_type = this.csiType();
            cmd.title = "Localizza condotta";
            cmd.bMultipleAction = false;
            coms.Add(cmd.title, cmd);
            return coms;
        }
        

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 gets columns. Mode 1 lists position, head, flow and info, and mode 2
            // adds the pressures Pt and Pc. Any other mode or command keeps its incoming columns,
            // and the same instance is returned.
            if (ac.cmd == 1)
            {
                if (ac.mode == 1)
                    ac.columns = "Nome;Pozzetto;Codice;qt;zf;H;Q;Info";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Pozzetto;Codice;qt;zf;H;Pt;Pc;Q;Info";
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // If the base reports true, none of this class's branches run, even when the action
            // number matches one of them.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            else if (action == 1)
            {
                // Action 1 hands vertex regeneration to component.makeVertex and reports the
                // action as handled.
                this.component.makeVertex();
                return true;
            }
            else if (action == 2)
            {

                // Searches objects of type 124 for one whose Nome equals this vertex's getNomeElem
                // value; when none is found the branch does nothing.
                csiObject La_condotta = component.getObject(124, "Nome", this.getNomeElem());
                if (!Object.Equals(La_condotta, null))
                {
                    csiActionCommand a = new csiActionCommand(this.component, this);
                    // Opens the found object for editing, passing its own type and ID.
                    a.EditObject(La_condotta.csiType(), La_condotta.ID, "", false);
                }
            }
            else if (action == 3)
            {
                csiObject La_condotta = component.getObject(124, "Nome", this.getNomeElem());
                if (!Object.Equals(La_condotta, null))
                {
                    // Builds a command with cmd 17 and cmd_cad 15 aimed at the found object's type
                    // and ID, then passes it to the component's handleCommand.
                    csiActionCommand a = new csiActionCommand(component, this);
                    a.cmd = 17;
                    a.cmd_cad = 15;
                    a.ot_type = La_condotta.csiType();
                    a.objID = La_condotta.ID;
                    this.component.handleCommand(a);
                }
            }
            // Actions 2 and 3 reach this line as well as unknown actions, so callers receive false
            // for all of them.
            return false;
        }
    }

}
