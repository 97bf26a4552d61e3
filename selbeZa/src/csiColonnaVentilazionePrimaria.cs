/*
 * Models an element attached to a floor object (parent type csiEdificio.__OT_PIANO, linked through
 * the floor's Nome) that is placed by clicking on the drawing and shown as a filled rectangle. All
 * instances share a static list of floor names, which init reloads from the floor table; the index
 * constructor calls init, so that list reflects the table only after such a construction. When a
 * new graphic object is requested, newGraphObject queues a command that creates the data row,
 * names it and assigns the current floor. setLocation stores the clicked X and Y, and getShape2D
 * draws the rectangle with a size read from the typology's 2D shape.
 */
using System;
using System.ComponentModel;
using System.Data;
using System;

namespace selbeZa
{
    public class csiColonnaVentilazionePrimaria : csiFlowSegment
    {
        public csiColonnaVentilazionePrimaria(csiComponent component)
            : base(component)
        {
        }

        public csiColonnaVentilazionePrimaria(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Shared by every instance; it starts with ten empty slots and init resizes it to the
        /// floor table's row count, so all instances see the names loaded by the most recent init.
        /// </summary>
        internal static String[] _ListofPiani = new String[10];
        public override void init()
        {
            base.init();
            System.Data.DataTable dt = component.getDataTable(csiEdificio.__OT_PIANO);
            // A new array is made only when the size differs; otherwise the existing one is
            // overwritten in place. Example: a table with 3 floor rows replaces the initial
            // 10-slot array with a 3-slot one.
            if (dt.Rows.Count != _ListofPiani.Length)
                _ListofPiani = new String[dt.Rows.Count];
            // The counter is 1-based, but both the row and the array are indexed at i - 1, so row
            // 0's Nome lands in slot 0.
            for (int i = 1; i <= dt.Rows.Count; i++)
                _ListofPiani[i - 1] = (string)dt.Rows[i - 1]["Nome"];
        }

        #region NonProtected Functions
        public override string objectName()
        {
            return "ColonnaVentilazione";
        }
        public override string objectListName()
        {
            return "Colonne Ventilazione";
        }
        public override int csiType()
        {
            return __OT_COLONNA_VENTILAZIONE;
        }
        public override int csiParent()
        {
            return csiEdificio.__OT_PIANO;
        }

        /// <summary>
        /// Pairs this object's Piano field with the parent floor's Nome field.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }
        public override string getBlockRef(int mode)
        {
            return component.getBlocksPath() + "fecale.dwg";
        }
        public override int getIcon(int mode)
        {
            if (mode == 1)
                return __IT_COLONNA_VENTILAZIONE;
            return __IT_COLONNA_VENTILAZIONE;
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            base.newGraphObject(req);
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = csiActions.__DO_AT_FINISH;
            ac.target = req.cadview;
            // The object is fetched with index 0 and only then given a data row and defaults, so
            // the Nome and Piano written next go into that new row.
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            // Nome takes the object's numeric ID value, so each new column is named after its ID.
            ac.csiObj.setVar("Nome", ac.csiObj.getVarI(csiObject.__PROP_ID));
            // Piano receives the Nome of the floor currently selected in the component, which
            // matches the link declared in csiParentRelation.
            ac.csiObj.setVar("Piano", component.getObject(csiEdificio.__OT_PIANO, component.getCurrentObject(csiEdificio.__OT_PIANO)).getVarS("Nome"));
            ac.ot_type = csiType();
            ac.component = component;
            // Any non-null result from handleCommand makes the method return false; only a null
            // result returns true.
            if (!ReferenceEquals(component.handleCommand(ac), null))
                return false;
            return true;
        }

        /// <summary>
        /// Only X and Y are kept; Z, mode, req and index are ignored, and the call always reports
        /// success.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            this.X = X;
            this.Y = Y;
            return true;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D.face3D f = new csiShape3D.face3D();
            f.fill = getBlockRef(0);
            // The rectangle sits at the stored X,Y with zero elevation, is B by H and is rotated
            // by getRotZ; without a typology both sizes are 0.
            f.setRectangleXY(X, Y, 0, B, H, getRotZ());
            csiShape2D s = new csiShape2D();
            s.tooltip = "Colonna di scarico " + Nome;
            s.ot_type = csiType();
            s.objID = ID;
            s.setPolyline(f.fill, csiColor.foreground, f.points.ToArray(), true, 0, "");
            return s;
        }
        /// <summary>
        /// Empty, so this type draws nothing here; its 2D geometry comes from getShape2D.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
        }
        #endregion

        [Description("Larghezza")
        , Category("Geometria")
        ]
        public Double B
        {
            get
            {
                // When no typology is set, the size reads 0.
                csiTipologia t = getTipologia();
                if (!Object.ReferenceEquals(t, null))
                    return t.Forma2D.getLunghezza(uSdM_L.m);
                return 0;
            }
        }

        [Description("Lunghezza")
        , Category("Geometria")
        ]
        public Double H
        {
            get
            {
                csiTipologia t = getTipologia();
                if (!Object.ReferenceEquals(t, null))
                    return t.Forma2D.getLarghezza(uSdM_L.m);
                return 0;
            }
        }
    }
}
