/*
 * Stores one calculation point of a section, holding its position, moment, shear and envelope
 * values. It is tied to its parent through "Sezione" matching the parent's "Nome". getSezione
 * resolves that section and is shared by the other methods. checkActionCommand sets the result
 * table's title and columns from the section's Combinazione, and ExecuteAction starts the
 * section's calculation. draw marks the point with a circle at its Progressiva on this object's
 * layer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiSezioneCalcoloSolaioAcciaio : csiObject
    {
        public const string catGenerale = "A) Calcolo";
        public const string catCalcolo = "C) Calcolo";
        public const string catInviluppo = "I) Inviluppo";
        public csiSezioneCalcoloSolaioAcciaio(csiComponent component) : base(component)
        {
        }

        public csiSezioneCalcoloSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiSezioneCalcoloSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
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

        public csiSezioneSolaio getSezione()
        {
            // Looks for the named section first. If none matches, it falls back to the component's
            // current object of that type, which may also be null, so callers check the result.
            csiSezioneSolaio ss = (csiSezioneSolaio)component.getObject((int)csiTypes.ot_SezioneSolaioAcciaio, "Nome", Sezione);
            if (!object.Equals(ss, null)) return ss;
            else
                return (csiSezioneSolaio)component.getCurrentObject2((int)csiTypes.ot_SezioneSolaioAcciaio);
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 is changed. Combinazione 4 or 5 gets the ultimate-moment columns and
            // mode 1. Every other value gets the columns with TMax and mode 2. Titles are set only
            // for 1 to 5, so for example 0 keeps its existing title but still gets the mode 2
            // columns.
            if (ac.cmd == 1)
            {
                csiSezioneSolaio ss = getSezione();
                if (!object.Equals(ss, null))
                {
                    if (ss.Combinazione == 4 || ss.Combinazione == 5)
                    {
                        if (ss.Combinazione == 4) ac.title = "Inviluppo SLU-U";
                        else if (ss.Combinazione == 5) ac.title = "Inviluppo SLU-Us";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = 1;
                    }
                    else
                    {
                        if (ss.Combinazione == 1) ac.title = "Inviluppo SLE-Qp";
                        else if (ss.Combinazione == 2) ac.title = "Inviluppo SLE-F";
                        else if (ss.Combinazione == 3) ac.title = "Inviluppo SLE-R";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                        ac.mode = 2;
                    }
                }
            }
            return ac;
        }
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneSolaio ss = getSezione();
            // Returns true even when no section is found and nothing is calculated.
            if (!object.Equals(ss, null)) ss.calculate();
            return true;
        }
        /// <summary>
        /// Hidden from the property grid; the RefKey ties this value to the parent's "Nome", as
        /// csiParentRelation also states.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione"), Category("A) Calcolo")]
        [Position(1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } set { setVar("Sezione", value); } }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Progressiva"), Category("C) Calcolo"), Position(2)]
        public double Progressiva { get { return getVarD("Progressiva"); } set { setVar("Progressiva", value); } }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto"), Category("C) Calcolo")]
        public int Tratto { get { return getVarI("Tratto"); } set { setVar("Tratto", value); } }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa"), Category("C) Calcolo")]
        public double Ascissa { get { return getVarD("Ascissa"); } set { setVar("Ascissa", value); } }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Posizione"), Category("C) Calcolo"), Position(0)]
        public int Posizione { get { return getVarI("Posizione"); } set { setVar("Posizione", value); } }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento"), Category("C) Calcolo"), Position(0)]
        public double Momento { get { return getVarD("Momento"); } set { setVar("Momento", value); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio"), Category("C) Calcolo"), Position(0)]
        public double Taglio { get { return getVarD("Taglio"); } set { setVar("Taglio", value); } }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo inferiore"), Category("I) Inviluppo")]
        public double InvInf { get { return getVarD("InvInf"); } set { setVar("InvInf", value); } }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo inferiore"), Category("I) Inviluppo")]
        public double MuInf { get { return getVarD("MuInf"); } set { setVar("MuInf", value); } }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo superiore"), Category("I) Inviluppo")]
        public double InvSup { get { return getVarD("InvSup"); } set { setVar("InvSup", value); } }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo superiore"), Category("I) Inviluppo")]
        public double MuSup { get { return getVarD("MuSup"); } set { setVar("MuSup", value); } }

        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            // The previous layer name is kept and restored at the end, so later drawing does not
            // stay on this object's layer.
            string oldLayerName = mode.cadView.changeLayer(objectName());
            // Drawmode 0 draws a radius-1 circle at x = Progressiva. Drawmode 2 draws only when
            // bShowChildreen is set and scales x by 100, so Progressiva 3.5 goes to 350. Other
            // modes draw nothing, but the layer is still added and switched.
            if (mode.drawmode == 0)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + Progressiva.ToString("0.##"));
                mode.cadView.addCircle(Progressiva, 0, 1);
            }
            else if (mode.drawmode == 2)
            {
                if (mode.bShowChildreen)
                {
                    mode.cadView.setLink(csiType(), ID);
                    // This tooltip shows Progressiva, Ascissa, moment and shear with two decimals,
                    // while drawmode 0 shows only Progressiva.
                    mode.cadView.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2) + " M=" + ExtStrings.ToString(Momento, 2) + " T=" + ExtStrings.ToString(Taglio, 2));
                    mode.cadView.addCircle(Progressiva * 100, 0, 1);
                }
            }
            mode.cadView.changeLayer(oldLayerName);
        }
    }
}
