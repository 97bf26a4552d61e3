using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixPilastro : zenlelixElement
    {

        public zenlelixPilastro(zenlelixComponent component) : base(component, 0) { }
        public zenlelixPilastro(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixPilastro(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");

        }

        public override void init()
        {
            base.init();
            zenlelixEdificio.checkPiani(component);
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixPilastro p = (zenlelixPilastro)zenlelixObj;
            Nome = ID.ToString();
            Piano = p.Piano;
            X = p.X + 1;
            Y = p.Y + 1;
            setRotZ(p.getRotZ());
            Tipologia = p.Tipologia;
        }

        public override string objectName() { return "Pilastro"; }
        public override string objectListName() { return "Pilastri"; }
        public override int zenlelixType() { return 402; }
        public override int zenlelixParent() { return 400; } // Piano
        public override string[] zenlelixParentRelation() { return new string[] { "Piano", "Nome" }; }

        public override string getBlockRef(int drawnum)
        {
            return component.getBlocksPath() + "PilastroR.dwg";
        }

        public override int getIcon(int mode)
        {
            if (mode == 1) return 509; else return 527;
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            return "Pilastro " + Nome;
        }

        public zenlelixPiano getPiano()
        {
            return (zenlelixPiano)component.getObject(zenlelixParent(), "Nome", Piano);
        }

        public override zenlelixRifInfo getRif()
        {
            return getPiano().getChildRif();
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
            else return zenlelixCheck.getTrue();
        }

        public override double getVolume() { return getPiano().h * getTipologia().Forma2D.getLunghezza(uSdM_L.m) * getTipologia().Forma2D.getLarghezza(uSdM_L.m); }
        public override double getLunghezza(int drawmode) { return getPiano().h; }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixTipologia ti = getTipologia();
            if (Object.Equals(ti, null)) return null;
            zenlelixShape2D p = ti.getShape2D(mode, null);
            p.setTooltip(getTooltip(mode));
            p.setLink(zenlelixType(), ID);
            if (!Object.Equals(rif, null)) p.translate(rif.x + X, rif.y + Y);
            if (getRotZ() != 0) p.rotate(component.getAlfaTXT(getRotZ()));
            return (p);
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixPiano piano = getPiano();
            zenlelixTipologia ti = getTipologia();
            double h = piano.h;
            zenlelixShape3D p = ti.getShape3D(mode, null);
            p.setTooltip(getTooltip(mode));
            p.setLink(zenlelixType(), ID);
            if (!Object.Equals(rif, null)) p.translate(rif.x + X, rif.y + Y, rif.z + Z);
            return (p);
        }

        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixObject p = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), zenlelixColor.foreground, (int)LineWeight.weight_0, true);
            string oldlay = mode.cadView.changeLayer(objectName());
            if (mode.drawmode == 0)
            {
                zenlelixRifInfo ri = getRif(p);
                zenlelixShape2D p2 = getShape2D(mode, ri);
                if (!object.Equals(p2, null)) p2.draw(mode.cadView);
            }
            else if(mode.drawmode == 1)
            {
                zenlelixShape3D p3 = getShape3D(mode, getRif(p));
                if (!object.Equals(p3, null)) p3.drawSolid(mode.cadView);
            }
            mode.cadView.changeLayer(oldlay);

        }

        public override bool newGraphObject(zenlelixNewObjectRequest req)
        {
            if (Object.Equals(req.objParent, null)) req.objParent = component.getDrawObject(req.cadview);
            zenlelixActionCommand ct = new zenlelixActionCommand();
            ct.cmd = zenlelixActionCommand.Cmds.New;
            ct.target = req.cadview;
            ct.zenlelixObj = component.getObject(zenlelixType(), 0);
            ct.zenlelixObj.createDataRow();
            ct.zenlelixObj.setDefault();
            ct.zenlelixObj.setVar("Piano", req.objParent.getVarS("Nome"));
            ct.ot_type = zenlelixType();
            ct.component = component;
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
                if (!Object.Equals(zenlelixEdificio._ListofPiani, null) && zenlelixEdificio._ListofPiani.Length != 0) return getCheckString("Piano", zenlelixEdificio._ListofPiani[0]); else return "";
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
                if (context.PropertyDescriptor.Name.Equals("Piano")) return new StandardValuesCollection(zenlelixEdificio._ListofPiani);
                else return null;
            }
        }

    }
}
