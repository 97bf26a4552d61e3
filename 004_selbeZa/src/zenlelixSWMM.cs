using LibUtil;
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class zenlelixSWMM : zenlelixComponent
    {
        public zenlelixSWMM(string path)
            : base(path, "")
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new zenlelixSwmmProject(this));
            registerObject(new zenlelixSwmmRainGage(this));
            registerObject(new zenlelixSwmmSubcatchment(this));
            registerObject(new zenlelixSwmmJunction(this));
            registerObject(new zenlelixSwmmOutfall(this));
            registerObject(new zenlelixSwmmDivider(this));
            registerObject(new zenlelixSwmmStorageUnit(this));
            registerObject(new zenlelixSwmmConduit(this));
            registerObject(new zenlelixSwmmPump(this));
            registerObject(new zenlelixSwmmOrifice(this));
            registerObject(new zenlelixSwmmWeir(this));
            registerObject(new zenlelixSwmmOutlet(this));
            registerObject(new zenlelixSwmmOptions(this));
            registerObject(new zenlelixSwmmTimePattern(this));
            registerObject(new zenlelixSwmmTimeSeries(this));

            if (!object.Equals(wizardData, null))
                wizardData = null;// rimuove la registrazione dell'oggetto widgetData
            
            foreach (ISubComponent subComponent in subComponents)
            {
                if (!object.Equals(subComponent, null))
                {
                    subComponent.setComponent(this);
                    subComponent.registerObjects();
                }
            }
            createDataSet();
            warnings = new List<zenlelixObjectMsgLink>();
        }


        public override int getRootImage()
        {
            return zenlelixResources.ICON_SWM_ROOTINPUT;
        }

        public override zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            zenlelixObject obj = null;
            switch (ot_type)
            {
                case zenlelixCodeOT.OT_SWMM_PROJECT:
                    obj = new zenlelixSwmmProject(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_RAINGAGE:
                    obj = new zenlelixSwmmRainGage(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_SUBCATCHMENT:
                    obj = new zenlelixSwmmSubcatchment(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_JUNCTION:
                    obj = new zenlelixSwmmJunction(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_OUTFALL:
                    obj = new zenlelixSwmmOutfall(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_DIVIDER:
                    obj = new zenlelixSwmmDivider(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_STORAGE_UNIT:
                    obj = new zenlelixSwmmStorageUnit(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_CONDUIT:
                    obj = new zenlelixSwmmConduit(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_PUMP:
                    obj = new zenlelixSwmmPump(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_ORIFICE:
                    obj = new zenlelixSwmmOrifice(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_WEIR:
                    obj = new zenlelixSwmmWeir(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_OUTLET:
                    obj = new zenlelixSwmmOutlet(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_OPTIONS:
                    obj = new zenlelixSwmmOptions(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_TIMEPATTERNS:
                    obj = new zenlelixSwmmTimePattern(this, index);
                    break;
                case zenlelixCodeOT.OT_SWMM_TIMESERIES:
                    obj = new zenlelixSwmmTimeSeries(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }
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
            return zenlelixApp.COD_SWM;
        }

        public override string getDriverName()
        {
            return "SWMM";
        }

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(this, sender);
            Dictionary<string, string> prm = new Dictionary<string, string>();
            switch (action)
            {
                default:
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    break;
            }
        }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);

            checkSingleObj(zenlelixCodeOT.OT_SWMM_PROJECT);
            checkSingleObj(zenlelixCodeOT.OT_SWMM_OPTIONS);

            setModified(false);
        }
        public override zenlelixObject getMainObject()
        {
            return getObject(zenlelixCodeOT.OT_SWMM_PROJECT, 1);
        }
        public zenlelixSwmmProject getProject()
        {
            return (zenlelixSwmmProject)getObject(zenlelixCodeOT.OT_SWMM_PROJECT, 1);
        }

    }

}
