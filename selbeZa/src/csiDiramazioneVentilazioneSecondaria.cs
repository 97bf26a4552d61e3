/*
 * A flow-segment object, reported under the pipe type code with the building type as parent, that
 * supplies its names, CAD block, icon and property-grid fields. getShape2D reads the coordinates
 * loaded for the draw mode and turns them into a polyline at height 1, while draw places a single
 * pipe block at X, Y. newGraphObject prepares an add-object command for a new item: the item's
 * Nome is its own ID and its Piano is the Nome of the current building. The command then goes to
 * the component. Piano offers a closed list from csiEdificio._ListofPiani, and Lunghezza prefers
 * the length measured in plan over the stored value.
 */
using System;
using System.Data;
using System.CodeDom;
using System.ComponentModel;
using System.Xml.Serialization;

namespace selbeZa
{
    public class csiDiramazioneVentilazioneSecondaria : csiFlowSegment
    {
        #region Inizializzazioni
        /// <summary>
        /// Unlike the indexed constructor, this one runs no init.
        /// </summary>
        public csiDiramazioneVentilazioneSecondaria(csiComponent component)
            : base(component)
        {
        }
        public csiDiramazioneVentilazioneSecondaria(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
            DataTable impianto = component.getDataTable((int)csiTypes.ID_Edificio);
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion
        #region ZENLELIX
        public override String objectName()
        {
            return ("DiramazioneVentilazioneSecondaria");
        }
        public override String objectListName()
        {
            return ("Diramazioni di Ventilazioni Secondarie");
        }
        public override int csiType()
        {
            return (int)(csiTypes.ID_Tubazioni);
        }
        public override int csiParent()
        {
            return (int)(csiTypes.ID_Edificio);
        }
        public override string[] csiParentRelation()
        {
            // Returns a new array on each call holding the key names Piano and Nome, in that
            // order.
            string[] parent_keys = new string[2];
            parent_keys[0] = "Piano";
            parent_keys[1] = "Nome";
            return parent_keys;
        }
        public override String getBlockRef(int mode)
        {
            /*
                    mode = 0 //draw
                         = 1 //schema
            */
            String path;
            // Mode -1 yields the literal VUOTO, which getShape2D uses as the face fill. Mode 0
            // gives tubaz.dwg under the component's blocks folder, and any other mode, including
            // 1, gives an empty path.
            if (mode == -1) return("VUOTO");
            if (mode == 0)
            {
                path = component.getBlocksPath() + "tubaz.dwg";
            }
            else
            {
                path = "";
            }
            return (path);
        }
        public override int getIcon(int mode)
        {
            // Both branches give 1020, so every mode returns the same icon.
            if (mode == 1)
                return (1020);
            else
                return (1020);
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D.face3D face3d = new csiShape3D.face3D();
            face3d.fill = getBlockRef(-1);

            // coords is not declared in this class, so the loaded points stay on the object after
            // the call and are visible to other members.
            coords = loadCoords(mode.drawmode);
            // The 1-based loop reads coords[i - 1], so it visits every loaded point in order and
            // gives each a z of 1: (2.0, 3.5) becomes (2.0, 3.5, 1). With no coordinates the
            // polyline gets no points.
            for (int i = 1; i <= coords.Length; i++)
            {
                face3d.points.Add(new point3D(coords[i - 1].x, coords[i - 1].y, 1));
            }

            csiShape2D shape = new csiShape2D();
            shape.tooltip = "Tubazione " + this.Nome;
            shape.ot_type = this.csiType();
            shape.objID = this.ID;
            // The first argument is face3d.fill, which holds the VUOTO string set above; the
            // points are the plan coordinates gathered in the loop.
            shape.setPolyline(face3d.fill, csiColor.foreground, face3d.points.ToArray(), false, 0, "");
            return shape;
        }

        public override void draw(csiDrawMode mode)
        {
            // This tooltip joins the text to ID with no space, while getShape2D uses Nome after a
            // space.
            mode.cadView.setTooltip("Tubazione" + this.ID.ToString());
            mode.cadView.setLink(this.csiType(), this.index);
            // The block from getBlockRef(0) is placed at X, Y with z 0, and the layer is then
            // switched to "0".
            mode.cadView.addBlock3d(this.X, this.Y, 0, getBlockRef(0), 0.1, 0.1, 0, "", false);
            mode.cadView.changeLayer("0");
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            base.newGraphObject(req);
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = csiActionCommand.cmd_addObject;
            ac.target = req.cadview;
            // Index 0 asks the component for a new item. createDataRow and setDefault run before
            // the setVar calls, so Nome and Piano are the last values written to the new row.
            ac.csiObj = component.getObject(csiType(), 0);//new item
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();

            // Nome takes the new item's integer ID.
            ac.csiObj.setVar("Nome", ac.csiObj.getVarI("ID"));
            // Piano is copied from the Nome of the building object that the component marks as
            // current.
            ac.csiObj.setVar("Piano", component.getObject((int)csiTypes.ID_Edificio, component.getCurrentObject((int)csiTypes.ID_Edificio)).getVarS("Nome"));
            ac.ot_type = csiType();
            ac.component = component;

            // Only a null result from handleCommand makes this method return true; any other
            // result returns false.
            if (!ReferenceEquals(component.handleCommand(ac), null))
                return (false);
            return (true);

        }

        #endregion
        #region PROPERTY
        [Category("Posizione")]
        [Description("Piano")]
        [RefKey(2, "Piano.Nome")]
        [TypeConverter(typeof(objStringConverter))]
        public String Piano
        {
            get
            {
                // A null from getVarS becomes the empty string, so the grid never receives null.
                String ret = "";
                string val = getVarS("Piano");
                if (val != null) ret = val; else { }
                return ret;
            }
            set { setVar("Piano", value); }
        }
        #region PROPRIETA ASSOCIATE A SCHEMA
        public class objStringConverter : StringConverter
        {
            public override bool
                GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Returning true makes the grid accept only values from the standard list.
            /// </summary>
            public override bool GetStandardValuesExclusive
                (ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues
                (ITypeDescriptorContext context)
            {
                // Piano draws its choices from csiEdificio._ListofPiani and Vano from
                // csiEdificio._ListofVani; any other property name gets null.
                if (context.PropertyDescriptor.Name.Equals("Piano")) return new StandardValuesCollection(csiEdificio._ListofPiani);
                if (context.PropertyDescriptor.Name.Equals("Vano")) return new StandardValuesCollection(csiEdificio._ListofVani);

                return (null);
            }
        }
        #endregion
        #region PROPRIETA' DI POSIZIONE
        [Category("Posizione")]
        [Description("Coordinata X")]
        public double X
        {
            get { return (getVarD("X")); }
            set { setVar("X", value); }
        }
        [Category("Posizione")]
        [Description("Coordinata Y")]
        public double Y
        {
            get { return (getVarD("Y")); }
            set { setVar("Y", value); }
        }
        #endregion
        #region PROPRIETA DI GEOMETRIA
        [Category("Geometria")]
        [Description("Lunghezza")]

        public double Lunghezza
        {
            get
            {
                // A nonzero plan length wins. The getter falls back to the stored Lunghezza
                // variable only when the measured length is exactly 0.
                double res = getLunghezza(csiDrawView.csiDrawViewType.vPianta);
                if (res != 0) return (res); else return (getVarD("Lunghezza"));
            }
            set
            {
                // The setter also prefers the plan length. When that length is nonzero the
                // assigned value is ignored: setting 5 while the plan gives 3.2 stores 3.2.
                double val = getLunghezza(csiDrawView.csiDrawViewType.vPianta);
                if (val != 0) setVar("Lunghezza", val); else setVar("Lunghezza", value);
            }
        }

        #endregion
        #endregion

    }
}
