/*
 * Models a light point placed inside a room, either on a wall or on the ceiling.
 * setNewGraphRequest chooses the tipologia and the height from the creation query. The lamps
 * housed in it are found as type-534 objects whose "Alloggiamento" matches this point's link name
 * "PuntoLuce."+Nome. They appear in the tooltip, and they are removed along with the point.
 * getImpiantoPoint gives the installation position as the point's own position offset by the
 * room's base point.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

#endregion

namespace selneNor
{
    #region punti luce

    public class zenlelixPuntoLuce : zenlelixElementoPuntoVano, IZenlelixNodoImpianto
    {
        public override string[] getNewObjectList()
        {
            return new[] {"Crea punto luce a parete"};
        }

        public zenlelixPuntoLuce(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixPuntoLuce(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixPuntoLuce(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // After the base init, checkVani runs on the component for every new light point that
            // is initialised.
            zenlelixEdificio.checkVani(component);
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName()
        {
            return "PuntoLuce";
        }

        public override string objectListName()
        {
            return "Punti luce";
        }

        public override int zenlelixType()
        {
            return 504;
        }

        public override int getIcon(int mode)
        {
            return 1214;
        }

        public override string getLinkName()
        {
            return "PuntoLuce." + Nome;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            var zenlelix = (zenlelixPuntoLuce) zenlelixObj;
            Vano = zenlelix.Vano;
        }

        /// <summary>
        /// Outside verify mode only the name is checked, with duplicates rejected on insert alone.
        /// Verify mode defers entirely to the base class.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode != checkMode.verify)
            {
                if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                    return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
                return zenlelixCheck.getTrue();
            }

            return base.getCheck(mode);
        }

        public override string[] getHideProperties()
        {
            return new[] {"rotX", "rotY", "ribalta"};
        }

        /// <summary>
        /// For example, light L1 at height 270 with one lamp gives "PuntoLuce.L1 Z=270" followed by
        /// one bracketed description line.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            var s = objectName() + "." + Nome + " Z=" + getZ().ToString("0.##");
            var dis = getDispositivi();
            if (dis.Length > 0)
            {
                foreach (var d in dis)
                    s += "\r\n[" + d + "]";
            }
            return s;
        }

        public override int onRemoving()
        {
            var nRemoved = 0;
            nRemoved += component.removeObjects(534, "Alloggiamento", getLinkName());
            return nRemoved;
        }

        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (zenlelixDiramazioneImpianto.updateEstremi(component, mode, 599, this, fromPt, toPt))
                component.UpdateViews(this, new zenlelixRefreshMode(true, true, true), false);
        }

        /// <summary>
        /// Unlike the electrical box, this uses getPoint() directly rather than stored Xe/Ye. When
        /// there is a room, its base point is added in 2D only.
        /// </summary>
        public point3D getImpiantoPoint()
        {
            var p = getPoint();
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
        /// Contains is case-sensitive. Any query without "parete" produces a ceiling light at Z
        /// 270, and Y keeps its current value. Only the wall case forces Y to 0, which is what the
        /// Parete property tests.
        /// </summary>
        public override void setNewGraphRequest(zenlelixNewObjectRequest req)
        {
            if (req.query.Contains("parete"))
            {
                Tipologia = component.getTipologia("Luce a parete", true).Nome;
                setVar("Y", 0);
                setVar("Z", 180);
            }
            else
            {
                Tipologia = component.getTipologia("Luce a soffitto", true).Nome;
                setVar("Z", 270);
            }
        }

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
            ialCommands.TryGetValue("Tipologia", out cs);
            if (!Equals(cs, null)) cs.bCADView = false;

            var cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 110;
            cmd.ot_type = 534;
            cmd.text = "Alloggiamento";
            cmd.title = "Lampade";
            cmd.icon = 1214;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            ialCommands.Add(cmd.title, cmd);

            return ialCommands;
        }

        /// <summary>
        /// In draw mode 4, "Dividi" is disabled. Every other command is enabled in every mode.
        /// </summary>
        public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
        {
            if (mode.drawmode == 4)
            {
                if (title.Equals("Dividi")) return false;
            }
            return true;
        }

        /// <summary>
        /// Each lamp is shown as its tipologia's description. A lamp whose tipologia cannot be
        /// resolved is left out instead of appearing blank.
        /// </summary>
        public string[] getDispositivi()
        {
            var al = new List<string>();
            var oo = component.getObjects(534, "Alloggiamento", getLinkName());
            if (oo != null && oo.Length > 0)
                foreach (var o in oo)
                {
                    var ct = component.getTipologia(o.getVarS("Tipologia"), true);
                    if (ct != null)
                        al.Add(ct.Descrizione + "->" + o.getVarS("Posizione"));
                }
            return al.ToArray();
        }

        [DisplayName("A parete")]
        [Description("Punto luce vincolato a parete")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Parete => setVarB("Parete", getY() == 0);
    }

    #endregion
}
