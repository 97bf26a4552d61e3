/*
 * Models an electrical box placed inside a room ("vano"), of one of three kinds: Derivazione,
 * Comando or Prese. setNewGraphRequest picks the kind, tipologia, slot count and height from
 * keywords in the creation query. The devices housed in the box are fetched each time from the
 * component as type-534 objects whose "Alloggiamento" matches this box's link name. Those devices
 * feed the tooltip, the symbols drawn beside the box in getShape2D, and the cleanup in onRemoving.
 * getShape2D also writes the application point into "Xe"/"Ye", the names getImpiantoPoint reads
 * back to give the box's position in the installation.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using selneNor.core;

#endregion

namespace selneNor
{
    #region cassette elettriche

    public class zenlelixCassettaElettrica : zenlelixElementoPuntoVano, IZenlelixNodoImpianto
    {
        /// <summary>
        /// The order of the entries matters: setNewGraphRequest picks entries 0, 1 and 2 by
        /// position, Tipo uses entry 0 as its default, and objStringConverter offers this whole
        /// array as the only values allowed.
        /// </summary>
        public static string[] _ListofTipo = {"Derivazione", "Comando", "Prese"};

        /// <summary>
        /// Each label contains, in lower case, one of the keywords that setNewGraphRequest searches
        /// the request query for: "derivazione", "comando" or "prese".
        /// </summary>
        public override string[] getNewObjectList()
        {
            return new[] {"Crea scatola di derivazione", "Crea cassetta di comando", "Crea cassetta prese"};
        }

        public zenlelixCassettaElettrica(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixCassettaElettrica(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller build the object without running init, unlike the two-argument
        /// constructor, which always runs it.
        /// </summary>
        public zenlelixCassettaElettrica(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// The template object of the same type is copied first and Nome is assigned afterwards, so
        /// the next free name wins over whatever the copy brought in.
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
        }

        public override string objectName()
        {
            return "CassettaElettrica";
        }

        public override string objectListName()
        {
            return "Cassette elettriche";
        }

        public override int zenlelixType()
        {
            return 502;
        }

        public override int getIcon(int mode)
        {
            return 1124;
        }

        /// <summary>
        /// The cast throws if zenlelixObj is not a zenlelixCassettaElettrica, so this method only
        /// supports copies between boxes.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            var zenlelix = (zenlelixCassettaElettrica) zenlelixObj;
            Vano = zenlelix.Vano;
        }

        public override string[] getHideProperties()
        {
            return new[] {"rotX", "rotY", "ribalta"};
        }

        /// <summary>
        /// For example, box C1 at height 90 with tipologia Comandox3, 3 positions and one device
        /// gives "CassettaElettrica.C1 Z=90", then "Comandox3 Pos=3", then one bracketed line for
        /// the device. A height of 90.5 prints as "90.5" because the format drops trailing zeros.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            var s = objectName() + "." + Nome + " Z=" + getZ().ToString("0.##");
            s += "\r\n" + getTipologia().Nome + " Pos=" + NumPos;
            var dis = getDispositivi();
            if (dis.Length > 0)
            {
                foreach (var d in dis)
                    s += "\r\n[" + d + "]";
            }
            return s;
        }

        /// <summary>
        /// Deletes the devices housed in this box, the same set that getDispositivi lists, and
        /// returns how many were removed so the caller can include them in its count.
        /// </summary>
        public override int onRemoving()
        {
            var nRemoved = 0;
            nRemoved += component.removeObjects(534, "Alloggiamento", getLinkName());
            return nRemoved;
        }

        /// <summary>
        /// Passes type 599 and the old and new base points to updateEstremi. The views are
        /// refreshed in all three modes only when that call reports that something was updated.
        /// </summary>
        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (zenlelixDiramazioneImpianto.updateEstremi(component, mode, 599, this, fromPt, toPt))
                component.UpdateViews(this, new zenlelixRefreshMode(true, true, true), false);
        }

        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            return 0;
        }

        /// <summary>
        /// Xe and Ye are the names getShape2D writes with setVar whenever the box has a room.
        /// Adding the room's base point in 2D turns that room-relative position into an
        /// installation point, and the height stays getZ().
        /// </summary>
        public point3D getImpiantoPoint()
        {
            var p = new point3D(Xe, Ye, getZ());
            var v = getVano();
            if (v != null) p.add2D(v.getBasePoint());
            return p;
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
        /// The checks run in order and Contains is case-sensitive, so a query with both "comando"
        /// and "prese" becomes a Comando box. A query matching none of the three keywords leaves
        /// every property unchanged. Each branch sets Y to 0 and a fixed Z: 220, 90 or 40.
        /// </summary>
        public override void setNewGraphRequest(zenlelixNewObjectRequest req)
        {
            if (req.query.Contains("derivazione"))
            {
                Tipo = _ListofTipo[0];
                Tipologia = component.getTipologia("Derivazione", true).Nome;
                setVar("Y", 0);
                setVar("Z", 220);
            }
            else if (req.query.Contains("comando"))
            {
                Tipo = _ListofTipo[1];
                Tipologia = component.getTipologia("Comandox3", true).Nome;
                NumPos = 3;
                setVar("Y", 0);
                setVar("Z", 90);
            }
            else if (req.query.Contains("prese"))
            {
                Tipo = _ListofTipo[2];
                Tipologia = component.getTipologia("Presax3", true).Nome;
                NumPos = 3;
                setVar("Y", 0);
                setVar("Z", 40);
            }
        }

        /// <summary>
        /// Returns null when there is no tipologia. Otherwise it draws the box as a block and
        /// positions it: rotation first, then translation by rif plus the application point. Last,
        /// when the room setting allows it, it adds one symbol for each device.
        /// </summary>
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            var tip = getTipologia();
            if (Equals(tip, null)) return null;
            var shape = new zenlelixShape2D(this);

            var block = "cassetta.dwg";

            if (block.Equals("") || block.Equals("(non assegnato)"))
            {
                shape.setRectangle("SOLIDO", zenlelixColor.byLayer, tip.Forma2D.getLunghezza(uSdM_L.m), tip.Forma2D.getLarghezza(uSdM_L.m), "");
            }
            else
            {
                var scale = false;
                var mm = false;
                var scaleDivisor = 0;
                double dblScale = 1;
                double xyScale = 1;
                // In draw mode 0 the block is scaled to the tipologia's footprint in metres. A
                // 0.12 by 0.08 rectangle gives scales 0.12 and 0.08. A circular shape scales only
                // the first factor, to its diameter. Any other shape, or any other draw mode,
                // keeps both factors at 1.
                if (mode.drawmode == 0)
                {
                    if (!mm)
                    {
                        if (tip.Forma2D.Tipo.Equals("Rettangolare"))
                        {
                            dblScale = tip.Forma2D.getLunghezza(uSdM_L.m);
                            xyScale = tip.Forma2D.getLarghezza(uSdM_L.m);
                        }
                        else if (tip.Forma2D.Tipo.StartsWith("Circolare")) dblScale = dblScale = tip.Forma2D.getDiametro(uSdM_L.m);
                    }
                    else if (scaleDivisor > 0)
                    {
                        dblScale /= scaleDivisor;
                        xyScale /= scaleDivisor;
                    }
                }
                // A block name that has an extension, such as the one here, is used directly under
                // the blocks path. A name without an extension is treated as a folder holding
                // name.xy.dwg.
                var sd = component.getBlocksPath() + block;
                if (Path.GetExtension(block).Equals(""))
                {
                    if (!scale) sd = component.getBlocksPath() + block + "\\" + block + ".xy.dwg";
                    else sd = component.getBlocksPath() + block + "\\" + block + ".xy_m.dwg";
                }
                shape.setBlock(sd, dblScale, xyScale, 0, "");
            }

            var pt = getPoint();

            // With a room, getApplicationXY converts the point, and the result is stored in Xe/Ye
            // so that getImpiantoPoint and the translation below use the same position.
            var vano = getVano();
            if (!Equals(vano, null))
            {
                pt = getApplicationXY(pt);
                setVar("Xe", pt.x);
                setVar("Ye", pt.y);
            }
            shape.setTooltip(getTooltip(mode));
            shape.setLink(zenlelixType(), ID);
            if (getRotZ() != 0) shape.rotate(getRotZ());
            if (!Equals(rif, null))
                shape.translate(rif.x + pt.x, rif.y + pt.y);

            // Symbols of size 5 are laid out in a row starting at (10, 10), moving 5 units right
            // for each one. Three mapped devices land at x = 10, 15 and 20. Devices whose type has
            // no symbol are skipped and leave no gap.
            if (zenlelixVano.bVisualizzaDispositiviCassetta)
            {
                var ivar = 5.0;
                var lines = 0;
                var xVar = 10.0;
                var yVar = 10.0;
                var al = getTipoDispositivi();
                if (al != null)
                {
                    for (var i = 1; i <= al.Length; i++)
                    {
                        var b = getBlockSymbol(al[i - 1]);
                        if (!b.Equals(""))
                        {
                            shape.addAuxiliaryBlock(xVar, yVar, component.getBlocksPath() + "simboli_elettrici\\" + b + ".dwg", ivar,
                                ivar, 0, "");
                            xVar += ivar;
                            lines++;
                        }
                    }
                    // The connecting line from (0,0) to (10,10) is added only when at least one
                    // symbol was placed.
                    if (lines > 0) shape.addLine(0, 0, 10, 10, PenStyle.solid, "", "");
                }
            }

            return shape;
        }

        /// <summary>
        /// TryGetValue leaves cs null when a command is missing, so each inherited command is
        /// hidden from the CAD view only if the base class supplied it.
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
            ialCommands.TryGetValue("Tipologia", out cs);
            if (!Equals(cs, null)) cs.bCADView = false;

            var cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 110;
            cmd.ot_type = 534;
            cmd.text = "Alloggiamento";
            cmd.title = "Dispositivi";
            cmd.icon = 1124;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            // Dictionary.Add throws if the base dictionary already has a "Dispositivi" key.
            ialCommands.Add(cmd.title, cmd);

            return ialCommands;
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

        /// <summary>
        /// Prefers each device's own "Tipo" variable. When that is empty, it falls back to
        /// getTipoDefault, which requires the object to be a zenlelixDispositivoElettrico, or the
        /// cast throws.
        /// </summary>
        public string[] getTipoDispositivi()
        {
            var al = new List<string>();
            var oo = component.getObjects(534, "Alloggiamento", getLinkName());
            if (oo != null && oo.Length > 0)
                foreach (var o in oo)
                    if (!o.getVarS("Tipo").Equals("")) al.Add(o.getVarS("Tipo"));
                    else al.Add(((zenlelixDispositivoElettrico) o).getTipoDefault());
            return al.ToArray();
        }

        /// <summary>
        /// This is a case-sensitive substring match, and the first hit in the listed order wins.
        /// "presa16 shuko" maps to "presa16", not "shuko". An empty result tells getShape2D to draw
        /// no symbol.
        /// </summary>
        public string getBlockSymbol(string name)
        {
            if (name.Contains("presa10"))
                return "presa10";
            if (name.Contains("presa16"))
                return "presa16";
            if (name.Contains("shuko"))
                return "shuko";
            if (name.Contains("interruttore unipolare"))
                return "interruttore unipolare";
            if (name.Contains("interruttore bipolare"))
                return "interruttore bipolare";
            if (name.Contains("deviatore"))
                return "deviatore";
            if (name.Contains("invertitore"))
                return "invertitore";

            return "";
        }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, true, true)]
        public string Tipo
        {
            // "Derivazione" is passed to getCheckString as the fallback value.
            get => getCheckString("Tipo", _ListofTipo[0]);
            set { setVar("Tipo", value); }
        }

        [DisplayName("Numero di posizioni")]
        [Description("Numero di posizioni standard")]
        [Category("A) Generale")]
        public int NumPos
        {
            get => getVarI("NumPos");
            set { setVar("NumPos", value); }
        }

        /// <summary>
        /// Makes the property grid show Tipo as a closed drop-down list of _ListofTipo. Other
        /// properties get no list.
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }
    }

    #endregion
}
