/*
 * Holds several building models, each stored as a csiModel record that points to its own model
 * file. Element building, reference building and calculation actions are passed on to the
 * component of every enabled model. registerObjects registers the model type, then lets each
 * sub-component register its own objects, and only then creates the data set. addBuildMod makes a
 * new model by copying a template file and saving the territory limits relative to their first
 * vertex. That first vertex becomes the model's position.
 */
using System;
using selbeZa.core;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiMultiComponent : csiComponent
    {
        public csiMultiComponent(string path)
            : base(path, "")
        {
        }

        public override void registerObjects()
        {
            // The base types are registered first, then the model type.
            base.registerObjects();

            registerObject(new csiModel(this), "Modelli", "Edificio");

            foreach (ISubComponent item in subComponents)
            {
                // Null sub-components are skipped. The others get this container through
                // setComponent before they register, so what they register goes into this
                // component.
                if (!object.Equals(item, null))
                {
                    item.setComponent(this);
                    item.registerObjects();
                }
            }
            // createDataSet runs last, after the model type and every non-null sub-component have
            // registered their objects.
            createDataSet();
        }

        /// <summary>
        /// Model records are built here with the bInit flag passed on, and every other type goes to
        /// the base. Any non-null result gets its data row before it is returned.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject ret = null;
            switch (ot_type)
            {
                case csiObject.OT_MODELLOGENERALE:
                    {
                        ret = new csiModel(this, index, bInit);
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
            return csiLib.APP_MODEL;
        }

        public override string getDriverName()
        {
            return "MultiModel";
        }

        public override csiObject getObject(int ot_type, string propName, string propValue, bool bInit)
        {
            return base.getObject(ot_type, propName, propValue, bInit);
        }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            // The component is marked unmodified after the base load, so loading or creating a
            // document does not by itself count as an unsaved change.
            setModified(false);
        }

        /// <summary>
        /// Returns null if the template is missing, the copy fails or createComponent returns null.
        /// The new file goes in the active file's directory and is named after Name with the .costr
        /// extension. An existing file with that name is overwritten.
        /// </summary>
        public csiModel addBuildMod(string Name, string Descrizione, point3D[] limitiTer)
        {
            csiModel mod = null;
            string modelfileName = getActiveFileName(csiLib.FN_FULLDIRONLY) + Name + ".costr";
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
            csiComponent tcomponent = csiActionCommand.createComponent(this, this, modelfileName);
            if (!object.Equals(tcomponent, null))
            {
            // The limits are passed through Polygon.trasform2Standard first. pt0 is built from the
            // first vertex before the loop, its x and y are subtracted from every vertex, and
            // afterwards pt0 becomes the model's X, Y and Z.
            limitiTer = Polygon.trasform2Standard(limitiTer);
            point3D pt0 = new point3D(limitiTer[0]);

            csiTerritorio ter = tcomponent.getTerritorio();
                if (!object.Equals(ter, null))
                {
                    foreach (point3D  item in limitiTer)
                    {
                        item.x -= pt0.x;
                        item.y -= pt0.y;
                    }
                    ter.saveCoords(0, limitiTer);
                }
            // The sub-component is saved before the model record is created, so the record refers
            // to a file that already holds the shifted limits.
            tcomponent.Save();

                // Index 0 asks for a new model object. Its name, description and type are read
                // back from the saved model, Tipologia is set to Costruzione, and Riferimento
                // stores the file path that getComponent of the model is expected to open.
                mod = (csiModel)getObject(csiObject.OT_MODELLOGENERALE, 0);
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

        /// <summary>
        /// Models are read by index from 1 up to the count. A model is skipped when Disabilitato is
        /// set or its component is null. Each model builds into this container with bClear false,
        /// so OT_ELEMENT is emptied at most once, here, and never between models.
        /// </summary>
        public override void makeElements(csiComponent container, string tags, bool bClear)
        {
            if (bClear) clearData(csiObject.OT_ELEMENT);

            int count = getDataCount(csiObject.OT_MODELLOGENERALE);

            for (int i = 1; i <= count; i++)
            {
                csiModel mod = (csiModel)getObject(csiObject.OT_MODELLOGENERALE, i);
                if (!mod.Disabilitato)
                {
                        csiComponent tcomponent = mod.getComponent();
                        if (!object.Equals(tcomponent, null)) tcomponent.makeElements(this, tags, false);
                }
            }
            return;
        }

        public override void makeReferences(csiComponent container, string tags, bool bClear)
        {
            // Like makeElements, this clears OT_ELEMENT when bClear is set, and each model is
            // called with bClear false.
            if (bClear) clearData(csiObject.OT_ELEMENT);

            int count = getDataCount(csiObject.OT_MODELLOGENERALE);

            for (int i = 1; i <= count; i++)
            {
                csiModel mod = (csiModel)getObject(csiObject.OT_MODELLOGENERALE, i);
                if (!mod.Disabilitato)
                {
                        csiComponent tcomponent = mod.getComponent();
                        if (!object.Equals(tcomponent, null)) tcomponent.makeReferences(this, tags, false);
                }
            }
            return;
        }

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Actions numbered below act_Calculate are handled only by the base. From
            // act_Calculate upward, the action goes only to the enabled models.
            if (action < act_Calculate)
            {
                base.ExecuteAction(sender, action, param1, param2, param3);
                return;
            }

            int count = getDataCount(csiObject.OT_MODELLOGENERALE);

            for (int i = 1; i <= count; i++)
            {
                csiModel mod = (csiModel)getObject(csiObject.OT_MODELLOGENERALE, i);
                if (!mod.Disabilitato)
                {
                        csiComponent tcomponent = mod.getComponent();
                        if (!object.Equals(tcomponent, null))
                        {
                            // Messages are cleared before each model runs and checked right after.
                            // The prefix is the model's file name in brackets followed by param3,
                            // so the reports of different models can be told apart.
                            tcomponent.clearMessages();
                            tcomponent.ExecuteAction(sender, action, param1, param2, param3);
                            tcomponent.checkMessages("[" + tcomponent.getActiveFileName(2) + "]->" + param3);
                        }
                }
            }
        }
    }
}
