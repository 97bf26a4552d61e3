/*
 * Holds the project's georeferencing as a single object: a reference system chosen from a fixed
 * list, plus commands for the control points. Crea punti standard adds four points at the corners
 * of a 1000 by 1000 square. getCoords reads back E, N and Z from the objects of type 569, but only
 * when exactly four of them exist.
 */
using System;
using System.Collections.Generic;

namespace selneNor
{
    using System.ComponentModel;
    using selneNor.core;

    public class csiGeoreferenziazione : csiObject
    {
        public csiGeoreferenziazione(csiComponent component) : base(component, 0) { }
        public csiGeoreferenziazione(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "Georeferenziazione"; }
        public override int csiType() { return 257; }
        public override int getIcon(int mode) { return 457; }
        public override bool isSingle() { return true; }
      
        /// <summary>
        /// The first command is tied to object type 569, flagged bRO and shown in the edit view.
        /// The second command, numbered 2 from the count, is sent to this object, and ExecuteAction
        /// matches it by its title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            {
                csiActionCommand comm = new csiActionCommand(component, this);
                comm.cmd = 1;
                comm.ot_type = 569;
                comm.title = "Punti di controllo";
                comm.bRO = true;
                comm.icon = 460;
                comm.bDataEditView = true;
                commands.Add(comm.title, comm);
            }

            {
                csiActionCommand comm = new csiActionCommand(component, this);
                comm.cmd = commands.Count + 1;
                comm.bSend2obj = true;
                comm.title = "Crea punti standard";
                comm.icon = 460;
                commands.Add(comm.title, comm);
            }

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Dispatch is by title substring, so any command whose title contains standard creates
            // the default points, and every other command falls through to the base class.
            string strcmd = this.component.getCommandKey(this.getCommands(), action);
            if (strcmd.Contains("standard"))
            {
                makeStandardGCP(this.component);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Adds P1 to P4 counter-clockwise around a 1000 by 1000 square starting at the origin:
        /// (0,0), (1000,0), (1000,1000) and (0,1000), built with the two-coordinate point
        /// constructor.
        /// </summary>
        public static void makeStandardGCP(csiComponent component)
        {
            csiGeoControlPoint.add(component, "P1", new point3D(0, 0));
            csiGeoControlPoint.add(component, "P2", new point3D(1000, 0));
            csiGeoControlPoint.add(component, "P3", new point3D(1000, 1000));
            csiGeoControlPoint.add(component, "P4", new point3D(0, 1000));
        }

        /// <summary>
        /// Returns null unless there are exactly four objects of type 569; otherwise each object's
        /// E, N and Z become X, Y and Z of one point, in the order the objects are returned.
        /// </summary>
        public static point3D[] getCoords(csiComponent component)
        {
            csiObject[] data = component.getObjects(569);
            if (data == null || data.Length != 4)
                return null;

            point3D[] points = new point3D[4];
            for (int i = 1; i <= 4; i++)
                points[i - 1] = new point3D(data[i - 1].getVarD("E"), data[i - 1].getVarD("N"), data[i - 1].getVarD("Z"));

            return points;
        }
        public static void setCoords(csiComponent component, point3D[] coords)
        {
        }

        /// <summary>
        /// Supplies the fixed drop-down for SR; the values are exclusive, so only listed entries
        /// can be chosen.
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
                if (context.PropertyDescriptor.Name.Equals("SR"))
                    return new StandardValuesCollection(csiGeoreferenziazione._ListofSR);
                else
                    return null;
            }
        }
        /// <summary>
        /// The first entry marks an unassigned system and is the default that the SR getter passes
        /// to getCheckString; the other entries are EPSG identifiers.
        /// </summary>
        public static string[] _ListofSR = new string[] { "(non assegnato)", "EPSG:3857", "EPSG:32632", "EPSG:32633", "EPSG:32634" };

        [DisplayName("Sistema di riferimento")]
        [Description("Sistema di riferimento del progetto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiGeoreferenziazione.objStringConverter))]
        public string SR
        {
            get { return getCheckString("SR", _ListofSR[0]); }
            set { setVar("SR", value); }
        }
    }
}
