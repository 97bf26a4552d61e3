/*
 * Registers the HEC-RAS object types (project, river, reach, station, junction and options) with
 * this component, then lets every subcomponent register its own types before the data set is
 * built. getObject turns a numeric type code and an index into a new object with a data row, and
 * hands unknown codes to the base component. onLoad makes sure one project and one options object
 * exist, and both getMainObject and getProject return the project at index 1.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiHECRAS : selbeZa.csiComponent
    {
        private selbeZa.csiTerritorio territorio = null;

        private selbeZa.csiHECRASProject project = null;

        /// <summary>
        /// The base component gets the path and an empty second argument.
        /// </summary>
        public csiHECRAS(string path) : base(path, "")
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new selbeZa.csiHECRASProject(this));

            registerObject(new selbeZa.csiHECRASRiver(this));
            registerObject(new selbeZa.csiHECRASReach(this));
            registerObject(new selbeZa.csiHecRasStation(this));
            registerObject(new selbeZa.csiHecRasJunction(this));

            registerObject(new selbeZa.csiHECRASOptions(this));

            // wizardData is reset to null on every registration pass.
            if (!object.Equals(wizardData, null))
                wizardData = null;

            // Each non-null subcomponent is bound to this component before it registers its own
            // objects, so that its registrations are attached to this component.
            foreach (selbeZa.ISubComponent sc in subComponents)
            {
                if (!object.Equals(sc, null))
                {
                    sc.setComponent(this);
                    sc.registerObjects();
                }
            }

            // createDataSet runs only after this component and all subcomponents have registered
            // their object types.
            createDataSet();
            warnings = new List<selbeZa.csiObjectMsgLink>();
        }

        public override int getRootImage()
        {
            return 177;
        }

        /// <summary>
        /// Each call builds a new object for the requested index; it does not look up an existing
        /// instance. Codes not matched here fall through to the base component.
        /// </summary>
        public override selbeZa.csiObject getObject(int ot_type, int index, bool bInit)
        {
            selbeZa.csiObject obj = null;
            switch (ot_type)
            {
                case 1203: //HECRASPRJ
                    obj = new selbeZa.csiHECRASProject(this, index);
                    break;
                case 1204: //HECRASRIV
                    obj = new selbeZa.csiHECRASRiver(this, index);
                    break;
                case 1205: //HECRASREA
                    obj = new selbeZa.csiHECRASReach(this, index);
                    break;
                case 1206: //HECRASST
                    obj = new selbeZa.csiHecRasStation(this, index);
                    break;
                case selbeZa.core.csiType.csiSewerJunction_river: //HECRASJUN
                    obj = new selbeZa.csiHecRasJunction(this, index);
                    break;
                case 1202: //HECRASOPT
                    obj = new selbeZa.csiHECRASOptions(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }

            // A data row is created for any non-null result, including objects returned by the
            // base component.
            if (object.Equals(obj, null) == false)
                obj.createDataRow();

            return obj;
        }

        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "HECRAS";
        }

        public override int getCodeApp()
        {
            return 110; //103+7 garreRel
        }

        public override string getDriverName()
        {
            return "HECRAS";
        }

        /// <summary>
        /// The switch has no cases, so every action goes to the base handler.
        /// </summary>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            Dictionary<string, string> r;
            selbeZa.csiActionCommand ac = new selbeZa.csiActionCommand(this, sender);
            switch (action)
            {
            }
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);

            // These checks run after the base load has finished.
            checkSingleObj(1203); // progetto HECRAS
            checkSingleObj(1202); // opzioni simulazione HECRAS

            // The modified flag is cleared last, so loading and these checks leave the component
            // unmodified.
            setModified(false);
        }

        public override selbeZa.csiObject getMainObject()
        {
            return getObject(1203, 1);
        }

        /// <summary>
        /// Casts the main project object (type 1203, index 1) to its concrete class.
        /// </summary>
        public selbeZa.csiHECRASProject getProject()
        {
            return (selbeZa.csiHECRASProject)getObject(1203, 1);
        }
    }
}
