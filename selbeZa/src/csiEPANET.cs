/*
 * Holds an EPANET water-network model as a component. It registers the network's object types,
 * builds new objects from their type numbers, and on load checks the single project and
 * simulation-options objects. registerObjects and getObject cover the same thirteen object
 * classes: the first declares them, and the second creates one for a given type and index. The
 * project object at index 1 is the component's main object.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiEPANET : selbeZa.csiComponent
    {
        private selbeZa.csiTerritorio territorio = null;

        private selbeZa.csiEpanetProject project = null;

        public csiEPANET(string path) : base(path, "")
        {
        }

        /// <summary>
        /// Registration runs in a fixed order: first the base types, then this component's types,
        /// then each non-null sub-component after it is attached to this component. Only after that
        /// are the data set created and the warning list reset, so the data set is built once every
        /// type is registered.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new selbeZa.csiEpanetProject(this));

            registerObject(new selbeZa.csiEpanetJunction(this));
            registerObject(new selbeZa.csiEpanetReservoir(this));
            registerObject(new selbeZa.csiEpanetTank(this));

            registerObject(new selbeZa.csiEpanetPipe(this));

            registerObject(new selbeZa.csiEpanetPump(this));
            registerObject(new selbeZa.csiEpanetValve(this));

            registerObject(new selbeZa.csiEpanetOptions(this));

            registerObject(new selbeZa.csiEpanetPattern(this));
            registerObject(new selbeZa.csiEpanetControl(this));
            registerObject(new selbeZa.csiEpanetCurve(this));
            registerObject(new selbeZa.csiEpanetDemand(this));
            registerObject(new selbeZa.csiEpanetQuality(this));

            if (!object.Equals(wizardData, null))
                wizardData = null;

            foreach (selbeZa.ISubComponent sc in subComponents)
            {
                if (!object.Equals(sc, null))
                {
                    sc.setComponent(this);
                    sc.registerObjects();
                }
            }

            createDataSet();
            warnings = new List<selbeZa.csiObjectMsgLink>();
        }

        public override int getRootImage()
        {
            return 177;
        }

        /// <summary>
        /// Maps a type number to a new object with the given index. Any number not listed here goes
        /// to the base, which is the only path that receives bInit; the objects built here do not
        /// use it.
        /// </summary>
        public override selbeZa.csiObject getObject(int ot_type, int index, bool bInit)
        {
            selbeZa.csiObject obj = null;
            switch (ot_type)
            {
                case comp.csiEpanet: //EPANETPRJ
                    obj = new selbeZa.csiEpanetProject(this, index);
                    break;
                case 1101: //EPANETJUN
                    obj = new selbeZa.csiEpanetJunction(this, index);
                    break;
                case 1104: //EPANETRES
                    obj = new selbeZa.csiEpanetReservoir(this, index);
                    break;
                case 1105: //EPANETTAN
                    obj = new selbeZa.csiEpanetTank(this, index);
                    break;
                case 1106: //EPANETPIP
                    obj = new selbeZa.csiEpanetPipe(this, index);
                    break;
                case 1107: //EPANETPUM
                    obj = new selbeZa.csiEpanetPump(this, index);
                    break;
                case 1108: //EPANETVAL
                    obj = new selbeZa.csiEpanetValve(this, index);
                    break;
                case comp.csiEpanetOptions: //EPANPOPT
                    obj = new selbeZa.csiEpanetOptions(this, index);
                    break;
                case 1111://EPANETPATT
                    obj = new selbeZa.csiEpanetPattern(this, index);
                    break;
                case 1113://EPANETCONTR
                    obj = new selbeZa.csiEpanetControl(this, index);
                    break;
                case 1112://EPANETCURV
                    obj = new selbeZa.csiEpanetCurve(this, index);
                    break;
                case 1109://EPANETDEM
                    obj = new selbeZa.csiEpanetDemand(this, index);
                    break;
                case 1110://EPANETQUAL
                    obj = new selbeZa.csiEpanetQuality(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }

            // Every non-null result gets its data row created here, including one that came from
            // the base. A null result is returned as it is.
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
            selbeZa.csiActionCommand ac = new selbeZa.csiActionCommand(this, sender);
            switch (action)
            {
            }
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// After the base load, checkSingleObj is called for the project type and the options type.
        /// The modified flag is then cleared, so the component starts out unmodified once loading
        /// ends.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);

            checkSingleObj(comp.csiEpanet); // progetto EPANET
            checkSingleObj(comp.csiEpanetOptions); // opzioni simulazione EPANET

            setModified(false);
        }
        public override selbeZa.csiObject getMainObject()
        {
            return getObject(comp.csiEpanet, 1);
        }

        /// <summary>
        /// Returns the same object as getMainObject, the project at index 1, typed as
        /// csiEpanetProject.
        /// </summary>
        public selbeZa.csiEpanetProject getProject()
        {
            return (selbeZa.csiEpanetProject)getObject(comp.csiEpanet, 1);
        }
    }
}
