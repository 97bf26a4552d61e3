/*
 * Models a building column attached to a floor (Piano) by the floor's name. The column takes its
 * reference point and height from that floor, and its cross-section from its Tipologia. It builds
 * 2D and 3D shapes from the Tipologia shape, placed at the floor reference plus its own X/Y (and Z
 * in 3D), and draws them on a layer named after the object. The floor names shown in the grid come
 * from the static csiEdificio._ListofPiani list, which init() refreshes through
 * csiEdificio.checkPiani.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPilastro : csiElement
    {

        public csiPilastro(csiComponent component) : base(component, 0) { }
        public csiPilastro(csiComponent component, int index) : base(component, index) { init(); }
        public csiPilastro(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Starts from the object the component returns for this type and copies its values.
            // copyFrom shifts X and Y by 1, so the new column does not sit exactly on the one it
            // was copied from.
            copyFrom(component.getObject(csiType()));
            // Replaces the ID-based name that copyFrom assigned with the next free name for this
            // type.
            Nome = component.getNextName(csiType(), "");

        }

        public override void init()
        {
            base.init();
            // Refreshes the shared floor list so that the Piano getter and the dropdown see the
            // current floors.
            csiEdificio.checkPiani(component);
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException if anything other than a csiPilastro is passed
            // in.
            csiPilastro p = (csiPilastro)csiObj;
            Nome = ID.ToString();
            Piano = p.Piano;
            X = p.X + 1;
            Y = p.Y + 1;
            setRotZ(p.getRotZ());
            Tipologia = p.Tipologia;
        }

        public override string objectName() { return "Pilastro"; }
        public override string objectListName() { return "Pilastri"; }
        public override int csiType() { return 402; }
        public override int csiParent() { return 400; } // Piano
        public override string[] csiParentRelation() { return new string[] { "Piano", "Nome" }; }

        public override string getBlockRef(int drawnum)
        {
            return component.getBlocksPath() + "PilastroR.dwg";
        }

        public override int getIcon(int mode)
        {
            if (mode == 1) return 509; else return 527;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Pilastro " + Nome;
        }

        public csiPiano getPiano()
        {
            // Looks up the floor record whose Nome equals this column's Piano; callers such as
            // getRif, getVolume and getLunghezza dereference the result directly.
            return (csiPiano)component.getObject(csiParent(), "Nome", Piano);
        }

        public override csiRifInfo getRif()
        {
            return getPiano().getChildRif();
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Duplicate names are checked only on insert. In other modes only an empty name is
            // rejected.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }

        /// <summary>
        /// Volume is the floor height times the section length times its width, both in metres.
        /// Example: h=3, section 0.3 × 0.4 gives 0.36.
        /// </summary>
        public override double getVolume() { return getPiano().h * getTipologia().Forma2D.getLunghezza(uSdM_L.m) * getTipologia().Forma2D.getLarghezza(uSdM_L.m); }
        public override double getLunghezza(int drawmode) { return getPiano().h; }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia ti = getTipologia();
            // Without a Tipologia there is no section to draw, so no shape is returned.
            if (Object.Equals(ti, null)) return null;
            csiShape2D p = ti.getShape2D(mode, null);
            p.setTooltip(getTooltip(mode));
            p.setLink(csiType(), ID);
            // The shape is translated only when a reference is given, to the reference origin plus
            // the column's own X/Y. Rotation is applied after translation and only for a nonzero
            // RotZ, using the angle converted by getAlfaTXT.
            if (!Object.Equals(rif, null)) p.translate(rif.x + X, rif.y + Y);
            if (getRotZ() != 0) p.rotate(component.getAlfaTXT(getRotZ()));
            return (p);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiPiano piano = getPiano();
            csiTipologia ti = getTipologia();
            if (Object.Equals(ti, null)) return null;
            double h = piano.h;
            csiShape3D p = ti.getShape3D(mode, null);
            p.setTooltip(getTooltip(mode));
            p.setLink(csiType(), ID);
            // The 3D shape is placed at the reference plus X/Y/Z and is not rotated.
            if (!Object.Equals(rif, null)) p.translate(rif.x + X, rif.y + Y, rif.z + Z);
            return (p);
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject p = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldlay = mode.cadView.changeLayer(objectName());
            // Drawmode 0 draws the 2D plan and 1 draws a 3D solid; other modes draw nothing. The
            // previous layer is restored in every case.
            if (mode.drawmode == 0)
            {
                csiRifInfo ri = getRif(p);
                csiShape2D p2 = getShape2D(mode, ri);
                if (!object.Equals(p2, null)) p2.draw(mode.cadView);
            }
            else if(mode.drawmode == 1)
            {
                csiShape3D p3 = getShape3D(mode, getRif(p));
                if (!object.Equals(p3, null)) p3.drawSolid(mode.cadView);
            }
            mode.cadView.changeLayer(oldlay);

        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // With no explicit parent the current draw object is used, and its Nome becomes the
            // new column's Piano.
            if (Object.Equals(req.objParent, null)) req.objParent = component.getDrawObject(req.cadview);
            csiActionCommand ct = new csiActionCommand();
            ct.cmd = csiActionCommand.Cmds.New;
            ct.target = req.cadview;
            ct.csiObj = component.getObject(csiType(), 0);
            ct.csiObj.createDataRow();
            ct.csiObj.setDefault();
            ct.csiObj.setVar("Piano", req.objParent.getVarS("Nome"));
            ct.ot_type = csiType();
            ct.component = component;
            // A non-null result from handleCommand is treated as failure and gives false; null
            // means the command went through.
            if (!Object.Equals(component.handleCommand(ct), null)) return false;
            return true;
        }

        [Description("Piano")]
        [Category("B) Posizione")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        [RefKey(2, "Piano.Nome")]
        public string Piano
        {
            get
            {
                // When the floor list is missing or empty the getter returns "" without touching
                // the row. Otherwise getCheckString is given the first floor name as its fallback
                // value.
                if (!Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length != 0) return getCheckString("Piano", csiEdificio._ListofPiani[0]); else return "";
            }
            set { setVar("Piano", value); }
        }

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
                // Offers the shared floor names as an exclusive list for the Piano property only.
                if (context.PropertyDescriptor.Name.Equals("Piano")) return new StandardValuesCollection(csiEdificio._ListofPiani);
                else return null;
            }
        }

    }
}
