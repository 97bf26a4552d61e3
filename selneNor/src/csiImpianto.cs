/*
 * Holds the single plant object of a network model: its name, description and calculated flag,
 * which are stored as named variables through the base class accessors. getCommands adds
 * Properties, Check, Verify, Draw and 3D Draw entries to the inherited command list. ExecuteAction
 * rebuilds that list to turn an action number back into a title, and runs check or calculate as a
 * background process. draw renders the child objects only in 3D mode. getResult copies values from
 * condition records into properties of other objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// Only one instance may exist (isSingle), and it takes part in child insertion only in draw
    /// mode 4.
    /// </summary>
    public class csiImpianto: csiDistributionSystem
    {
        /// <summary>
        /// Category shared by the Nome and Descrizione property attributes, so both appear in the
        /// same property grid group.
        /// </summary>
        public const string catGenerale = "A) Generale";

        /// <summary>
        /// Uses index 0, the default entry in the component's node and parameter lists.
        /// </summary>
        public csiImpianto(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="index">Indice di accesso alla lista di nodi e parametri del componente (0=default)</param>
        public csiImpianto(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// The base defaults are applied first, so the generated name is not overwritten by them.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(),"");
        }

        public override void init()
        {
            base.init();
            // A name is generated only when none is stored, so objects that already have a name
            // keep it.
            if (Nome.Equals("")) Nome = component.getNextName(csiType(), "");
        }

		/// <summary>
		/// Nome dell'oggetto
		/// </summary>
		public override string objectName()
        {
            return "Impianto";
        }

        public override string objectListName()
        {
            return "Impianti";
        }

        /// <summary>
        /// Ritorna l'identificatore univoco del tipo oggetto
        /// </summary>
        public override int csiType()
        {
            // This type code is also used as ot_type in every command and as the key for
            // getAccessObject in draw.
            return 800;
        }

        /// <summary>
        /// Ritorna true se può esistere soltanto un oggetto
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        public override bool isInsertChildren(int drawmode)
        {
            return drawmode==4;
        }

        /// <summary>
        ///Formatta le coordinate sul curosre
        /// </summary>
        public override string getLabelCoords(csiDrawMode mode, double x, double y)
        {
            // Mode 4 shows coordinates with up to two decimals, so x=3.14159, y=2.0 gives
            // "3.14,2"; every other mode shows no label.
            if (mode.drawmode==4) return x.ToString("0.##") + "," + y.ToString("0.##");
            return "";
        }

        /// <summary>
        /// The base version returns null, meaning no messages; overrides supply the real
        /// verification, which ExecuteAction runs for "Verifica".
        /// </summary>
        public virtual List<csiObjectMsgLink> calculate(int mode)
        {
            return null;
        }

        /// <summary>
        /// The base version also returns null; ExecuteAction runs it for "Check".
        /// </summary>
        public virtual List<csiObjectMsgLink> check(int mode)
        {
            return null;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Titles are the dictionary keys, and Add throws if the inherited list already has the
            // same title.
            Dictionary<string,csiActionCommand> lst = base.getCommands();
            csiActionCommand act = new csiActionCommand(component, this);
            act.cmd = 6;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Proprietà";
            act.icon = 14;
            act.bCADView = true;
            act.bDataListView = true;
            lst.Add(act.title, act);
            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            // The number is derived from the current count, so it depends on the base list; with 2
            // inherited commands, Proprietà makes 3, Check gets 4 and Verifica later gets 5.
            act.cmd = lst.Count + 1;
            act.ot_type =  csiType();
            act.icon = 1135;
            act.bDataEditView = true;
            act.bCADView = true;
            act.title = "Check";
            lst.Add(act.title, act);
            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            act.cmd = lst.Count + 1;
            act.ot_type =  csiType();
            act.icon = 1055;
            act.bDataEditView = true;
            act.bCADView = true;
            act.title = "Verifica";
            lst.Add(act.title, act);
            act = new csiActionCommand(component, this);
            act.cmd = 5;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Disegna";
            act.drawmode = 4;
            act.icon = 1058;
            act.bDataEditView = true;
            lst.Add(act.title, act);
            act = new csiActionCommand(component, this);
            act.cmd = 5;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Disegna 3D";
            act.drawmode = 1;
            act.icon = 413;
            act.bDataEditView = true;
            lst.Add(act.title, act);
            return lst;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The list is rebuilt so the computed Check and Verifica numbers match the ones issued
            // when the commands were shown.
            string tag = component.getCommandKey(getCommands(), action);
            if (tag.Equals("Check"))
            {
                csiActionCommand act = new csiActionCommand(component, sender);
                // The process runs with mode 0 and reports the message list returned by the
                // delegate.
                act.CalculateProcess("Check impianto", new executeProcess2DelegateI(check), 0);
                return true;
            }
            else if (tag.Equals("Verifica"))
            {
                csiActionCommand act = new csiActionCommand(component, sender);
                act.CalculateProcess("Verifica impianto", new executeProcess2DelegateI(calculate), 0);
                return true;
            }
            // Any action that is neither Check nor Verifica falls through to the base class, which
            // includes Proprietà and both draw commands.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public virtual void resetCalcolo()
        {
            // Only the flag is cleared; overrides can drop stored results as well.
            Calcolato = false;
        }

        public void getResult(string cond)
        {
            // Records of type 244 whose Condizione matches cond are processed, and a null result
            // is skipped.
            csiObject[] objs = component.getObjects(244, "Condizione", cond);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    // Link names the target object; records whose target cannot be found are
                    // ignored.
                    csiObject var = csiObjectLink.getCsiObjectByName(component, obj.Link);
                    if (var != null)
                    {
                        string nm = obj.getVarS("var");
                        int pos = 0;
                        // The index suffix is stripped from the variable name, and pos is set to
                        // the array position.
                        nm = nm.getIndexVarArray(out pos);
                        Type tt = var.getPropertyType(nm);
                        if (tt != null)
                        {
                            // The value is stored as a double or an array element by property
                            // type; a Double[] with pos 0 and any other type get the raw string.
                            if (tt.Name.Equals("Double")) var.setVarD(nm, obj.getVarD("value"));
                            else if (tt.Name.Equals("Double[]") && pos > 0) var.setVarDA(nm,pos,obj.getVarD("value"));
                            else var.setVar(nm, obj.getVarS("value"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chiave primaria: identificativo univoco dell'impianto
        /// </summary>
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A name that fails the primary key check is not stored; the key message is shown and
            // the old name stays.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        [Description("Descrizione dell'impianto")]
        [Category(catGenerale)]
        [Position(2, 2, 2)]
        [Editor(typeof(selneNor.edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Hidden from the property grid; set by calculation code and cleared by resetCalcolo.
        /// </summary>
        [Browsable(false)]
        public bool Calcolato
        {
            get { return getVarB("Calcolato"); }
            set { setVar("Calcolato", value); }
        }

        /// <summary>
        /// Empty hook for subclasses; draw does not call it.
        /// </summary>
        public virtual void drawSchema(csiDrawMode mode)
        {
        }

        public override void draw(csiDrawMode mode)
        {
            // Only 3D mode draws anything, and only when children are requested; the plant itself
            // draws nothing.
            if (mode.drawmode == 1)
            {
                if (mode.bShowChildreen)
                {
                    List<csiObjectAccess> lst = component.getAccessObject(csiType());
                    if (!object.Equals(lst, null))
                    {
                        for (int i = 1; i <= lst.Count; i++)
                        {
                            csiObjectAccess acc = lst[i - 1];
                            if (!acc.bDrawShow && mode.drawmode == 0) continue;
                            if (!acc.bDraw3DShow && mode.drawmode == 1) continue;
                            // Objects are read with 1-based indices up to the type's data count.
                            for (int j = 1; j <= component.getDataCount(acc.ot_type); j++)
                            {
                                csiObject obj = component.getObject(acc.ot_type, j);
                                mode.cadView.changeLayer(obj.objectListName());
                                // Each child gets its own mode carrying the children and container
                                // flags of its access entry, so nested drawing follows those
                                // settings.
                                csiDrawMode newmode = new csiDrawMode(mode.cadView, mode.drawmode, acc.bShowChildreen, acc.bShowContainer);
                                obj.draw(newmode);
                            }
                            
                        }
                    }
                }
            }
        }
    }
}
