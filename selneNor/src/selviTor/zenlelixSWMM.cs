/*
 * Registers the SWMM object types on its base component and builds them on request from numeric
 * type codes. registerObjects adds one instance of each type, binds and registers each non-null
 * sub-component, then creates the data set and a new warnings list. getObject maps codes 1001–1013
 * to new objects with an index and gives each non-null result a data row. onLoad checks the
 * project (1006) and options (1005) codes, which getMainObject and getProject fetch with index 1.
 */
using System.Collections.Generic;

namespace selviTor
{
    public class zenlelixSWMM : selneNor.zenlelixComponent
    {
        public zenlelixSWMM(string path) : base(path, "")
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new selneNor.zenlelixSwmmProject(this));

            registerObject(new selneNor.zenlelixSwmmRainGage(this));
            registerObject(new selneNor.zenlelixSwmmSubcatchment(this));

            registerObject(new selneNor.zenlelixSwmmJunction(this));
            registerObject(new selneNor.zenlelixSwmmOutfall(this));
            registerObject(new selneNor.zenlelixSwmmDivider(this));
            registerObject(new selneNor.zenlelixSwmmStorageUnit(this));

            registerObject(new selneNor.zenlelixSwmmConduit(this));

            registerObject(new selneNor.zenlelixSwmmPump(this));
            registerObject(new selneNor.zenlelixSwmmOrifice(this));
            registerObject(new selneNor.zenlelixSwmmWeir(this));
            registerObject(new selneNor.zenlelixSwmmOutlet(this));

            registerObject(new selneNor.zenlelixSwmmOptions(this));

            if (!object.Equals(wizardData, null))
                wizardData = null;

            // Each sub-component is bound to this component before its own registerObjects runs;
            // null entries in subComponents are skipped.
            foreach (selneNor.ISubComponent sc in subComponents)
            {
                if (!object.Equals(sc, null))
                {
                    sc.setComponent(this);
                    sc.registerObjects();
                }
            }

            // createDataSet comes after every registration, the sub-components' included, and
            // warnings starts empty on each call.
            createDataSet();
            warnings = new List<selneNor.zenlelixObjectMsgLink>();

        }

        public override int getRootImage()
        {
            return 177;
        }

        /// <summary>
        /// ot_type selects the class and index goes to its constructor; bInit is passed on only in
        /// the base fallback for codes the switch does not list.
        /// </summary>
        public override selneNor.zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            selneNor.zenlelixObject obj = null;
            // Codes: 1001 junction, 1002 conduit, 1003 rain gage, 1004 subcatchment, 1005 options,
            // 1006 project, 1007 outfall, 1008 divider, 1009 storage unit, 1010 pump, 1011
            // orifice, 1012 weir, 1013 outlet, the same set that registerObjects adds.
            switch (ot_type)
            {
                case 1006://SWMMPRJ
                    obj = new selneNor.zenlelixSwmmProject(this, index);
                    break;
                case 1003://Pluviometro
                    obj = new selneNor.zenlelixSwmmRainGage(this, index);
                    break;
                case 1004://bPluviometro
                    obj = new selneNor.zenlelixSwmmSubcatchment(this, index);
                    break;
                case 1001://swmmjunction
                    obj = new selneNor.zenlelixSwmmJunction(this, index);
                    break;
                case 1007://taqnodo
                    obj = new selneNor.zenlelixSwmmOutfall(this, index);
                    break;
                case 1008:
                    obj = new selneNor.zenlelixSwmmDivider(this, index);
                    break;
                case 1009:
                    obj = new selneNor.zenlelixSwmmStorageUnit(this, index);
                    break;
                case 1002:
                    obj = new selneNor.zenlelixSwmmConduit(this, index);
                    break;
                case 1010:
                    obj = new selneNor.zenlelixSwmmPump(this, index);
                    break;
                case 1011:
                    obj = new selneNor.zenlelixSwmmOrifice(this, index);
                    break;
                case 1012:
                    obj = new selneNor.zenlelixSwmmWeir(this, index);
                    break;
                case 1013:
                    obj = new selneNor.zenlelixSwmmOutlet(this, index);
                    break;

                case 1005:
                    obj = new selneNor.zenlelixSwmmOptions(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }
            
            // Objects from the base fallback get a data row too; a null from the base is returned
            // without one.
            if(object.Equals(obj,null)==false)
                obj.createDataRow();

            return obj;
        }

        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "SWMM";
        }

        public override int getCodeApp()
        {
            return 90; //selviTor
        }

        /// <summary>
        /// Returns the same string as getInfo.
        /// </summary>
        public override string getDriverName()
        {
            return "SWMM";
        }

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            Dictionary<string, string> r;
            selneNor.zenlelixActionCommand ac = new selneNor.zenlelixActionCommand(this, sender);
            switch (action)
            {
            }
            // Every action reaches base.ExecuteAction with its arguments unchanged.
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);

            // Both checks run after base.onLoad for new and loaded data alike; bNew goes only to
            // the base.
            checkSingleObj(1006); //1006 SWMM_PRJ
            checkSingleObj(1005); // opzioni simulazione SWMM

            // Cleared last, so the load ends with the flag unset whatever the calls above changed.
            setModified(false);
        }
        public override selneNor.zenlelixObject getMainObject()
        {
            // Uses the two-argument getObject with code 1006, the project code in the switch
            // above, and index 1.
            return getObject(1006, 1);
        }

        public selneNor.zenlelixSwmmProject getProject()
        {
            // Same call as getMainObject, cast to the project class; a null result stays null, and
            // an object of another class makes the cast throw InvalidCastException.
            return (selneNor.zenlelixSwmmProject)getObject(1006, 1);
        }

    }
}
