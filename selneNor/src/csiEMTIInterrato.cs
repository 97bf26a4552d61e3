/*
 * Extends the fluid pipe for buried use by adding a trench section type and building trench
 * cross-sections at vertices. For a vertex, getSezioneScavo samples the terrain level and sizes
 * the trench from the pipe shape and the section type's layer thicknesses. It then computes the
 * bottom level and registers the new section in the component. getCommands offers an edit command
 * for the trench type and, when the shared static flag is on, a static-check command.
 * ExecuteAction turns that command into the creation of a static check linked to the pipe, or to
 * the pipe and the picked vertex.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
    public class csiEMTIInterrato : csiEMTFluido
    {
        // attributi
        static public bool bCheckFlagVerSta = false;

        // metodi
        public csiEMTIInterrato(csiComponent component) : base(component) { }

        public csiEMTIInterrato(csiComponent component, int index) : base(component, index) { }

        public csiEMTIInterrato(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "EMTIInterrato";
        }

        public override int csiType()
        {
            return (int)csiEnTypes.EMTIInterrato;
        }

        public virtual csiVerificaStatica getVerificaStatica(int mode)
        {
            return null;
        }
        /// <summary>
        /// For the trench type, a list editor shows only types of category "Sezioni scavo". It
        /// returns the chosen name, or the current value when nothing is picked. Other variables go
        /// to the base lookup.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("TipologiaScavo"))
            {
                csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", (int)csiEnTypes.OT_TIPO, "Categoria='Sezioni scavo'", true);
                if (!Equals(tipo, null)) return tipo.getVarS("Nome");
                return value;
            }
            return base.find(sender, varname, value);
        }

        public override csiTipo getTipologiaScavo()
        {
            return component.getTipo("Sezioni scavo", this.TipologiaScavo);
        }

        /// <summary>
        /// Reloads the coordinates and returns the smallest z divided by 100, starting from 100.
        /// For example, z values 250 and 180 give 1.8. Having no vertices, or only values above
        /// 100, leaves 100.
        /// </summary>
        public virtual double getRicoprimentoMinimo()
        {
            double _zmin = 100;
            coords = loadCoords();
            for (int i = 1; i <= coords.Length; i++) if (coords[i - 1].z / 100.0 < _zmin) _zmin = coords[i - 1].z / 100.0;
            return _zmin;
        }

        /// <summary>
        /// Finds the segment whose progressive range contains prog and builds the section at that
        /// segment's first vertex. The bounds are inclusive, so with vertices at 0, 40 and 90, prog
        /// 40 matches the first segment and gives vertex 1. A prog outside every segment returns
        /// null.
        /// </summary>
        public virtual csiSezioneScavo getSezioneScavo(double prog)
        {
            for (int i = 1; i < csiRappresentazioneMultiLinea.getNumVertex(this); i++)
            {
                double progi = csiRappresentazioneMultiLinea.getProg(this, i, false);
                double progf = csiRappresentazioneMultiLinea.getProg(this, i + 1, false);
                if (prog >= progi && prog <= progf) return getSezioneScavo(i);
            }
            return null;
        }
        /// <summary>
        /// v is a 1-based vertex index. A missing terrain, typology or trench type, or an index
        /// outside 1..coords.Length, returns null before any section exists.
        /// </summary>
        public virtual csiSezioneScavo getSezioneScavo(int v)
        {
            if (Equals(csiEMTrasporto.territorio, null)) return null;
            if (Equals(Tipologia, null)) return null;
            if (Equals(TipologiaScavo, null)) return null;
            if (Equals(coords, null)) coords = loadCoords();
            if (v <= 0 || v > coords.Length) return null;
            // The section is created and initialised first but added to the component only at the
            // end. A missing trench type below therefore leaves nothing registered.
            csiSezioneScavo sc = new csiSezioneScavo(component);
            sc.createDataRow();
            sc.setDefault();
            sc.init();
            csiTipo tip = component.getTipo("Sezioni scavo", TipologiaScavo);
            if (Equals(tip, null)) return null;
            sc.Progetto = Tipologia;
            // Trench-type parameters are divided by 100 to match the metre values read from the
            // pipe shape.
            sc.Bo = tip.getParameter("Bo") / 100.0;
            // H starts at 1, so a shape type matching none of the cases below keeps H=1 and the
            // default B.
            sc.H = 1;
            sc.beta = tip.getParameter("beta");
            double altezzaPosa = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            double larghezzaPosa = getTipologia().Forma2D.getLunghezza(uSdM_L.m);
            double spessorePosa = getTipologia().Forma2D.getSpessore(uSdM_L.m);
            // Circular and ovoid pipes use their height for both width and height. Box sections
            // add two wall thicknesses to the height, while rectangular and trapezoidal ones add
            // one. For example, a box with height 1.0 and thickness 0.2 gives H=1.4.
            if (getTipologia().Forma2D.Tipo.StartsWith("Circolare") || getTipologia().Forma2D.Tipo.StartsWith("Ovoidale"))
            {
                sc.B = altezzaPosa;
                sc.H = altezzaPosa;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Scatolare"))
            {
                sc.B = larghezzaPosa;
                sc.H = altezzaPosa + 2.0 * spessorePosa;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Rettangolare"))
            {
                sc.B = larghezzaPosa;
                sc.H = altezzaPosa + spessorePosa;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Trapezia"))
            {
                sc.B = larghezzaPosa;
                sc.H = altezzaPosa + spessorePosa;
            }
            sc.sPosa = tip.getParameter("sp_posa") / 100.0;
            sc.sRicoprimento = tip.getParameter("sp_ricoprimento") / 100.0;
            sc.sFondazione = tip.getParameter("sp_fondazione") / 100.0;
            sc.sMisto = tip.getParameter("sp_misto") / 100.0;
            sc.sBase = tip.getParameter("sp_base") / 100.0;
            sc.sBinder = tip.getParameter("sp_binder") / 100.0;
            sc.sUsura = tip.getParameter("sp_usura") / 100.0;
            double originxx = 0.0;
            double originyy = 0.0;
            // The offsets are zero, so the terrain is sampled directly at the vertex plan
            // position.
            double xx = originxx + coords[v - 1].x;
            double yy = originyy + coords[v - 1].y;
            // The ground level is rounded to two decimals of a metre.
            sc.Qt = Math.Round(csiEMTrasporto.territorio.getZ(xx, yy, uSdM.m, false), 2);
            double numSalti = getNumSalti(v, false);
            // The vertex z is taken as a depth below ground. For example, Qt 100.00, z 1.5, H 0.5,
            // bedding 0.1 and no drops give Qfs 97.9.
            sc.Qfs = sc.Qt - coords[v - 1].z - sc.H - sc.sPosa - numSalti;
            // Each call registers a new section object, so repeated calls add further sections.
            component.addNewObject(sc);
            return sc;
        }

        [Category("C) Geometria")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia scavo")]
        [Description("Sezione tipo scavo")]
        [Position(-1, 1, 0)]
        public string TipologiaScavo
        {
            get { return getVarS("TipologiaScavo"); }
            set { setVar("TipologiaScavo", value); }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> comandi = base.getCommands();
            // The base may return null, so an empty dictionary is created to add to.
            if (comandi == null) comandi = new Dictionary<string, csiActionCommand>();
            csiTipo tipo = getTipologiaScavo();
            csiActionCommand cmd;
            // The trench-parameter command appears only when the named trench type exists.
            if (!Equals(tipo, null))
            {
                cmd = new csiActionCommand(tipo.component, this)
                {
                    cmd = (int)csiEnCommand.ObjectData,
                    ot_type = (int)csiEnTypes.OT_TIPO,
                    objID = tipo.ID,
                    icon = (int)csiEnSmallIcon.Parametri,
                    bDataEditView = true,
                    bCADView = true,
                    title = "Parametri sezione tipo scavo",
                    bMultipleAction = false
                };
                comandi.Add(cmd.title, cmd);
            }

            if (bCheckFlagVerSta)
            {
                cmd = new csiActionCommand(component, this)
                {
                    cmd = (int)csiEnCommand.RunMethod,
                    cmd_cad = (int)csiEnCadCommand.Plot,
                    action = (int)csiEnActions.Verifica,
                    bRefreshView = false,
                    bCADView = true,
                    icon = (int)csiEnSmallIcon.Equilibri,
                    ot_type = csiType(),
                    objID = ID,
                    title = "Verifica statica tubo"
                };
                comandi.Add(cmd.title, cmd);
            }

            return comandi;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action id is resolved to a command title through the same command list, so only
            // "Verifica statica tubo" is handled here.
            string commandKey = component.getCommandKey(getCommands(), action);
            if (commandKey.Equals("Verifica statica tubo"))
            {
                // Nothing happens unless the "interrate" flag check passes.
                if (!csiActionCommand.CheckFlag(component, this, "interrate", false)) return false;
                double prog = -1.0;
                point3D selection = new point3D();
                coords = loadCoords();
                int v = 0;
                // param3 may carry a picked point as "x;y", which is matched to a vertex within
                // the selection tolerance. v stays 0 when there is no point or no vertex match.
                if (!param3.Equals(""))
                {
                    string[] splt = param3.Split(';');
                    if (splt.Length == 2)
                    {
                        selection.x = Convert.ToDouble(splt[0]);
                        selection.y = Convert.ToDouble(splt[1]);
                        v = csiRappresentazioneMultiLinea.getIndexVertex(this, selection.x, selection.y, tolleranzaXYselezione);
                        if (v > 0)
                        {
                            selection.x = coords[v - 1].x;
                            selection.y = coords[v - 1].y;
                            prog = csiRappresentazioneMultiLinea.getProg(this, v, false);
                        }
                    }
                }
                // A hit on vertex 3 makes the lookup key the pipe link followed by ".3". Without a
                // hit, the plain pipe link is used.
                string link = getLink();
                if (v >= 1) link += "." + v.ToString();
                csiObject obj = component.getObject((int)csiEnTypes.OT_VERIFICASTATICA, "Link", link);
                // Without a check already linked to this key, the static check with ID "1" serves
                // as the source object.
                if (Equals(obj, null)) obj = component.getObject((int)csiEnTypes.OT_VERIFICASTATICA, "ID", "1");
                if (!Equals(obj, null))
                {
                    // The source object's name is cleared while it is passed to the
                    // create-from-object command with the new link, then put back.
                    string nomeOrigine = obj.getVarS("Nome");
                    obj.setVar("Nome", "");
                    csiActionCommand cmd = new csiActionCommand(component, this)
                    {
                        cmd = (int)csiEnCommand.CreateFromObject,
                        ot_type = (int)csiEnTypes.OT_VERIFICASTATICA,
                        objID = obj.ID,
                        link = link,
                        title = "Verifica statica tubo"
                    };
                    component.handleCommand(cmd);
                    obj.setVar("Nome", nomeOrigine);
                }
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile effettuare la verifica statica");
                }
                // The action counts as handled even when only the failure message was shown, so
                // the base handler is not tried.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
