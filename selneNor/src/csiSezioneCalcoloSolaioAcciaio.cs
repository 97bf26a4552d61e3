/*
 * Represents one result row of a steel floor-section calculation, linked to its parent section
 * (type 595, handled as csiSezioneSolaio) by matching Sezione to the parent's Nome.
 * checkActionCommand reads the parent's Combinazione to pick the title, columns and mode of the
 * results list. ExecuteAction asks the parent section to recalculate. draw marks the row's
 * Progressiva with a small circle in the CAD view.
 */
using System;
using System.ComponentModel;
using selneNor.core;
using System.Drawing.Design;
using csiUtilityFoundation;
using selneNor;

namespace selneNor
{
    //SezioneCalcoloSolaioAcciaio
    public class csiSezioneCalcoloSolaioAcciaio : csiObject
    {
        #region Inizializzazione
        /// <summary>
        /// catGenerale and catCalcolo share the label "Calcolo" but have different letter prefixes,
        /// so they appear as separate groups.
        /// </summary>
        public const string catGenerale = "A) Calcolo";
        public const string catCalcolo = "C) Calcolo";
        public const string catInviluppo = "I) Inviluppo";
        public csiSezioneCalcoloSolaioAcciaio(csiComponent component) : base(component)
        {

        }
        /// <summary>
        /// The indexed constructors run init, while the component-only one leaves initialisation to
        /// the caller.
        /// </summary>
        public csiSezioneCalcoloSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSezioneCalcoloSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region csiObject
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
            return "SezioneCalcoloSolaioAcciaio";
        }
        public override string objectListName()
        {
            return "SezioniCalcoloSolaiAcciaio";
        }
        public override int csiType()
        {
            return 627;
        }
        public override int getIcon(int mode)
        {
            return 181;
        }
        public override int csiParent()
        {
            return 595;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        #endregion
        #region
        public csiSezioneSolaio getSezione()
        {
            // Tries the parent by name first and falls back to the component's current type-595
            // object. The result can still be null, which callers check.
            csiSezioneSolaio sezione = (csiSezioneSolaio)component.getObject(595, "Nome", Sezione);
            if (!object.Equals(sezione, null)) return sezione;
            return (csiSezioneSolaio)component.getCurrentObject2(595);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaio s = getSezione();
                if (!object.Equals(s, null))
                {

                    // Combinations 4 and 5 are ultimate-limit envelopes. They list the translated
                    // and ultimate moments for the lower and upper sides and use mode 1.
                    if ((s.Combinazione ==4)||(s.Combinazione == 5))
                    {
                        if (s.Combinazione ==4) ac.title = "Inviluppo SLU-U";
                        else if (s.Combinazione == 5) ac.title = "Inviluppo SLU-Us";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = 1;
                    }
                    else
                    {
                        // Combinations 1 to 3 get their own titles. Any other value keeps the
                        // incoming title but still gets these columns with TMax and mode 2.
                        if (s.Combinazione == 1) ac.title = "Inviluppo SLE-Qp";
                        else if (s.Combinazione == 2) ac.title = "Inviluppo SLE-F";
                        else if (s.Combinazione == 3) ac.title = "Inviluppo SLE-R";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                        ac.mode = 2;
                    }
                }
            }
            return ac;
        }

        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneSolaio s = getSezione();
            if (!object.Equals(s, null))
            {
                // Recalculation runs on the parent section, not on this row. The method returns
                // true whether or not a section was found.
                s.calculate();
                try
                {
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }

            return true;
        }
        #endregion
        #region Attributi esposti
        /// <summary>
        /// Hidden from the property grid. RefKey ties the value to the parent's Nome, as
        /// csiParentRelation declares.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Category(catGenerale)]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Progressiva")]
        [Category(catCalcolo)]
        [Position(2, -1)]
        public double Progressiva
        {
            get { return getVarD("Progressiva"); }
            set { setVar("Progressiva", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catCalcolo)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
            set { setVar("Tratto", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa")]
        [Category(catCalcolo)]
        public double Ascissa
        {
            get { return getVarD("Ascissa"); }
            set { setVar("Ascissa", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Posizione")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public int Posizione
        {
            get { return getVarI("Posizione"); }
            set { setVar("Posizione", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public double Momento
        {
            get { return getVarD("Momento"); }
            set { setVar("Momento", value); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public double Taglio
        {
            get { return getVarD("Taglio"); }
            set { setVar("Taglio", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo inferiore")]
        [Category(catInviluppo)]
        public double InvInf
        {
            get { return getVarD("InvInf"); }
            set { setVar("InvInf", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo inferiore")]
        [Category(catInviluppo)]
        public double MuInf
        {
            get { return getVarD("MuInf"); }
            set { setVar("MuInf", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo superiore")]
        [Category(catInviluppo)]
        public double InvSup
        {
            get { return getVarD("InvSup"); }
            set { setVar("InvSup", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo superiore")]
        [Category(catInviluppo)]
        public double MuSup
        {
            get { return getVarD("MuSup"); }
            set { setVar("MuSup", value); }
        }
        #endregion
        #region Disegno
        public override void draw(csiDrawMode mode)
        {
            csiObject dObj = this.component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(objectName());

            // Mode minptr draws a radius-1 circle at x = Progressiva with a tooltip.
            if (mode.drawmode == uDrawMode.minptr)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + Progressiva.ToString("0.##"));
                mode.cadView.addCircle(Progressiva, 0, 1);
            }
            else if (mode.drawmode == uDrawMode.min)
                ;
            else if ((mode.drawmode == uDrawMode.ext) && (mode.bShowChildreen))
            {

                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + selneNor.core.ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2) + " M=" + selneNor.core.ExtStrings.ToString(Momento, 2) + " T=" + selneNor.core.ExtStrings.ToString(Taglio, 2));
                mode.cadView.addCircle(Progressiva*100, 0, 1);
            }
            // Puts back the layer that was active before drawing.
            mode.cadView.changeLayer(oldlayer);
        }

        #endregion
    }
}
