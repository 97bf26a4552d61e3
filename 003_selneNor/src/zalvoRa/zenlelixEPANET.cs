using System.Collections.Generic;

namespace zalvoRa
{
    public class zenlelixEPANET : selneNor.zenlelixComponent
    {
        private selneNor.zenlelixTerritorio territorio = null;

        private selneNor.zenlelixEpanetProject project = null;

        public zenlelixEPANET(string path) : base(path, "")
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new selneNor.zenlelixEpanetProject(this));

            registerObject(new selneNor.zenlelixEpanetJunction(this));
            registerObject(new selneNor.zenlelixEpanetReservoir(this));
            registerObject(new selneNor.zenlelixEpanetTank(this));

            registerObject(new selneNor.zenlelixEpanetPipe(this));

            registerObject(new selneNor.zenlelixEpanetPump(this));
            registerObject(new selneNor.zenlelixEpanetValve(this));

            registerObject(new selneNor.zenlelixEpanetOptions(this));

            registerObject(new selneNor.zenlelixEpanetPattern(this));
            registerObject(new selneNor.zenlelixEpanetControl(this));
            registerObject(new selneNor.zenlelixEpanetCurve(this));
            registerObject(new selneNor.zenlelixEpanetDemand(this));
            registerObject(new selneNor.zenlelixEpanetQuality(this));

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
                case 1103: //EPANETPRJ
                    obj = new selneNor.zenlelixEpanetProject(this, index);
                    break;
                case 1101: //EPANETJUN
                    obj = new selneNor.zenlelixEpanetJunction(this, index);
                    break;
                case 1104: //EPANETRES
                    obj = new selneNor.zenlelixEpanetReservoir(this, index);
                    break;
                case 1105: //EPANETTAN
                    obj = new selneNor.zenlelixEpanetTank(this, index);
                    break;
                case 1106: //EPANETPIP
                    obj = new selneNor.zenlelixEpanetPipe(this, index);
                    break;
                case 1107: //EPANETPUM
                    obj = new selneNor.zenlelixEpanetPump(this, index);
                    break;
                case 1108: //EPANETVAL
                    obj = new selneNor.zenlelixEpanetValve(this, index);
                    break;
                case 1102: //EPANPOPT
                    obj = new selneNor.zenlelixEpanetOptions(this, index);
                    break;
                case 1111://EPANETPATT
                    obj = new selneNor.zenlelixEpanetPattern(this, index);
                    break;
                case 1113://EPANETCONTR
                    obj = new selneNor.zenlelixEpanetControl(this, index);
                    break;
                case 1112://EPANETCURV
                    obj = new selneNor.zenlelixEpanetCurve(this, index);
                    break;
                case 1109://EPANETDEM
                    obj = new selneNor.zenlelixEpanetDemand(this, index);
                    break;
                case 1110://EPANETQUAL
                    obj = new selneNor.zenlelixEpanetQuality(this, index);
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
            return "EPANET";
        }

        public override int getCodeApp()
        {
            return 109; //102+7 zalvoRa
        }

        public override string getDriverName()
        {
            return "EPANET";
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

            checkSingleObj(1103); // progetto EPANET
            checkSingleObj(1102); // opzioni simulazione EPANET

            setModified(false);
        }
        public override selneNor.zenlelixObject getMainObject()
        {
            return getObject(1103, 1);
        }

        public selneNor.zenlelixEpanetProject getProject()
        {
            return (selneNor.zenlelixEpanetProject)getObject(1103, 1);
        }
    }
}
