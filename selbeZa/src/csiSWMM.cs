/*
 * Registers the SWMM object types, builds an instance of any of them on request and, after
 * loading, ensures the single project and options objects exist. Registration runs in a fixed
 * order: base registrations, its own prototypes, removal of the wizard data, sub-component wiring,
 * then data set creation. The project, always fetched as index 1, serves as the main object.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSWMM : csiComponent
    {
        public csiSWMM(string path)
            : base(path, "")
        {
        }

        public override void registerObjects()
        {
            // Base prototypes come first; the fifteen SWMM prototypes follow, one for each type
            // handled in getObject.
            base.registerObjects();

            registerObject(new csiSwmmProject(this));
            registerObject(new csiSwmmRainGage(this));
            registerObject(new csiSwmmSubcatchment(this));
            registerObject(new csiSwmmJunction(this));
            registerObject(new csiSwmmOutfall(this));
            registerObject(new csiSwmmDivider(this));
            registerObject(new csiSwmmStorageUnit(this));
            registerObject(new csiSwmmConduit(this));
            registerObject(new csiSwmmPump(this));
            registerObject(new csiSwmmOrifice(this));
            registerObject(new csiSwmmWeir(this));
            registerObject(new csiSwmmOutlet(this));
            registerObject(new csiSwmmOptions(this));
            registerObject(new csiSwmmTimePattern(this));
            registerObject(new csiSwmmTimeSeries(this));

            if (!object.Equals(wizardData, null))
                wizardData = null;// rimuove la registrazione dell'oggetto widgetData
            
            foreach (ISubComponent subComponent in subComponents)
            {
                if (!object.Equals(subComponent, null))
                {
                    // Each non-null sub-component is given this host before it registers its
                    // objects.
                    subComponent.setComponent(this);
                    subComponent.registerObjects();
                }
            }
            // The data set is created only once every prototype, including those of
            // sub-components, is registered. Warnings then start empty.
            createDataSet();
            warnings = new List<csiObjectMsgLink>();
        }


        public override int getRootImage()
        {
            return csiResources.ICON_SWM_ROOTINPUT;
        }

        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = null;
            // Each SWMM type code constructs a new instance with the given index; unrecognised
            // codes fall back to the base lookup.
            switch (ot_type)
            {
                case csiCodeOT.OT_SWMM_PROJECT:
                    obj = new csiSwmmProject(this, index);
                    break;
                case csiCodeOT.OT_SWMM_RAINGAGE:
                    obj = new csiSwmmRainGage(this, index);
                    break;
                case csiCodeOT.OT_SWMM_SUBCATCHMENT:
                    obj = new csiSwmmSubcatchment(this, index);
                    break;
                case csiCodeOT.OT_SWMM_JUNCTION:
                    obj = new csiSwmmJunction(this, index);
                    break;
                case csiCodeOT.OT_SWMM_OUTFALL:
                    obj = new csiSwmmOutfall(this, index);
                    break;
                case csiCodeOT.OT_SWMM_DIVIDER:
                    obj = new csiSwmmDivider(this, index);
                    break;
                case csiCodeOT.OT_SWMM_STORAGE_UNIT:
                    obj = new csiSwmmStorageUnit(this, index);
                    break;
                case csiCodeOT.OT_SWMM_CONDUIT:
                    obj = new csiSwmmConduit(this, index);
                    break;
                case csiCodeOT.OT_SWMM_PUMP:
                    obj = new csiSwmmPump(this, index);
                    break;
                case csiCodeOT.OT_SWMM_ORIFICE:
                    obj = new csiSwmmOrifice(this, index);
                    break;
                case csiCodeOT.OT_SWMM_WEIR:
                    obj = new csiSwmmWeir(this, index);
                    break;
                case csiCodeOT.OT_SWMM_OUTLET:
                    obj = new csiSwmmOutlet(this, index);
                    break;
                case csiCodeOT.OT_SWMM_OPTIONS:
                    obj = new csiSwmmOptions(this, index);
                    break;
                case csiCodeOT.OT_SWMM_TIMEPATTERNS:
                    obj = new csiSwmmTimePattern(this, index);
                    break;
                case csiCodeOT.OT_SWMM_TIMESERIES:
                    obj = new csiSwmmTimeSeries(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }
            // Every non-null result, SWMM or base, gets its data row before being returned.
            if (!object.Equals(obj, null)) obj.createDataRow();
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
            return csiApp.COD_SWM;
        }

        public override string getDriverName()
        {
            return "SWMM";
        }

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand cmd = new csiActionCommand(this, sender);
            Dictionary<string, string> prm = new Dictionary<string, string>();
            // No action code is handled locally; all are passed to the base.
            switch (action)
            {
                default:
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    break;
            }
        }

        public override void onLoad(bool bNew)
        {
            // Base load handling runs first. The component then guarantees a single project and a
            // single options object, and clears the modified flag after those checks.
            base.onLoad(bNew);

            checkSingleObj(csiCodeOT.OT_SWMM_PROJECT);
            checkSingleObj(csiCodeOT.OT_SWMM_OPTIONS);

            setModified(false);
        }
        public override csiObject getMainObject()
        {
            // The main object is the project with index 1.
            return getObject(csiCodeOT.OT_SWMM_PROJECT, 1);
        }
        public csiSwmmProject getProject()
        {
            // Same lookup as getMainObject, typed as csiSwmmProject; a null result passes through
            // the cast as null.
            return (csiSwmmProject)getObject(csiCodeOT.OT_SWMM_PROJECT, 1);
        }

    }

}
