/*
 * Models an electrical panel placed inside a room. New panels are copied from the template object
 * of the same type and always created at Y 0 and height 160, whatever the creation query says. It
 * offers two extra commands. "Dispositivi" edits the devices housed in it, which are type-534
 * objects linked by "Alloggiamento" to "QuadroElettrico."+Nome. "Circuiti" is handled in
 * ExecuteAction by opening the list editor for type 604.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing.Design;
using selneNor.core;

#endregion

namespace selneNor
{
    #region quadri elettrici

    public class zenlelixQuadroElettrico : zenlelixElementoPuntoVano, IZenlelixNodoImpianto
    {
        public zenlelixQuadroElettrico(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixQuadroElettrico(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixQuadroElettrico(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Nome is assigned after copyFrom so that the fresh name replaces whatever the template
        /// copy carried.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override void init()
        {
            base.init();
            zenlelixEdificio.checkVani(component);
        }

        public override string objectName()
        {
            return "QuadroElettrico";
        }

        public override string objectListName()
        {
            return "Quadri elettrici";
        }

        public override int zenlelixType()
        {
            return 505;
        }

        public override int getIcon(int mode)
        {
            return 1274;
        }

        public override string[] getHideProperties()
        {
            return new[] {"rotX", "rotY", "ribalta"};
        }

        public override string getLinkName()
        {
            return "QuadroElettrico." + Nome;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            var zenlelix = (zenlelixQuadroElettrico) zenlelixObj;
            Vano = zenlelix.Vano;
        }

        /// <summary>
        /// The request query is ignored. Every panel starts on Y 0 at height 160.
        /// </summary>
        public override void setNewGraphRequest(zenlelixNewObjectRequest req)
        {
            setVar("Y", 0);
            setVar("Z", 160);
        }

        /// <summary>
        /// For example, panel Q1 at height 160 gives "QuadroElettrico.Q1 Z=160", then the tipologia
        /// name, then one bracketed line per device in the form tipologia.code-&gt;position.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            var s = objectName() + "." + Nome + " Z=" + getZ().ToString("0.##");
            s += "\r\n" + getTipologia().Nome;
            var dis = getDispositivi();
            if (dis.Length > 0)
            {
                foreach (var d in dis)
                    s += "\r\n[" + d + "]";
            }
            return s;
        }

        public string[] getDispositivi()
        {
            var al = new List<string>();
            var oo = component.getObjects(534, "Alloggiamento", getLinkName());
            if (oo != null && oo.Length > 0)
                foreach (var o in oo)
                    al.Add(o.getVarS("Tipologia") + "." + o.getVarS("Codice") + "->" + o.getVarS("Posizione"));
            return al.ToArray();
        }


        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (zenlelixDiramazioneImpianto.updateEstremi(component, mode, 599, this, fromPt, toPt))
                component.UpdateViews(this, new zenlelixRefreshMode(true, true, true), false);
        }

        public override int onRemoving()
        {
            var nRemoved = 0;
            nRemoved += component.removeObjects(534, "Alloggiamento", getLinkName());
            return nRemoved;
        }

        /// <summary>
        /// Reads Xe and Ye and adds the room's base point in 2D. Without a room, the point is Xe/Ye
        /// at height getZ().
        /// </summary>
        public point3D getImpiantoPoint()
        {
            var p = new point3D(Xe, Ye, getZ());
            var v = getVano();
            if (v != null) p.add2D(v.getBasePoint());
            return p;
        }

        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            return 0;
        }

        public IZenlelixElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public IZenlelixElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        /// <summary>
        /// Unlike the box and light classes, "Tipologia" keeps its CAD-view visibility here. Only
        /// the four geometry commands are hidden, and only if the base class supplied them.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            var ialCommands = base.getCommands();
            if (Equals(ialCommands, null)) ialCommands = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cs;
            ialCommands.TryGetValue("Ribalta", out cs);
            if (!Equals(cs, null)) cs.bCADView = false;
            ialCommands.TryGetValue("Allinea", out cs);
            if (!Equals(cs, null)) cs.bCADView = false;
            ialCommands.TryGetValue("Ruota orario", out cs);
            if (!Equals(cs, null)) cs.bCADView = false;
            ialCommands.TryGetValue("Ruota antiorario", out cs);
            if (!Equals(cs, null)) cs.bCADView = false;

            var cmd = new zenlelixActionCommand(component, this);
            // The command number comes from the dictionary size at this moment. Six inherited
            // commands give 7, so it changes whenever the base class adds or drops commands.
            cmd.cmd = ialCommands.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 505;
            cmd.objID = ID;
            cmd.title = "Circuiti";
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.icon = 1278;
            ialCommands.Add(cmd.title, cmd);

            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 110;
            cmd.ot_type = 534;
            cmd.text = "Alloggiamento";
            cmd.title = "Dispositivi";
            cmd.icon = 1124;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            ialCommands.Add(cmd.title, cmd);

            return ialCommands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt here so that getCommandKey sees the same numbering as the
            // list that was shown. Any key starting with "Circuiti" is handled here and returns
            // true. Every other key goes to the base class.
            var key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Circuiti"))
            {
                zenlelixActionCommand.ShowListEditor(component, this, 604, "Circuiti", true);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }

    #endregion
}
