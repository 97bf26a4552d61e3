/*
 * Holds a single project setting, the reference system string SR, and manages the ground control
 * points of type 569. getCommands builds three numbered actions, and ExecuteAction maps an action
 * number back to its title and dispatches on a word in that title. One action rebuilds a standard
 * 1000 by 1000 square of points. Another takes a bounding box from maps, creates four corner
 * points that carry both projected and latitude/longitude values, and then sets SR to EPSG:3857.
 * getCoords and setCoords read or write the points' coordinates in the order the component returns
 * them, and do so only when exactly four points exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiGeoreferenziazione : csiObject
    {
        #region COSTRUTTORI
        public csiGeoreferenziazione(csiComponent component)
            : base(component, 0)
        {
        }

        public csiGeoreferenziazione(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        #endregion

        #region SCRIPT
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Georeferenziazione";
        }
        public override int csiType()
        {
            return 257;
        }
        public override int getIcon(int mode)
        {
            return 457;
        }
        public override bool isSingle()
        {
            return true;
        }
        #endregion

        #region ACTIONS
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            // Each cmd number comes from commands.Count + 1 as commands are added, giving 1, 2 and
            // 3. This first command opens the type 569 points read-only in a data edit view.
            cmd.cmd = 1;
            cmd.ot_type = 569;
            cmd.title = "Punti di controllo";
            cmd.bRO = true;
            cmd.icon = 460;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Crea punti standard";
            cmd.icon = 460;
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Seleziona da mappa";
            cmd.icon = 460;
            commands.Add(cmd.title, cmd);
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The title is looked up in a freshly built command set. Dispatch checks the
            // substrings "standard" and "mappa", so renaming a title changes which branch runs.
            // Any other title, including "Punti di controllo", goes to the base class.
            string title = component.getCommandKey(getCommands(), action);
            if (title.Contains("standard"))
            {
                makeStandardGCP(component);
                return true;
            }
            else if (title.Contains("mappa"))
            {
                // If getBBox returns false, no points or SR change, yet the action is still
                // reported as handled.
                if (maps.getBBox())
                {
                    // All existing control points are removed first, so exactly these four remain.
                    component.clearData(569);
                    // The corners follow a fixed order: P1 (bboxOSM[0], [1]), P2 ([2], [1]), P3
                    // ([2], [3]), P4 ([0], [3]). Each point takes latitude from the odd bboxLatLon
                    // index and longitude from the even index that match the same corner.
                    csiGeoControlPoint p1 = csiGeoControlPoint.add(component, "P1",
                        new point3D(maps.bboxOSM[0], maps.bboxOSM[1]));
                    p1.Latitudine = maps.bboxLatLon[1];
                    p1.Longitudine = maps.bboxLatLon[0];
                    csiGeoControlPoint p2 = csiGeoControlPoint.add(component, "P2",
                        new point3D(maps.bboxOSM[2], maps.bboxOSM[1]));
                    p2.Latitudine = maps.bboxLatLon[1];
                    p2.Longitudine = maps.bboxLatLon[2];
                    csiGeoControlPoint p3 = csiGeoControlPoint.add(component, "P3",
                        new point3D(maps.bboxOSM[2], maps.bboxOSM[3]));
                    p3.Latitudine = maps.bboxLatLon[3];
                    p3.Longitudine = maps.bboxLatLon[2];
                    csiGeoControlPoint p4 = csiGeoControlPoint.add(component, "P4",
                        new point3D(maps.bboxOSM[0], maps.bboxOSM[3]));
                    p4.Latitudine = maps.bboxLatLon[3];
                    p4.Longitudine = maps.bboxLatLon[0];
                    // SR is set only after a successful bbox read, once all four points exist.
                    SR = "EPSG:3857";
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public static void makeStandardGCP(csiComponent component)
        {
            // Builds the same corner order as the map selection: P1 (0,0), P2 (1000,0), P3
            // (1000,1000), P4 (0,1000). SR is left unchanged.
            component.clearData(569);
            csiGeoControlPoint.add(component, "P1", new point3D(0.0, 0.0));
            csiGeoControlPoint.add(component, "P2", new point3D(1000.0, 0.0));
            csiGeoControlPoint.add(component, "P3", new point3D(1000.0, 1000.0));
            csiGeoControlPoint.add(component, "P4", new point3D(0.0, 1000.0));
        }
        #endregion

        #region DATA
        [DisplayName("Sistema di riferimento")]
        [Description("Sistema di riferimento del progetto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string SR
        {
            // An unset SR falls back to "(non assegnato)", the first entry of _ListofSR.
            get { return getCheckString("SR", _ListofSR[0]); }
            set { setVar("SR", value); }
        }
        #endregion

        #region LIST
        /// <summary>
        /// The first entry marks "not assigned"; the other entries are EPSG codes offered in the SR
        /// dropdown.
        /// </summary>
        public static string[] _ListofSR =
            new string[] { "(non assegnato)", "EPSG:3857", "EPSG:32632", "EPSG:32633", "EPSG:32634" };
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
            public override StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the SR property gets this list; any other property name gets null.
                if (context.PropertyDescriptor.Name.Equals("SR"))
                    return new StandardValuesCollection(_ListofSR);
                return null;
            }
        }
        #endregion

        #region GENERIC
        public static point3D[] getCoords(csiComponent component)
        {
            csiObject[] gcps = component.getObjects(569);
            // Any count other than four, or no points at all, yields null. Otherwise pp[k] is
            // built from the k-th object in the component's order, with E, N and Z.
            if (gcps == null || gcps.Length != 4)
                return null;
            point3D[] pp = new point3D[4];
            for (int i = 1; i <= 4; i++)
                pp[i - 1] = new point3D(gcps[i - 1].getVarD("E"),
                    gcps[i - 1].getVarD("N"), gcps[i - 1].getVarD("Z"));
            return pp;
        }
        public static void setCoords(csiComponent component, point3D[] coords)
        {
            csiObject[] gcps = component.getObjects(569);
            if (gcps == null || gcps.Length != 4)
                return;
            // Nothing is written unless both sides hold exactly four entries.
            if (coords == null || coords.Length != 4)
                return;
            // Only E and N are written back; each point's Z and the coords' z are ignored.
            for (int i = 1; i <= 4; i++)
            {
                csiGeoControlPoint gcp = gcps[i - 1] as csiGeoControlPoint;
                gcp.E = coords[i - 1].x;
                gcp.N = coords[i - 1].y;
            }
        }
        #endregion
    }
}
