/*
 * Specialises csiTrattoSezioneSolaio with fixed numbers: type 583, parent type 578 and icon 189.
 * It adds the inputs FasciaSx, FasciaDx and Hs, and PesoProprio, which is taken from the field's
 * G1. The inherited getSezione finds the section through csiParent, which here always gives 578.
 * checkActionCommand answers the SHOW_CHILD command. ExecuteAction reads the combination and
 * condition from a csiSezioneCalcoloSolaioLC.ViewOption, or uses 1 and 1 when none is passed.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiTrattoSezioneSolaioLC : csiTrattoSezioneSolaio
    {
        public csiTrattoSezioneSolaioLC (csiComponent component) : base(component){ }
        public csiTrattoSezioneSolaioLC(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiTrattoSezioneSolaioLC(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "TrattoSezioneSolaioLC";
        }
        public override string objectListName()
        {
            return "TrattiSezioneSolaioLC";
        }
        public override int csiType()
        {
            return 583;
        }
        public override int getIcon(int mode)
        {
            return 189;
        }
        public override int csiParent()
        {
            // Because this value is fixed, getSezione always searches type 578 by Sezione,
            // whatever the extension, before it falls back to the current object.
            return 578;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        // ---- OGGETTO ----
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiActionCommand.tipoCmd.SHOW_CHILD)
            {
                // The cast needs the section found to be a csiSezioneSolaioLC. A null result
                // passes through the cast and is then checked.
                csiSezioneSolaioLC sez = (csiSezioneSolaioLC)getSezione();
                if (!Object.Equals(sez, null))
                {
                    // The titles and columns are the same as in the base class, but they are set
                    // for SHOW_CHILD instead of command 1.
                    if (sez.Combinazione == 1) ac.title = "SLE-Qp Condizione " + sez.Condizione;
                    else if (sez.Combinazione == 2) ac.title = "SLE-F Condizione " + sez.Condizione;
                    else if (sez.Combinazione == 3) ac.title = "SLE-R Condizione " + sez.Condizione;
                    else if (sez.Combinazione == 4) ac.title = "SLU-U Condizione " + sez.Condizione;
                    else if (sez.Combinazione == 5) ac.title = "SLU-Us Condizione " + sez.Condizione;

                    ac.columns = "Nome;Luce;Q;M1;T1;M12;M2;T2";
                }
            }
            return ac;
        }
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            // A null option passes the cast and selects combination 1, condition 1. A non-null
            // argument must be a ViewOption, whose comb and Condizione choose the results.
            csiSezioneCalcoloSolaioLC.ViewOption v = (csiSezioneCalcoloSolaioLC.ViewOption)csiViewOptionObject;
            csiSezioneSolaioLC sez = (csiSezioneSolaioLC)getSezione();
            if (!Object.Equals(sez, null))
            {
                sez.calculate();
                if (Object.Equals(v, null)) sez.getRisultatiDiCalcolo(1, 1);
                else sez.getRisultatiDiCalcolo(v.comb, Convert.ToInt16(v.Condizione));
            }
            return true;
        }
        // ---- OGGETTO ----

        // -------------------------EXTENSIONS ----------------------
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Fascia piena/semipiena a sinistra")]
        [Category("D) Calcolo")]
        public double FasciaSx
        {
            get { return getVarD("FasciaSx"); }
            set { setVar("FasciaSx", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Fascia piena/semipiena a destra")]
        [Category("D) Calcolo")]
        public double FasciaDx
        {
            get { return getVarD("FasciaDx"); }
            set { setVar("FasciaDx", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Altezza della soletta")]
        [Category("D) Calcolo")]
        public double Hs
        {
            get { return getVarD("Hs"); }
            set { setVar("Hs", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Browsable(false)]
        [Category("D) Calcolo")]
        public double PesoProprio
        {
            get
            {
                // The same value as the inherited G1, read from the CampoSolaio and stored again
                // under PesoProprio on each read.
                double pp = getCampoSolaio().G1;
                return setVarD("PesoProprio", pp);
            }
        }
    }
}
