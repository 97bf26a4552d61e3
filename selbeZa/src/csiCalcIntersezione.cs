/*
 * Holds two known points A and B, the readings BAP and ABP and a point P, all kept in the base
 * object's named-variable store under their property names. init can prefill A, B and P from the
 * current selection of topographic points. The Aggiorna action reloads A and B from the
 * component's points of the same names. The Disegna command, offered only when a CAD view is
 * associated, pushes A, B and P into the component's points and redraws them. This class defines
 * no recalc of its own; csiCalcHansen writes P in its recalc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcIntersezione : csiCalcObject
    {
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so nothing is taken from
        /// the selection.
        /// </summary>
        public csiCalcIntersezione(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcIntersezione(csiComponent component, int index) : base(component, index)
        {
            // init is virtual, so a subclass's override runs from this call, before that
            // subclass's constructor body.
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            // The selection is consulted only after base.init and only when a CAD view is
            // associated with this object's type code, which comes from the most derived csiType.
            base.init();
            // recuperare eventuali punti di topologia nel caso ci sia una selezione
            if (!object.Equals(component.getAssociateCADView(this.csiType()), null))
            {
                // With an empty "c$" selection nothing changes, and A, B and P keep their stored
                // values.
                int nSel = component.getCountSelection("c$");
                if (nSel > 0)
                {
                    // The first three entries map in order to A, B and P. Each slot is checked for
                    // length, null and the topographic point type before its Nome, X and Y are
                    // copied, so two selected points fill A and B and leave P as it was.
                    csiObject[] obj = component.getSelectionObjects("c$", csiPuntoTopografico.CSI_TYPE);
                    if (!object.Equals(obj, null))
                    {
                        if (obj.Length > 0 && !object.Equals(obj[0],null) && obj[0].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            NomeA = obj[0].getVarS("Nome");
                            EstA = obj[0].getVarD("X");
                            NordA = obj[0].getVarD("Y");
                        }
                        if (obj.Length > 1 && !object.Equals(obj[1], null) && obj[1].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            NomeB = obj[1].getVarS("Nome");
                            EstB = obj[1].getVarD("X");
                            NordB = obj[1].getVarD("Y");
                        }
                        if (obj.Length > 2 && !object.Equals(obj[2], null) && obj[2].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            NomeP = obj[2].getVarS("Nome");
                            EstP = obj[2].getVarD("X");
                            NordP = obj[2].getVarD("Y");
                        }
                    }
                }
            }
        }

        public override int getIcon(int mode)
        {
            return 1154;
        }

        /// <summary>
        /// The letter prefixes on the category texts give the property groups a fixed order when
        /// they are listed by name.
        /// </summary>
        private const string catPuntoA = "B) Punto A";
        private const string catPuntoB = "C) Punto B";
        /// <summary>
        /// NomeA is the key that Draw and the Aggiorna action use to find A among the component's
        /// topographic points; the setters in this class store any value without a range check.
        /// </summary>
        [DisplayName("Nome"), Description("Nome del punto A"), Category(catPuntoA)]
        public string NomeA
        {
            get
            {
                return getVarS("NomeA");
            }
            set
            {
                setVar("NomeA", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), DisplayName("Est/X"), Description("Coordinata Est/X del punto A"), Category(catPuntoA)]
        public double EstA
        {
            get
            {
                return getVarD("EstA");
            }
            set
            {
                setVar("EstA", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del punto A"), Category(catPuntoA)]
        public double NordA
        {
            get
            {
                return getVarD("NordA");
            }
            set
            {
                setVar("NordA", value);
            }
        }
        [DisplayName("Nome"), Description("Nome del punto B"), Category(catPuntoB)]
        public string NomeB
        {
            get
            {
                return getVarS("NomeB");
            }
            set
            {
                setVar("NomeB", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), DisplayName("Est/X"), Description("Coordinata Est/X del punto B"), Category(catPuntoB)]
        public double EstB
        {
            get
            {
                return getVarD("EstB");
            }
            set
            {
                setVar("EstB", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del punto B"), Category(catPuntoB)]
        public double NordB
        {
            get
            {
                return getVarD("NordB");
            }
            set
            {
                setVar("NordB", value);
            }
        }
        private const string catLetture = "E) Letture";
        /// <summary>
        /// BAP and ABP are stored readings in the uSdM.grado_c unit; no code in this class computes
        /// with them, and csiCalcHansen hides them.
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c), Category(catLetture), DisplayName("Angolo BAP"), Description("Lettura dell'angolo BAP")]
        public double BAP
        {
            get
            {
                return getVarD("BAP");
            }
            set
            {
                setVar("BAP", value);
            }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), Category(catLetture), DisplayName("Angolo ABP"), Description("Lettura dell'angolo ABP")]

        public double ABP
        {
            get
            {
                return getVarD("ABP");
            }
            set
            {
                setVar("ABP", value);
            }
        }
        private const string catPuntoP = "F) Punto calcolato";
        /// <summary>
        /// P's name decides which component point Draw creates or moves for the calculated point.
        /// </summary>
        [DisplayName("Nome"), Description("Nome da assegnare al punto calcolato"), Category(catPuntoP)]
        public string NomeP
        {
            get
            {
                return getVarS("NomeP");
            }
            set
            {
                setVar("NomeP", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), DisplayName("Est/X"), Description("Coordinata Est/X del punto P"), Category(catPuntoP)]
        public double EstP
        {
            get
            {
                return getVarD("EstP");
            }
            set
            {
                setVar("EstP", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del punto P"), Category(catPuntoP)]
        public double NordP
        {
            get
            {
                return getVarD("NordP");
            }
            set
            {
                setVar("NordP", value);
            }
        }
        
        private const string catDisegno = "K) Disegno";
        /// <summary>
        /// Stored through getVarB and setVarB rather than setVar; Draw tests it after redrawing the
        /// points.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Linee di costruzione"), Description("Disegna le linee di costruzione"), Category(catDisegno)]
        public bool LineeCostruzione
        {
            get
            {
                return getVarB("LineeCostruzione");
            }
            set
            {
                setVarB("LineeCostruzione", value);
            }
        }
  
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            // When the base returns null, an empty dictionary is used instead, so the Disegna
            // entry can still be added.
            if (object.Equals(dict, null)) dict = new Dictionary<string, csiActionCommand>();

            // Disegna is offered only when a CAD view is associated. It is numbered one past the
            // existing count, so after two base commands it gets 3, and it is keyed by its title,
            // the text ExecuteAction matches.
            if (!object.Equals(component.getAssociateCADView(csiType()), null))
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = dict.Count + 1;
                cmd.icon = 1058;
                cmd.ot_type = csiType();
                cmd.title = "Disegna";
                cmd.bDataEditView = true;
                cmd.bDataListView = true;
                dict.Add(cmd.title, cmd);
            }
            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a key through a freshly built getCommands
            // dictionary, so the numbering must come out the same as when the commands were
            // offered.
            string key = component.getCommandKey(getCommands(), action);
            // Copies X and Y from the component's points named NomeA and NomeB, and a name that is
            // not found leaves that point's coordinates as they were. P is not refreshed, and this
            // branch does not return, so the base ExecuteAction still runs and its result is
            // returned.
            if (key.Equals("Aggiorna"))
            {
                // aggiornamento punti da component
                csiPuntoTopografico obj = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeA);
                if (!object.Equals(obj, null))
                {
                    EstA = obj.X;
                    NordA = obj.Y;
                }
                obj = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeB);
                if (!object.Equals(obj, null))
                {
                    EstB = obj.X;
                    NordB = obj.Y;
                }

            }
            else if (key.Equals("Disegna"))
            {
                // Draw returns at once when no view is associated.
                Draw(component.getAssociateCADView(this.csiType()));
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Virtual so that csiCalcHansen can add Q. Each of A, B and P is looked up by name: a
        /// missing one is added at the stored coordinates with that name, and an existing one is
        /// moved to them, so the component's points end up matching this object's values.
        /// </summary>
        public virtual void Draw(IEdsCADView cadView)
        {
            if (object.Equals(cadView, null)) return;
            csiPuntoTopografico PA = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeA);
            if (object.Equals(PA, null))
            {
                PA = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
                PA.Nome = NomeA;
            }
            else
            {
                PA.X = EstA;
                PA.Y = NordA;
            }
            csiPuntoTopografico PB = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeB);
            if (object.Equals(PB, null))
            {
                PB = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                PB.Nome = NomeB;
            }
            else
            {
                PB.X = EstB;
                PB.Y = NordB;
            }
            csiPuntoTopografico PP = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeP);
            if (object.Equals(PP, null))
            {
                PP = csiPuntoTopografico.add(component, "", new point3D(EstP, NordP, 0));
                PP.Nome = NomeP;
            }
            else
            {
                PP.X = EstP;
                PP.Y = NordP;
            }
            // All three points are redrawn in the view's current draw mode, and only when each
            // lookup or addition produced a point.
            if (!object.Equals(PA, null) && !object.Equals(PB, null) && !object.Equals(PP, null))
            {
                PA.redraw(cadView.getCsiDrawMode());
                PB.redraw(cadView.getCsiDrawMode());
                PP.redraw(cadView.getCsiDrawMode());
                if (LineeCostruzione)
                {
                }
            }
        }
    }
}
