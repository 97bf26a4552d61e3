/*
 * Holds one verification point of a slab section as named values, read and written through
 * getVarS, getVarD and getVarI and grouped by check category for a property grid. The object is
 * tied to its parent section through the Sezione name, which getSezione resolves; when no name
 * matches, it falls back to the component's current object of the parent type. checkActionCommand
 * uses that parent's Combinazione to retitle a result command and to pick its mode and column
 * list. ExecuteAction recalculates the parent and asks it for results for the chosen combination
 * and condition. draw places a marker at Progressiva on the object's own layer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor.core;



namespace selneNor
{
    public class csiSezioneVerificaSolaioLC : csiObject
    {
        
        /// <summary>
        /// Category captions; the letter and number prefixes give the groups an alphabetical order
        /// in the grid.
        /// </summary>
        private const string catVerifica = "V) Verifica";
        private const string catVerificaTens = "V.1) Verifica alle punte di tensione";
        private const string catVerificaRes = "V.2) Verifica alla resistenza ultima";
        private const string catVerificaFess = "V.3) Verifica alla fessurazione";
        private const string catVerificaDef = "V.4) Verifica alla deformazione";

        /// <summary>
        /// Does not call init, unlike the indexed constructors, so setting up the values is left to
        /// the caller.
        /// </summary>
        public csiSezioneVerificaSolaioLC(csiComponent component)
            : base(component)
        {
            
        }

        /// <summary>
        /// Always runs init after base construction.
        /// </summary>
        public csiSezioneVerificaSolaioLC(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Like the indexed constructor, but init runs only when bInit is true.
        /// </summary>
        public csiSezioneVerificaSolaioLC(csiComponent component, int index, bool bInit)
            : base(component, index)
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
            return "SezioneVerificaSolaioLC";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLC";
        }
        public override int csiType()
        {
            return 482;
        }
        public override int getIcon(int mode)
        {
            return 1103;
        }

        /// <summary>
        /// Type code of the parent section; getSezione looks objects up with the same code, so the
        /// two must change together.
        /// </summary>
        public override int csiParent()
        {
            return 439;
        }

        /// <summary>
        /// Pairs this object's Sezione value with the parent's Nome field, the same key getSezione
        /// matches on.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        /// <summary>
        /// Finds the parent whose Nome equals Sezione; if none matches, as with an empty or renamed
        /// Sezione, it returns the component's current object of the parent type, and callers still
        /// check the result for null.
        /// </summary>
        public csiSezioneSolaioLC getSezione()
        {
            csiSezioneSolaioLC ss = (csiSezioneSolaioLC)component.getObject(439, "Nome", Sezione);
            if (!Object.Equals(ss, null)) return ss;
            return (csiSezioneSolaioLC)component.getCurrentObject2(439);
        }

        /// <summary>
        /// Only command 1 is changed, and only when a parent section exists. The first keyword
        /// found in the title picks the branch, checked in the order tensioni, resistenza,
        /// fessurazione, deformazione. Contains is case sensitive, so a title that has already been
        /// rewritten, such as 'Tensioni SLE-C.Rara', no longer matches 'tensioni' on a later call.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaioLC ss = getSezione();
                if (!Object.Equals(ss, null))
                {
                    if (ac.title.Contains("tensioni"))
                    {
                        // Combinazione 1 gives mode 1 and 3 gives mode 2; any other value leaves
                        // title and mode as received, but the column list below is still set.
                        if (ss.Combinazione == 1)
                        {
                            ac.title = "Tensioni SLE-C.Permanente";
                            ac.mode = 1;
                        }
                        else if (ss.Combinazione == 3) { ac.title = "Tensioni SLE-C.Rara"; ac.mode = 2; }
                        // Semicolon-separated column names; apart from Sez, each entry is the name
                        // of a property of this class.
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;sf;sc;VerSigma";
                    }
                    else if (ac.title.Contains("resistenza"))
                    {
                        // Combinazione 4 maps to mode 3 and 5 to mode 4; for example, Combinazione
                        // 5 turns a 'resistenza' title into 'Resistenza SLU-C.Ultima sismica' with
                        // mode 4.
                        if (ss.Combinazione == 4) { ac.title = "Resistenza SLU-C.Ultima"; ac.mode = 3; }
                        else if (ss.Combinazione == 5) { ac.title = "Resistenza SLU-C.Ultima sismica"; ac.mode = 4; }

                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;Mu;Ks;VerMu;VerTlim";
                    }
                    else if (ac.title.Contains("fessurazione"))
                    {
                        // Cracking accepts Combinazione 1 (mode 5) and 2 (mode 6); other values
                        // keep the incoming title and mode.
                        if (ss.Combinazione == 1)
                        {
                            ac.title = "Fessurazione SLE-C.Permanente";
                            ac.mode = 5;
                        }
                        else if (ss.Combinazione == 2)
                        {
                            ac.title = "Fessurazione SLE-C.Frequente";
                            ac.mode = 6;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;wlim;wk;VerWlim";
                    }
                    else if (ac.title.Contains("deformazione"))
                    {
                        // Deflection is retitled only for Combinazione 1 (mode 7), while its
                        // columns are set for any combination.
                        if (ss.Combinazione == 1)
                        {
                            ac.title = "Deformazioni SLE-C.Permanente";
                            ac.mode = 7;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;flim;f;VerDef";
                    }
                }
            }

            // ac is returned whether or not any branch matched.
            return ac;
        }

        /// <summary>
        /// Converter for Sezione that asks the grid for a closed drop-down list of values.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }

        /// <summary>
        /// Hidden from the grid; RefKey ties it to the parent's Nome, the value getSezione searches
        /// for.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Category("A) Generale")]
        [Position(1)]
        [TypeConverter(typeof(objStringConverter)), RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            // Each property stores its value under a key equal to its own name; changing the key
            // string alone detaches the property from the value stored before.
            get { return getVarS("Sezione"); } set { setVar("Sezione", value); }
        }


        [SdM(uSdM.m, uSdM.inch)]
        [Description("Progressiva")]
        [Category("D) Calcolo")]
        [Position(2)]
        public double Progressiva
        {
            get { return getVarD("Progressiva"); } set { setVar("Progressiva", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category("D) Calcolo")]
        public int Tratto
        {
            get { return getVarI("Tratto"); } set { setVar("Tratto", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa")]
        [Category("D) Calcolo")]
        public double Ascissa
        {
            get { return getVarD("Ascissa"); } set { setVar("Ascissa", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Posizione")]
        [Category("D) Calcolo")]
        [Position(0)]
        public int Posizione
        {
            get { return getVarI("Posizione"); } set { setVar("Posizione", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Base della sezione di verifica")]
        [Category(catVerifica)]
        public double Base
        {
            get { return getVarD("Base"); } set { setVar("Base", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Altezza della sezione di verifica")]
        [Category(catVerifica)]
        public double H
        {
            get { return getVarD("H"); } set { setVar("H", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Larghezza del travetto")]
        [Category(catVerifica)]
        public double b
        {
            get { return getVarD("b"); } set { setVar("b", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Spessore della soletta")]
        [Category(catVerifica)]
        public double s
        {
            get { return getVarD("s"); } set { setVar("s", value); }
        }

        [SdM(uSdM.cmq, uSdM.cmq)]
        [Description("Area di ferro tesa")]
        [Category(catVerifica)]
        public double Aft
        {
            get { return getVarD("Aft"); } set { setVar("Aft", value); }
        }

        [SdM(uSdM.cmq, uSdM.cmq)]
        [Description("Area di ferro compressa")]
        [Category(catVerifica)]
        public double Afc
        {
            get { return getVarD("Afc"); } set { setVar("Afc", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento")]
        [Category("D) Calcolo")]
        public double M
        {
            get { return getVarD("M"); } set { setVar("M", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Asse neutro")]
        [Category(catVerifica)]
        public double xc
        {
            get { return getVarD("xc"); } set { setVar("xc", value); }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigmaf")]
        [Description("Sigmaf")]
        [Category(catVerificaTens)]
        public double sf
        {
            get { return getVarD("sf"); } set { setVar("sf", value); }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigmac")]
        [Description("Sigmac")]
        [Category(catVerificaTens)]
        public double sc
        {
            get { return getVarD("sc"); } set { setVar("sc", value); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio")]
        [Category("D) Calcolo")]
        public double T
        {
            get { return getVarD("T"); } set { setVar("T", value); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Tau")]
        [Category(catVerificaRes)]
        public double tau
        {
            get { return getVarD("tau"); } set { setVar("tau", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Mu")]
        [Category(catVerificaRes)]
        public double Mu
        {
            get { return getVarD("Mu"); } set { setVar("Mu", value); }
        }

        [Description("Ks")]
        [Category(catVerificaRes)]
        public double Ks
        {
            get { return getVarD("Ks"); } set { setVar("Ks", value); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Tlim")]
        [Category(catVerificaRes)]
        public double Tlim
        {
            get { return getVarD("Tlim"); } set { setVar("Tlim", value); }
        }

        [SdM(uSdM.cm, uSdM.cm)]
        [Description("wlim")]
        [Category(catVerificaFess)]
        public double wlim
        {
            get { return getVarD("wlim"); } set { setVar("wlim", value); }
        }

        [SdM(uSdM.cm, uSdM.cm)]
        [Description("wk")]
        [Category(catVerificaFess)]
        public double wk
        {
            get { return getVarD("wk"); } set { setVar("wk", value); }
        }

        [SdM(uSdM.cm, uSdM.cm)]
        [Description("flim")]
        [Category(catVerificaDef)]
        public double flim
        {
            get { return getVarD("flim"); } set { setVar("flim", value); }
        }

        [SdM(uSdM.cm, uSdM.cm)]
        [Description("f")]
        [Category(catVerificaDef)]
        public double f
        {
            get { return getVarD("f"); } set { setVar("f", value); }
        }

        [Description("Momento ultimo")]
        [Category(catVerificaRes)]
        public string VerMu
        {
            get { return getVarS("VerMu"); } set { setVar("VerMu", value); }
        }

        [Description("Taglio limite")]
        [Category(catVerificaRes)]
        public string VerTlim
        {
            get { return getVarS("VerTlim"); } set { setVar("VerTlim", value); }
        }

        [Description("Sigma")]
        [Category(catVerificaTens)]
        public string VerSigma
        {
            get { return getVarS("VerSigma"); } set { setVar("VerSigma", value); }
        }

        [Description("Wlim")]
        [Category(catVerificaFess)]
        public string VerWlim
        {
            get { return getVarS("VerWlim"); } set { setVar("VerWlim", value); }
        }
        [Description("f")]
        [Category(catVerificaDef)]
        public string VerDef
        {
            get { return getVarS("VerDef"); } set { setVar("VerDef", value); }
        }
        public override void draw(csiDrawMode mode)
        {
            csiObject sez = component.getDrawObject(mode.cadView);

            // Adds this object's layer and switches to it, keeping the previous layer name so it
            // can be restored at the end.
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(objectName());
            // disegno della sezione generica
            if (mode.drawmode == 0)
            {
                // Tags the following shapes with this object's type and ID.
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + Progressiva.ToString("0.##"));
                // Marker circle of radius 1 centred at Progressiva on the axis.
                mode.cadView.addCircle(Progressiva, 0.0, 1.0);
            }
            else if (mode.drawmode == 1) { }
            else if ((mode.drawmode == 2) && mode.bShowChildreen)
            {
                // Mode 2 draws only when children are shown; mode 1 draws nothing.
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2) + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                // Here the centre is scaled by 100 while the radius stays 1; for example,
                // Progressiva 2.5 puts the circle at 250.
                mode.cadView.addCircle(Progressiva*100, 0.0, 1.0);
            }
            // Restores the caller's layer; without this, later drawing would land on this object's
            // layer.
            mode.cadView.changeLayer(oldLayer);
        }
        /// <summary>
        /// Throws InvalidCastException if the option object is not a
        /// csiSezioneCalcoloSolaioViewOption. Returns true in every case, even without a parent
        /// section or when the results could not be read.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneCalcoloSolaioViewOption viewOption = (csiSezioneCalcoloSolaioViewOption)csiViewOptionObject;
            csiSezioneSolaioLC ss = getSezione();
            if (!Object.Equals(ss, null))
            {
                // calculate runs outside the try, so its exceptions propagate; only fetching the
                // results is guarded.
                ss.calculate();
                try
                {
                    // Condizione is converted to a 16-bit integer; a value that cannot be
                    // converted or overflows Int16 also ends in the catch and shows the message.
                    ss.getRisultatiDiCalcolo(viewOption.comb, System.Convert.ToInt16(viewOption.Condizione));
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }
            return true;
        }
    }
}
