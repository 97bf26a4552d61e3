using System;
using System.Data;
using System.CodeDom;
using System.ComponentModel;
using System.Xml.Serialization;

namespace selbeZa
{
    public class zenlelixDiramazioneVentilazioneSecondaria : zenlelixFlowSegment
    {
        #region Inizializzazioni
        public zenlelixDiramazioneVentilazioneSecondaria(zenlelixComponent component)
            : base(component)
        {
        }
        public zenlelixDiramazioneVentilazioneSecondaria(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
            DataTable impianto = component.getDataTable(zenlelixTypes.ID_Edificio);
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
        public override int zenlelixType()
        {
            return (zenlelixTypes.ID_Tubazioni);
        }
        public override int zenlelixParent()
        {
            return (zenlelixTypes.ID_Edificio);
        }
        public override string[] zenlelixParentRelation()
        {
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
            if (mode == 1)
                return (1020);
            else
                return (1020);
        }
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape3D.face3D face3d = new zenlelixShape3D.face3D();
            face3d.fill = getBlockRef(-1);

            coords = loadCoords(mode.drawmode);
            for (int i = 1; i <= coords.Length; i++)
            {
                face3d.points.Add(new point3D(coords[i - 1].x, coords[i - 1].y, 1));
            }

            zenlelixShape2D shape = new zenlelixShape2D();
            shape.tooltip = "Tubazione " + this.Nome;
            shape.ot_type = this.zenlelixType();
            shape.objID = this.ID;
            return shape;
        }

        public override void draw(zenlelixDrawMode mode)
        {
            mode.cadView.setTooltip("Tubazione" + this.ID.ToString());
            mode.cadView.setLink(this.zenlelixType(), this.index);
            mode.cadView.addBlock3d(this.X, this.Y, 0, getBlockRef(0), 0.1, 0.1, 0, "", false);
            mode.cadView.changeLayer("0");
        }
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            base.newGraphObject(req);
            zenlelixActionCommand ac = new zenlelixActionCommand();
            ac.cmd = zenlelixActionCommand.cmd_addObject;
            ac.target = req.cadview;
            ac.zenlelixObj = component.getObject(zenlelixType(), 0);//new item
            ac.zenlelixObj.createDataRow();
            ac.zenlelixObj.setDefault();

            ac.zenlelixObj.setVar("Nome", ac.zenlelixObj.getVarI("ID"));
            ac.zenlelixObj.setVar("Piano", component.getObject(zenlelixTypes.ID_Edificio, component.getCurrentObject(zenlelixTypes.ID_Edificio)).getVarS("Nome"));
            ac.ot_type = zenlelixType();
            ac.component = component;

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
            public override bool GetStandardValuesExclusive
                (ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues
                (ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano")) return new StandardValuesCollection(zenlelixEdificio._ListofPiani);
                if (context.PropertyDescriptor.Name.Equals("Vano")) return new StandardValuesCollection(zenlelixEdificio._ListofVani);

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
                double res = getLunghezza((int)zenlelixDrawView.zenlelixDrawViewType.vPianta);
                if (res != 0) return (res); else return (getVarD("Lunghezza"));
            }
            set
            {
                double val = getLunghezza((int)zenlelixDrawView.zenlelixDrawViewType.vPianta);
                if (val != 0) setVar("Lunghezza", val); else setVar("Lunghezza", value);
            }
        }

        #endregion
        #endregion

    }
}
