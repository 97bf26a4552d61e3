using System.Collections.Generic;

namespace garreRel
{
    public class zenlelixHECRAS : selneNor.zenlelixComponent
    {
        private selneNor.zenlelixTerritorio territorio = null;

        private selneNor.zenlelixHECRASProject project = null;

        public zenlelixHECRAS(string path) : base(path, "")
        {
        }

        public override void registerObjects()
        {
            registerObject(new selneNor.zenlelixHECRASProject(this));

            registerObject(new selneNor.zenlelixHECRASRiver(this));
            registerObject(new selneNor.zenlelixHECRASReach(this));
            registerObject(new selneNor.zenlelixHecRasStation(this));
            registerObject(new selneNor.zenlelixHecRasJunction(this));

            registerObject(new selneNor.zenlelixHECRASOptions(this));

            if (!object.Equals(wizardData, null))
                wizardData = null;

            foreach (selneNor.ISubComponent sc in subComponents)
            {
                if (!object.Equals(sc, null))
                {
                    sc.setComponent(this);
                    sc.registerObjects();
                }
            }

            createDataSet();
            warnings = new List<selneNor.zenlelixObjectMsgLink>();
        }

        public override int getRootImage()
        {
            return 177;
        }

        public override selneNor.zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            selneNor.zenlelixObject obj = null;
            switch (ot_type)
            {
                case 1203: //HECRASPRJ
                    obj = new selneNor.zenlelixHECRASProject(this, index);
                    break;
                case 1204: //HECRASRIV
                    obj = new selneNor.zenlelixHECRASRiver(this, index);
                    break;
                case 1205: //HECRASREA
                    obj = new selneNor.zenlelixHECRASReach(this, index);
                    break;
                case 1206: //HECRASST
                    obj = new selneNor.zenlelixHecRasStation(this, index);
                    break;
                case 1201: //HECRASJUN
                    obj = new selneNor.zenlelixHecRasJunction(this, index);
                    break;
                case 1202: //HECRASOPT
                    obj = new selneNor.zenlelixHECRASOptions(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }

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

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            Dictionary<string, string> r;
            selneNor.zenlelixActionCommand ac = new selneNor.zenlelixActionCommand(this, sender);
            switch (action)
            {
            }
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);

            checkSingleObj(1203); // progetto HECRAS
            checkSingleObj(1202); // opzioni simulazione HECRAS

            setModified(false);
        }

        public override selneNor.zenlelixObject getMainObject()
        {
            return getObject(1203, 1);
        }

        public selneNor.zenlelixHECRASProject getProject()
        {
            return (selneNor.zenlelixHECRASProject)getObject(1203, 1);
        }
    }
}
