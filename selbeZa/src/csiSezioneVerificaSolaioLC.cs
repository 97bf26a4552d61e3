/*
 * Holds one verification point of a slab section as named values read and written through getVar
 * and setVar. It links to its parent section object, of type 439, by matching its own Sezione
 * value against the parent's Nome. checkActionCommand rewrites a command's title, mode and column
 * list from the parent's Combinazione. ExecuteAction recalculates that parent and asks it for
 * results for the chosen combination and condition. draw puts a circle at the point's Progressiva
 * on a layer named after the object, with a tooltip whose detail depends on the draw mode.
 */
using System;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioLC : csiObject
    {
        /// <summary>
        /// Category names with the same text as the literal strings written in the property
        /// attributes below, so a rename has to be made in both places to keep the grid groups
        /// aligned.
        /// </summary>
        private const string catVerifica = "V) Verifica";
        private const string catVerificaTens = "V.1) Verifica alle punte di tensione";
        private const string catVerificaRes = "V.2) Verifica alla resistenza ultima";
        private const string catVerificaFess = "V.3) Verifica alla fessurazione";
        private const string catVerificaDef = "V.4) Verifica alla deformazione";

        /// <summary>
        /// This constructor does not call init, while the index overload always does; the third
        /// overload lets the caller skip init by passing false.
        /// </summary>
        public csiSezioneVerificaSolaioLC(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLC(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLC(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault() { base.setDefault(); }
        public override void init() { base.init(); }

        public override string objectName()
        {
            return "SezioneVerificaSolaioLC";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLC";
        }
        /// <summary>
        /// Type code of this object; draw passes it to setLink together with ID so the drawn circle
        /// refers back to this record.
        /// </summary>
        public override int csiType()
        {
            return 482;
        }
        public override int getIcon(int mode)
        {
            return 1103;
        }

        /// <summary>
        /// The parent type 439 is the same type that getSezione looks up, so the two values have to
        /// change together.
        /// </summary>
        public override int csiParent()
        {
            return 439;
        }
        /// <summary>
        /// Pairs this object's Sezione field with the parent's Nome field, the same key getSezione
        /// searches on.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        /// <summary>
        /// Finds the parent section whose Nome equals Sezione; when none matches (for example
        /// Sezione is empty or renamed) it falls back to the current object of type 439, so the
        /// result can belong to a different section than the stored name, or be null if that lookup
        /// also fails.
        /// </summary>
        public csiSezioneSolaioLC getSezione()
        {
            csiSezioneSolaioLC sez = (csiSezioneSolaioLC)component.getObject(439, "Nome", Sezione);
            if (!object.Equals(sez, null))
                return sez;
            else
                return (csiSezioneSolaioLC)component.getCurrentObject2(439);
        }
        /// <summary>
        /// Only commands with cmd 1 are changed; any other command is returned untouched.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 )
            { 
                csiSezioneSolaioLC sez = getSezione();
                // Without a parent section the command goes back unchanged, with its original
                // title and columns.
                if (!object.Equals(sez, null))
                {
                    // string.Contains is ordinal and case-sensitive, so a title with "Tensioni"
                    // capitalised does not enter this branch; the branches are tested in order and
                    // only the first keyword found is used.
                    if (ac.title.Contains("tensioni"))
                    {
                        // Example: a "tensioni" title with Combinazione 3 becomes "Tensioni
                        // SLE-C.Rara" with mode 2; with Combinazione 2 neither case matches and
                        // the title and mode stay as they were.
                        if (sez.Combinazione == 1)
                        {
                            ac.title = "Tensioni SLE-C.Permanente"; 
                            ac.mode = 1;
                        }
                        else if (sez.Combinazione == 3)
                        {
                            ac.title = "Tensioni SLE-C.Rara";
                            ac.mode = 2;
                        }
                        // The column list is set whether or not a combination case matched above.
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;sf;sc;VerSigma";
                    }
                    else if (ac.title.Contains("resistenza"))
                    {
                        // Combinazione 4 selects mode 3 and 5 selects mode 4; other values leave
                        // the title and mode as received.
                        if (sez.Combinazione == 4)
                        {
                            ac.title = "Resistenza SLU-C.Ultima";
                            ac.mode = 3;
                        }
                        else if (sez.Combinazione == 5)
                        {
                            ac.title = "Resistenza SLU-C.Ultima sismica";
                            ac.mode = 4;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;Mu;Ks;VerMu;VerTlim";
                    }
                    else if (ac.title.Contains("fessurazione"))
                    {
                        // Combinazione 1 gives mode 5 and 2 gives mode 6, so the same value 1 maps
                        // to mode 1 for stresses but mode 5 here.
                        if (sez.Combinazione == 1){
                            ac.title = "Fessurazione SLE-C.Permanente";
                            ac.mode = 5;
                        }else if (sez.Combinazione == 2){
                            ac.title = "Fessurazione SLE-C.Frequente";
                            ac.mode = 6;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;wlim;wk;VerWlim";
                    }
                    else if (ac.title.Contains("deformazione"))
                    {
                        // Only Combinazione 1 changes the title and mode for deformation; every
                        // other value keeps the incoming ones.
                        if (sez.Combinazione == 1)
                        {
                            ac.title = "Deformazioni SLE-C.Permanente";
                            ac.mode = 7;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;flim;f;VerDef";
                    }
                }
            }
             return ac;
        }
        /// <summary>
        /// Recomputes the parent section and fetches its results for the options passed in; the
        /// return value is true in every path shown, including when no parent is found.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            // The cast is outside the try block, so an argument of another type throws an
            // InvalidCastException to the caller instead of showing the message.
            csiSezioneCalcoloSolaioLC.ViewOption vo = (csiSezioneCalcoloSolaioLC.ViewOption)csiViewOptionObject;
            csiSezioneSolaioLC sez = getSezione();
            if (!object.Equals(sez, null))
            {
                // calculate runs before results are read and is also outside the try, so its
                // exceptions propagate.
                sez.calculate();
                try
                {
                    // Both the conversion of Condizione to a 16-bit integer and the result lookup
                    // can throw; Convert.ToInt16 raises OverflowException above 32767, and any
                    // exception here ends in the message below.
                    sez.getRisultatiDiCalcolo(vo.comb, Convert.ToInt16(vo.Condizione));
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }
            return true;
        }

        /// <summary>
        /// Hidden from the property grid; it holds the parent section's Nome and is the key used by
        /// getSezione and csiParentRelation.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, -1)]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }

        /// <summary>
        /// Position along the slab that draw uses as the x coordinate of the circle and in both
        /// tooltips.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Progressiva")]
        [System.ComponentModel.Category("D) Calcolo")]
        [Position(2, -1)]
        public double Progressiva
        {
            get { return getVarD("Progressiva"); }
            set { setVar("Progressiva", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Tratto")]
        [System.ComponentModel.Category("D) Calcolo")]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
            set { setVar("Tratto", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Ascissa")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Ascissa
        {
            get { return getVarD("Ascissa"); }
            set { setVar("Ascissa", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [Position(0, -1)]
        public int Posizione
        {
            get { return getVarI("Posizione"); }
            set { setVar("Posizione", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Base della sezione di verifica")]
        [System.ComponentModel.Category("V) Verifica")]
        public double Base
        {
            get { return getVarD("Base"); }
            set { setVar("Base", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Altezza della sezione di verifica")]
        [System.ComponentModel.Category("V) Verifica")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Larghezza del travetto")]
        [System.ComponentModel.Category("V) Verifica")]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Spessore della soletta")]
        [System.ComponentModel.Category("V) Verifica")]
        public double s
        {
            get { return getVarD("s"); }
            set { setVar("s", value); }
        }

        /// <summary>
        /// Steel areas in cmq for the tension and compression sides.
        /// </summary>
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [System.ComponentModel.Description("Area di ferro tesa")]
        [System.ComponentModel.Category("V) Verifica")]
        public double Aft
        {
            get { return getVarD("Aft"); }
            set { setVar("Aft", value); }
        }

        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [System.ComponentModel.Description("Area di ferro compressa")]
        [System.ComponentModel.Category("V) Verifica")]
        public double Afc
        {
            get { return getVarD("Afc"); }
            set { setVar("Afc", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Asse neutro")]
        [System.ComponentModel.Category("V) Verifica")]
        public double xc
        {
            get { return getVarD("xc"); }
            set { setVar("xc", value); }
        }

        /// <summary>
        /// Shown in the grid as Sigmaf; it falls under the stress check group together with sc and
        /// VerSigma.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("Sigmaf")]
        [System.ComponentModel.Description("Sigmaf")]
        [System.ComponentModel.Category("V.1) Verifica alle punte di tensione")]
        public double sf
        {
            get { return getVarD("sf"); }
            set { setVar("sf", value); }
        }
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("Sigmac")]
        [System.ComponentModel.Description("Sigmac")]
        [System.ComponentModel.Category("V.1) Verifica alle punte di tensione")]
        public double sc
        {
            get { return getVarD("sc"); }
            set { setVar("sc", value); }
        }


        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Taglio")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double T
        {
            get { return getVarD("T"); }
            set { setVar("T", value); }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.Description("Tau")]
        [System.ComponentModel.Category("V.2) Verifica alla resistenza ultima")]
        public double tau
        {
            get { return getVarD("tau"); }
            set { setVar("tau", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Mu")]
        [System.ComponentModel.Category("V.2) Verifica alla resistenza ultima")]
        public double Mu
        {
            get { return getVarD("Mu"); }
            set { setVar("Mu", value); }
        }

        [System.ComponentModel.Description("Ks")]
        [System.ComponentModel.Category("V.2) Verifica alla resistenza ultima")]
        public double Ks
        {
            get { return getVarD("Ks"); }
            set { setVar("Ks", value); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Tlim")]
        [System.ComponentModel.Category("V.2) Verifica alla resistenza ultima")]
        public double Tlim
        {
            get { return getVarD("Tlim"); }
            set { setVar("Tlim", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("wlim")]
        [System.ComponentModel.Category("V.3) Verifica alla fessurazione")]
        public double wlim
        {
            get { return getVarD("wlim"); }
            set { setVar("wlim", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("wk")]
        [System.ComponentModel.Category("V.3) Verifica alla fessurazione")]
        public double wk
        {
            get { return getVarD("wk"); }
            set { setVar("wk", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("flim")]
        [System.ComponentModel.Category("V.4) Verifica alla deformazione")]
        public double flim
        {
            get { return getVarD("flim"); }
            set { setVar("flim", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("f")]
        [System.ComponentModel.Category("V.4) Verifica alla deformazione")]
        public double f
        {
            get { return getVarD("f"); }
            set { setVar("f", value); }
        }

        /// <summary>
        /// The Ver properties hold outcome text rather than numbers; the column lists in
        /// checkActionCommand name VerSigma, VerMu, VerTlim, VerWlim and VerDef as the last columns
        /// of each table.
        /// </summary>
        [System.ComponentModel.Description("Momento ultimo")]
        [System.ComponentModel.Category("V.2) Verifica alla resistenza ultima")]
        public string VerMu
        {
            get { return getVarS("VerMu"); }
            set { setVar("VerMu", value); }
        }

        [System.ComponentModel.Description("Taglio limite")]
        [System.ComponentModel.Category("V.2) Verifica alla resistenza ultima")]
        public string VerTlim
        {
            get { return getVarS("VerTlim"); }
            set { setVar("VerTlim", value); }
        }

        [System.ComponentModel.Description("Sigma")]
        [System.ComponentModel.Category("V.1) Verifica alle punte di tensione")]
        public string VerSigma
        {
            get { return getVarS("VerSigma"); }
            set { setVar("VerSigma", value); }
        }

        [System.ComponentModel.Description("Wlim")]
        [System.ComponentModel.Category("V.3) Verifica alla fessurazione")]
        public string VerWlim
        {
            get { return getVarS("VerWlim"); }
            set { setVar("VerWlim", value); }
        }

        [System.ComponentModel.Description("f")]
        [System.ComponentModel.Category("V.4) Verifica alla deformazione")]
        public string VerDef
        {
            get { return getVarS("VerDef"); }
            set { setVar("VerDef", value); }
        }


        /// <summary>
        /// Draws on a layer named after objectName and puts the previous layer back at the end,
        /// whatever the mode.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.cadView);
            // Creates the layer, then changeLayer switches to it and returns the previous layer
            // name, kept in s for the restore at the end.
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string s = mode.cadView.changeLayer(objectName());


            // Marker mode: a circle of size 1.0 at (Progressiva, 0), linked to this object and
            // with a tooltip of Progressiva to at most two decimals, e.g. 3.456 shows "X=3.46".
            if (mode.drawmode == 0) //marker
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + Progressiva.ToString("0.##"));
                mode.cadView.addCircle(Progressiva, 0, 1.0);
            }
            else if (mode.drawmode == 1) //in pianta
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen) //prospetto
            {
                mode.cadView.setLink(csiType(), ID);
                // The elevation tooltip lists Progressiva and Ascissa separated by a slash, then M
                // and T, each formatted to two decimals through ExtStrings.
                mode.cadView.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2)
                        + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                // In elevation view the x coordinate is Progressiva multiplied by 100, so a
                // Progressiva of 2.5 puts the circle at 250.
                mode.cadView.addCircle(Progressiva * 100, 0, 1.0);
            }
            // Restores the layer that was active before draw so that later drawing is not left on
            // this object's layer.
            mode.cadView.changeLayer(s);
        }
    }
}
