using System;
using selneNor.core;
using System.Windows.Forms;

namespace selneNor
{
    public class zenlelixMultiComponent : zenlelixComponent
    {
        public zenlelixMultiComponent(string path)
            : base(path, "")
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new zenlelixModel(this), "Modelli", "Edificio");

            foreach (ISubComponent item in subComponents)
            {
                if (!object.Equals(item, null))
                {
                    item.setComponent(this);
                    item.registerObjects();
                }
            }
            createDataSet();
        }

        public override zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            zenlelixObject ret = null;
            switch (ot_type)
            {
                case ((int)zenlelixObject.OT_MODELLOGENERALE):
                    {
                        ret = new zenlelixModel(this, index, bInit);
                        break;
                    }
                default:
                    {
                        ret = base.getObject(ot_type, index, bInit);
                        break;
                    }
            };
            if (!object.Equals(ret, null)) ret.createDataRow();
            return ret;
        }


        public override string getVersion()
        {
            return "1.0.1";
        }
        public override string getInfo()
        {
            return "MultiModel";
        }

        public override int getCodeApp()
        {
            return zenlelixLib.APP_MODEL;
        }

        public override string getDriverName()
        {
            return "MultiModel";
        }

        public override zenlelixObject getObject(int ot_type, string propName, string propValue, bool bInit)
        {
            return base.getObject(ot_type, propName, propValue, bInit);
        }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            setModified(false);
        }

        public zenlelixModel addBuildMod(string Name, string Descrizione, point3D[] limitiTer)
        {
            zenlelixModel mod = null;
            string modelfileName = getActiveFileName(zenlelixLib.FN_FULLDIRONLY) + Name + ".costr";
            string template = getModelsPath() + "default.costr";
            if (!System.IO.File.Exists(template)) return mod;
            try
            {
                System.IO.File.Copy(template, modelfileName, true);
            }
            catch
            {
                return mod;
            }
            zenlelixComponent tcomponent = zenlelixActionCommand.createComponent(this, this, modelfileName);
            if (!object.Equals(tcomponent, null))
            {
            limitiTer = Polygon.trasform2Standard(limitiTer);
            point3D pt0 = new point3D(limitiTer[0]);

            zenlelixTerritorio ter = tcomponent.getTerritorio();
                if (!object.Equals(ter, null))
                {
                    foreach (point3D  item in limitiTer)
                    {
                        item.x -= pt0.x;
                        item.y -= pt0.y;
                    }
                    ter.saveCoords(limitiTer);
                }
            tcomponent.Save();

                mod = (zenlelixModel)getObject((int)zenlelixObject.OT_MODELLOGENERALE, 0);
                mod.createDataRow();
                mod.setDefault();
                mod.setVar("Nome", tcomponent.getModelInfo("Nome"));
                mod.setVar("Descrizione", tcomponent.getModelInfo("Descrizione"));
                mod.setVar("Tipo", tcomponent.getModelInfo("Tipo"));
                mod.setVar("Tipologia", "Costruzione");
                mod.Riferimento = modelfileName;
                mod.X        = pt0.x;
                mod.Y        = pt0.y;
                mod.Z        = pt0.z;

                addNewObject(mod);
                tcomponent = null;
            }
            return mod;
        }

        public override void makeElements(zenlelixComponent container, string tags, bool bClear)
        {
            if (bClear) clearData((int)zenlelixObject.OT_ELEMENT);

            int count = getDataCount((int)zenlelixObject.OT_MODELLOGENERALE);

            for (int i = 1; i <= count; i++)
            {
                zenlelixModel mod = (zenlelixModel)getObject((int)zenlelixObject.OT_MODELLOGENERALE, i);
                if (!mod.Disabilitato)
                {
                        zenlelixComponent tcomponent = mod.getComponent();
                        if (!object.Equals(tcomponent, null)) tcomponent.makeElements(this, tags, false);
                }
            }
            return;
        }

        public override void makeReferences(zenlelixComponent container, string tags, bool bClear)
        {
            if (bClear) clearData((int)zenlelixObject.OT_ELEMENT);

            int count = getDataCount((int)zenlelixObject.OT_MODELLOGENERALE);

            for (int i = 1; i <= count; i++)
            {
                zenlelixModel mod = (zenlelixModel)getObject((int)zenlelixObject.OT_MODELLOGENERALE, i);
                if (!mod.Disabilitato)
                {
                        zenlelixComponent tcomponent = mod.getComponent();
                        if (!object.Equals(tcomponent, null)) tcomponent.makeReferences(this, tags, false);
                }
            }
            return;
        }

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action < act_Calculate)
            {
                base.ExecuteAction(sender, action, param1, param2, param3);
                return;
            }

            int count = getDataCount((int)zenlelixObject.OT_MODELLOGENERALE);

            for (int i = 1; i <= count; i++)
            {
                zenlelixModel mod = (zenlelixModel)getObject((int)zenlelixObject.OT_MODELLOGENERALE, i);
                if (!mod.Disabilitato)
                {
                        zenlelixComponent tcomponent = mod.getComponent();
                        if (!object.Equals(tcomponent, null))
                        {
                            tcomponent.clearMessages();
                            tcomponent.ExecuteAction(sender, action, param1, param2, param3);
                            tcomponent.checkMessages("[" + tcomponent.getActiveFileName(2) + "]->" + param3);
                        }
                }
            }
        }
    }
}
