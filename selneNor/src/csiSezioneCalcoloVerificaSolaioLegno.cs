/*
 * Defines three floor-section objects for a timber floor, each keeping its values by name and each
 * tied by its Sezione name to a parent found through getSezione, with name lookup first and the
 * component's current parent-type object as fallback. csiSezioneCalcoloSolaioLegno holds
 * calculation points with elastic forces and envelope moments. csiSezioneVerificaSolaioLegno holds
 * verification results and maps a requested check, recognised by a word in the command title, to a
 * table layout and mode. csiSezioneVerificaSolaioLegnoFUOCO has read-only properties written only
 * by fill, which takes a fire-case verification from a SolaioInLegno, computes stresses and
 * strengths and stores a pass or fail text. Each class draws a circle marker on a layer named by
 * getLayerName.
 */
using System;
using System.Linq;
using selneNor.core;
using selviRen;
using System.ComponentModel;

namespace selneNor
{
    /// <summary>
    /// Sezione di calcolo del solaio in legno
    /// </summary>
    public class csiSezioneCalcoloSolaioLegno : csiObject
    {
        /// <summary>
        /// Category texts referenced by name in the property attributes of this class.
        /// </summary>
        public const string catGenerale = "A) Calcolo";
        public const string catCalcolo = "C) Calcolo";
        public const string catInviluppo = "I) Inviluppo";


        /// <summary>
        /// Only the index constructors call init; the one taking bInit does so just when it is
        /// true.
        /// </summary>
        public csiSezioneCalcoloSolaioLegno(csiComponent component) : base(component) { }
        public csiSezioneCalcoloSolaioLegno(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneCalcoloSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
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
            return "SezioneCalcoloSolaioLegno";
        }
        public override string objectListName()
        {
            return "SezioniCalcoloSolaiLegno";
        }
        public override int csiType()
        {
            return 626;
        }
        public override int getIcon(int mode) { return 181; }

        /// <summary>
        /// The parent type number returned here is the one getSezione passes to getObject and
        /// getCurrentObject2, and csiParentRelation pairs Sezione here with Nome on the parent.
        /// </summary>
        public override int csiParent()
        {
            return 579;
        }
        public override string[] csiParentRelation() { string[] a = { "Sezione", "Nome" }; return a; }

        /// <summary>
        /// Returns the parent whose Nome equals Sezione, or the component's current object of the
        /// parent type when no name matches; the result can still be null, which both callers
        /// check.
        /// </summary>
        public csiSezioneSolaio getSezione()
        {
            csiSezioneSolaio oSezione = (csiSezioneSolaio)component.getObject(579, "Nome", Sezione);
            if (!Object.Equals(oSezione, null)) return oSezione;
            else return (csiSezioneSolaio)component.getCurrentObject2(579);
        }

        /// <summary>
        /// With command 1 and a parent found, Combinazione 4 or 5 selects mode 1 and the ten-column
        /// envelope table, and any other value selects mode 2 and seven columns. An unmatched value
        /// such as 6 leaves the title as passed in while columns and mode are still set.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaio s = getSezione();
                if (!Object.Equals(s, null))
                {
                    if (s.Combinazione == 4 || s.Combinazione == 5) // SLU-U o SLU-Us
                    {
                        if (s.Combinazione == 4) ac.title = "Inviluppo SLU-U";
                        else if (s.Combinazione == 5) ac.title = "Inviluppo SLU-Us";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = 1;
                    }
                    else // SLE-Qp o SLE-F o SLE-R
                    {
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
        /// <summary>
        /// Runs the parent's calculate when a parent is found and returns true in every case; an
        /// exception from calculate is not caught here.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneSolaio oSezione = getSezione();
            if (!Object.Equals(oSezione, null))
            {
                oSezione.calculate();

                try
                {
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }
            return (true);
        }

        /// <summary>
        /// Sezione di appartenenza
        /// </summary>
        [System.ComponentModel.Browsable(false), Description("Sezione"), Category(catGenerale), Position(1)]
        [csiObject.RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            // Key compared with the parent's Nome by getSezione; the property is not shown on the
            // property grid.
            get { return (getVarS("Sezione")); }
            set { setVar("Sezione", value); }
        }

        /// <summary>
        /// Progressiva nel modello
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Progressiva"), Category(catCalcolo), Position(2)]
        public double Progressiva
        {
            get { return (getVarD("Progressiva")); }
            set { setVar("Progressiva", value); }
        }

        /// <summary>
        /// Numero del tratto di appartenenza
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Tratto"), Category(catCalcolo)]
        public int Tratto
        {
            get { return (getVarI("Tratto")); }
            set { setVar("Tratto", value); }
        }

        /// <summary>
        /// Ascissa di calcolo
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Ascissa"), Category(catCalcolo)]
        public double Ascissa
        {
            get { return (getVarD("Ascissa")); }
            set { setVar("Ascissa", value); }
        }

        /// <summary>
        /// Posizione
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Posizione"), Category(catCalcolo), Position(0)]
        public int Posizione
        {
            get { return (getVarI("Posizione")); }
            set { setVar("Posizione", value); }
        }

        /// <summary>
        /// Momento di calcolo elastico
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm), Description("Momento"), Category(catCalcolo), Position(0)]
        public double Momento
        {
            get { return (getVarD("Momento")); }
            set { setVar("Momento", value); }
        }

        /// <summary>
        /// Taglio di calcolo elastico
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), Description("Taglio"), Category(catCalcolo), Position(0)]
        public double Taglio
        {
            get { return (getVarD("Taglio")); }
            set { setVar("Taglio", value); }
        }

        /// <summary>
        /// Inviluppo inferiore
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm), Description("Inviluppo inferiore"), Category(catInviluppo)]
        public double InvInf
        {
            get { return (getVarD("InvInf")); }
            set { setVar("InvInf", value); }
        }

        /// <summary>
        /// Momento ultimo inferiore
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm), Description("Momento ultimo inferiore"), Category(catInviluppo)]
        public double MuInf
        {
            get { return (getVarD("MuInf")); }
            set { setVar("MuInf", value); }
        }

        /// <summary>
        /// Inviluppo superiore
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm), Description("Inviluppo superiore"), Category(catInviluppo)]
        public double InvSup
        {
            get { return (getVarD("InvSup")); }
            set { setVar("InvSup", value); }
        }

        /// <summary>
        /// Momento ultimo superiore
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm), Description("Momento ultimo superiore"), Category(catInviluppo)]
        public double MuSup
        {
            get { return (getVarD("MuSup")); }
            set { setVar("MuSup", value); }
        }



        //********************
        // Drawing
        //********************

        public override void draw(csiDrawMode mode)
        {
            csiObject o = component.getDrawObject(mode.cadView);
            // The layer name comes from getLayerName(mode), so it can differ between draw modes;
            // the name returned by changeLayer is passed back at the end. Mode 0 draws a unit
            // circle at Progressiva. Mode 2 with bShowChildreen draws it at Progressiva times 100,
            // so 1.2 gives 120, with a tooltip listing Ascissa, Momento and Taglio. Other modes
            // draw nothing but still switch layers.
            mode.cadView.addLayer(getLayerName(mode), csiColor.byLayer, 0, true);
            string l = mode.cadView.changeLayer(getLayerName(mode));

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
                    mode.cadView.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2) + " M=" + ExtStrings.ToString(Momento, 2) + " T=" + ExtStrings.ToString(Taglio, 2));
                    mode.cadView.addCircle(Progressiva * 100, 0, 1);
                }
            }
            mode.cadView.changeLayer(l);
        }
    }




    /// <summary>
    /// Sezione di verifica del solaio in legno
    /// </summary>
    public class csiSezioneVerificaSolaioLegno : csiObject
    {
        /// <summary>
        /// Group texts for the verification properties; the V.1, V.2 and V.4 groups also appear
        /// below as literal strings with the same text.
        /// </summary>
        const string catVerifica = "V) Verifica";
        const string catVerificaTens = "V.1) Verifica alle punte di tensione";
        const string catVerificaRes = "V.2) Verifica alla resistenza ultima";
        const string catVerificaDef = "V.4) Verifica alla deformazione";

        /// <summary>
        /// Only the index constructors call init, the last one only when bInit is true.
        /// </summary>
        public csiSezioneVerificaSolaioLegno(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLegno(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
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
            return "SezioneVerificaSolaioLegno";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLegno";
        }
        public override int csiType()
        {
            return 633;
        }
        /// <summary>
        /// Returns the same icon for every mode.
        /// </summary>
        public override int getIcon(int mode) { return 1103; }

        public override int csiParent()
        {
            return 579;
        }
        public override string[] csiParentRelation() { string[] a = { "Sezione", "Nome" }; return a; }


        /// <summary>
        /// Same lookup as in the calculation class but cast to csiSezioneSolaioLegno, whose
        /// Combinazione drives checkActionCommand; the result stays null when neither lookup finds
        /// a parent.
        /// </summary>
        public csiSezioneSolaioLegno getSezione()
        {
            csiSezioneSolaioLegno oSezione = (csiSezioneSolaioLegno)component.getObject(579, "Nome", Sezione);
            if (!Object.Equals(oSezione, null)) return oSezione;
            else return (csiSezioneSolaioLegno)component.getCurrentObject2(579);
        }


        /// <summary>
        /// Selects the table from a keyword in the incoming title, matched case-sensitively by
        /// string.Contains, then rewrites title and mode from the parent's Combinazione; ac.title
        /// must not be null here, or Contains throws. Example: a title containing resistenza with
        /// Combinazione 5 becomes Resistenza SLU-C.Ultima sismica, mode 4, with fourteen columns.
        /// When Combinazione has no branch in the chosen check, such as 2 under tensioni, title and
        /// mode stay as passed in but the columns are still replaced. Keywords are tested in order,
        /// so a title holding two uses the first.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaioLegno s = getSezione();
                if (!Object.Equals(s, null))
                {
                    if (ac.title.Contains("tensioni"))
                    {
                        if (s.Combinazione == 1) // SLE-Qp
                        {
                            ac.title = "Tensioni SLE-C.Permanente";
                            // Modes run from 1 to 7 across the four checks, so each pair of
                            // keyword and Combinazione that has a branch gets its own mode.
                            ac.mode = 1;
                        }
                        else if (s.Combinazione == 3) // SLE-R
                        {
                            ac.title = "Tensioni SLE-C.Rara";
                            ac.mode = 2;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;sf;sc;VerSigma";
                    }
                    else if (ac.title.Contains("resistenza"))
                    {
                        if (s.Combinazione == 4) // SLU-U
                        {
                            ac.title = "Resistenza SLU-C.Ultima";
                            ac.mode = 3;
                        }
                        else if (s.Combinazione == 5) // SLU-Us
                        {
                            ac.title = "Resistenza SLU-C.Ultima sismica";
                            ac.mode = 4;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;Mu;Ks;VerMu;VerTlim";
                    }
                    else if (ac.title.Contains("fessurazione"))
                    {
                        if (s.Combinazione == 1) // SLE-Qp
                        {
                            ac.title = "Fessurazione SLE-C.Permanente";
                            ac.mode = 5;
                        }
                        else if (s.Combinazione == 2) // SLE-F
                        {
                            ac.title = "Fessurazione SLE-C.Frequente";
                            ac.mode = 6;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;wlim;wk;VerWlim";
                    }
                    else if (ac.title.Contains("deformazione"))
                    {
                        if (s.Combinazione == 1) // SLE-Qp
                        {
                            ac.title = "Deformazioni SLE-C.Permanente";
                            ac.mode = 7;
                        }
                        // Deformation has one combination branch only: Combinazione 1 gives mode
                        // 7.
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;flim;f;VerDef";
                    }
                }
            }
            return ac;
        }


        /// <summary>
        /// Classe per forzare i valori standard
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Marks standard values as supported and exclusive but returns a null collection; it
            /// is bound to Sezione by that property's attribute.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) { return (null); }
        }


        //***********************
        // Attributi da esportare
        //***********************

        /// <summary>
        /// Sezione di appartenenza
        /// </summary>
        [System.ComponentModel.Browsable(false), Description("Sezione"), Category("A) Generale"), Position(1)]
        [TypeConverter(typeof(objStringConverter))]
        [csiObject.RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            // Key compared with the parent's Nome by getSezione.
            get { return (getVarS("Sezione")); }
            set { setVar("Sezione", value); }
        }

        /// <summary>
        /// Progressiva
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Progressiva"), Category("D) Calcolo"), Position(2)]
        public double Progressiva
        {
            get { return (getVarD("Progressiva")); }
            set { setVar("Progressiva", value); }
        }

        /// <summary>
        /// Numero di tratto
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Tratto"), Category("D) Calcolo")]
        public int Tratto
        {
            get { return (getVarI("Tratto")); }
            set { setVar("Tratto", value); }
        }

        /// <summary>
        /// Ascissa su tratto
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Ascissa"), Category("D) Calcolo")]
        public double Ascissa
        {
            get { return (getVarD("Ascissa")); }
            set { setVar("Ascissa", value); }
        }

        /// <summary>
        /// Posizione
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Posizione"), Category("D) Calcolo"), Position(0)]
        public int Posizione
        {
            get { return (getVarI("Posizione")); }
            set { setVar("Posizione", value); }
        }

        /// <summary>
        /// Base della sezione di verifica
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Base della sezione di verifica"), Category(catVerifica)]
        public double Base
        {
            get { return (getVarD("Base")); }
            set { setVar("Base", value); }
        }

        /// <summary>
        /// Altezza totale della sezione di verifica
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Altezza della sezione di verifica"), Category(catVerifica)]
        public double H
        {
            get { return (getVarD("H")); }
            set { setVar("H", value); }
        }

        /// <summary>
        /// Larghezza del travetto
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Larghezza del travetto"), Category(catVerifica)]
        public double b
        {
            get { return (getVarD("b")); }
            set { setVar("b", value); }
        }

        /// <summary>
        /// Spessore della soletta
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Spessore della soletta"), Category(catVerifica)]
        public double s
        {
            get { return (getVarD("s")); }
            set { setVar("s", value); }
        }

        /// <summary>
        /// Momento flettente di calcolo
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm), Description("Momento"), Category("D) Calcolo")]
        public double M
        {
            get { return (getVarD("M")); }
            set { setVar("M", value); }
        }

        /// <summary>
        /// Taglio di calcolo
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), Description("Taglio"), Category("D) Calcolo")]
        public double T
        {
            get { return (getVarD("T")); }
            set { setVar("T", value); }
        }

        /// <summary>
        /// Tensione tangenziale
        /// </summary>
        [SdM(uSdM.kN_mq, uSdM.kN_mq), Description("Tau"), Category("V.2) Verifica alla resistenza ultima")]
        public double tau
        {
            get { return (getVarD("tau")); }
            set { setVar("tau", value); }
        }

        /// <summary>
        /// Momento ultimo
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm), Description("Mu"), Category("V.2) Verifica alla resistenza ultima")]
        public double Mu
        {
            get { return (getVarD("Mu")); }
            set { setVar("Mu", value); }
        }

        /// <summary>
        /// Ks
        /// </summary>
        [Description("Ks"), Category("V.2) Verifica alla resistenza ultima")]
        public double Ks
        {
            // Ks carries no SdM attribute, so unlike the other numeric values it has no unit pair.
            get { return (getVarD("Ks")); }
            set { setVar("Ks", value); }
        }

        /// <summary>
        /// Taglio limite
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), Description("Tlim"), Category("V.2) Verifica alla resistenza ultima")]
        public double Tlim
        {
            get { return (getVarD("Tlim")); }
            set { setVar("Tlim", value); }
        }

        /// <summary>
        /// Freccia limite
        /// </summary>
        [SdM(uSdM.cm, uSdM.cm), Description("flim"), Category("V.4) Verifica alla deformazione")]
        public double flim
        {
            get { return (getVarD("flim")); }
            set { setVar("flim", value); }
        }

        /// <summary>
        /// Freccia massima
        /// </summary>
        [SdM(uSdM.cm, uSdM.cm), Description("f"), Category("V.4) Verifica alla deformazione")]
        public double f
        {
            get { return (getVarD("f")); }
            set { setVar("f", value); }
        }

        /// <summary>
        /// Esito Mu
        /// </summary>
        [Description("Momento ultimo"), Category("V.2) Verifica alla resistenza ultima")]
        public string VerMu
        {
            // Outcomes are stored as text; VerMu, VerTlim, VerSigma and VerDef are the names used
            // in the column lists chosen by checkActionCommand.
            get { return (getVarS("VerMu")); }
            set { setVar("VerMu", value); }
        }

        /// <summary>
        /// Esito Tlim
        /// </summary>
        [Description("Taglio limite"), Category("V.2) Verifica alla resistenza ultima")]
        public string VerTlim
        {
            get { return (getVarS("VerTlim")); }
            set { setVar("VerTlim", value); }
        }

        /// <summary>
        /// Esito Sigma
        /// </summary>
        [Description("Sigma"), Category("V.1) Verifica alle punte di tensione")]
        public string VerSigma
        {
            get { return (getVarS("VerSigma")); }
            set { setVar("VerSigma", value); }
        }

        /// <summary>
        /// Esito deformazione
        /// </summary>
        [Description("f"), Category("V.4) Verifica alla deformazione")]
        public string VerDef
        {
            get { return (getVarS("VerDef")); }
            set { setVar("VerDef", value); }
        }

        //********************
        // Drawing
        //********************

        public override void draw(csiDrawMode mode)
        {
            csiObject o = component.getDrawObject(mode.cadView);
            // Same layer handling and markers as the calculation class, except that the mode 2
            // tooltip shows M and T of this class.
            mode.cadView.addLayer(getLayerName(mode), csiColor.byLayer, 0, true);
            string l = mode.cadView.changeLayer(getLayerName(mode));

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
                    mode.cadView.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2) + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                    mode.cadView.addCircle(Progressiva * 100, 0, 1);
                }
            }
            mode.cadView.changeLayer(l);
        }
        /// <summary>
        /// Recalculates the parent and fetches results with the fixed arguments 1 and 1; the view
        /// option object is not read. Only the fetch is guarded, showing a message on failure, and
        /// true is returned in every case.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneSolaioLegno r = getSezione();
            if (!Object.Equals(r, null))
            {
                r.calculate();
                try
                {
                    r.getRisultatiDiCalcolo(1, System.Convert.ToInt16(1));
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }
            return (true);
        }

    }




    /// <summary>
    /// Sezione di verifica del solaio in legno in combinazione Fuoco
    /// </summary>
    public class csiSezioneVerificaSolaioLegnoFUOCO : csiObject
    {
        /// <summary>
        /// Category texts grouping the read-only values that fill writes: position, section, loads,
        /// forces, stresses, strength and outcome.
        /// </summary>
        const string catPosizione = "B) Posizione";
        const string catSezione = "C) Sezione";
        const string catCarichi = "D) Carichi";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        const string catResistenza = "U) Resistenza";
        const string catVerifica = "V) Verifica";

        /// <summary>
        /// Only the index constructors call init, the last one only when bInit is true.
        /// </summary>
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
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
            return "SezioneVerificaSolaioLegnoFUOCO";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLegnoFUOCO";
        }
        public override int csiType()
        {
            return 634;
        }
        public override int getIcon(int mode) { return 1103; }

        public override int csiParent()
        {
            return 579;
        }
        public override string[] csiParentRelation() { string[] a = { "Sezione", "Nome" }; return a; }


        public csiSezioneSolaioLegno getSezione()
        {
            csiSezioneSolaioLegno oSezione = (csiSezioneSolaioLegno)component.getObject(579, "Nome", Sezione);
            if (!Object.Equals(oSezione, null)) return oSezione;
            else return (csiSezioneSolaioLegno)component.getCurrentObject2(579);
        }


        /// <summary>
        /// Returns the component's object for type number 3207 and argument 1, cast to
        /// csiProgettoSolaioLegno; the cast throws if another type comes back, while a null result
        /// passes through.
        /// </summary>
        public csiProgettoSolaioLegno getProgetto()
        {
            return ((csiProgettoSolaioLegno)component.getObject(3207, 1));
        }

        /// <summary>
        /// Classe per forzare i valori standard
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) { return (null); }
        }


        //***********************
        // Attributi da esportare
        //***********************

        public void fill(selviRen.SolaioInLegno solaio, int t, double x,double xr,double yr)
        {

            // Gets the fire-case verification at tratto t and abscissa x, passing xr and yr
            // through. Results are written only when both the verification and the parent section
            // exist; otherwise every stored value keeps its previous content. v.sez is cast to
            // sezStructRett, so a verification holding another section type throws here.
            verStruct v = solaio.getVerificaFUOCO(t,x,xr,yr);
            csiSezioneSolaioLegno s = getSezione();
            if (v != null && s !=null)
            {
                setVar("Tratto", t);
                // Values are rounded before storing, and later steps read them back through the
                // properties, so the following formulas work on the rounded numbers.
                setVar("x", Math.Round(x, 2));

                setVar("Base", Math.Round(((sezStructRett)v.sez).B, 2));
                setVar("H", Math.Round(((sezStructRett)v.sez).H, 2));
                setVar("Q", Math.Round(solaio.getQ(t),2));
                setVar("M", Math.Round(v.My, 2));
                setVar("T", Math.Round(v.T, 2));
                // getSigmaMax receives the M property, which reads the key written two lines
                // above, so M must be stored first. For example, v.My 12.346 is stored and used as
                // 12.35. tau likewise uses the stored T together with the parent's Kcr.
                setVar("sigma", Math.Round(((sezStructRett)v.sez).getSigmaMax(M), 4));
                setVar("tau", Math.Round(((sezStructRett)v.sez).getTauMax(T,s.Kcr), 4));


                // Kmod is stored as 1 and then read back through the Kmod property in the strength
                // formulas below.
                setVar("Kmod", 1);
                double gammaM = 1;
                double Kfi = 1.25;
                // Design strength is Kmod times characteristic strength times Kfi divided by
                // gammaM. With Kmod 1, Kfi 1.25 and gammaM 1, an fmk_tp of 24 gives fmd 30 and an
                // fvk_tp of 4 gives fvd 5. fmd reads fmk_tp through a second getSezione call,
                // while fvd reads it from s.
                setVar("fmd", Math.Round(Kmod * getSezione().fmk_tp * Kfi / gammaM, 4));
                setVar("fvd", Math.Round(Kmod * s.fvk_tp * Kfi / gammaM, 4));

                // Builds the outcome from the stored, rounded values: sigma above fmd adds
                // sigma>fmd, and tau above fvd adds a space and tau>fvd. Both failing gives
                // sigma>fmd tau>fvd, and only tau gives text with a leading space. Equal values
                // pass, and with no failure the text becomes sezione verificata.
                string verifica = "";
                if (sigma > fmd)
                {
                    verifica += "sigma>fmd";
                }
                if (tau > fvd)
                {
                    verifica += " tau>fvd";
                }
                if (verifica.Equals(""))
                {
                    verifica = "sezione verificata";
                }
                setVar("Verifica", verifica);
            }


        }

        /// <summary>
        /// Sezione di appartenenza
        /// </summary>
        [System.ComponentModel.Browsable(false), Description("Sezione"), Position(1)]
        [TypeConverter(typeof(objStringConverter))]
        [csiObject.RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            // The properties of this class have getters only; their values change only through
            // setVar calls such as those in fill.
            get { return (getVarS("Sezione")); }
        }

        /// <summary>
        /// Numero di tratto
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Tratto"), Category(catPosizione)]
        public int Tratto
        {
            get { return (getVarI("Tratto")); }
        }

        /// <summary>
        /// Ascissa su tratto
        /// </summary>
        [SdM(uSdM.m, uSdM.inch), Description("Ascissa parziale del tratto"), Category(catPosizione)]
        public double x
        {
            // Holds the abscissa passed to fill, rounded to 2 decimals; draw positions the marker
            // by it.
            get { return (getVarD("x")); }
        }


        /// <summary>
        /// Larghezza della sezione
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch), Description("Base della sezione di verifica"), Category(catSezione)]
        public double Base
        {
            get { return (getVarD("Base")); }
        }

        /// <summary>
        /// Altezza della sezione
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch), Description("Altezza totale della sezione di verifica"), Category(catSezione)]
        public double H
        {
            get { return (getVarD("H")); }
        }


        /// <summary>
        /// Carico distribuito
        /// </summary>
        [SdM(uSdM.kN_mq, uSdM.kN_mq), Description("Carico distribuito"), Category(catCarichi)]
        public double Q
        {
            get { return (getVarD("Q")); }
        }


        /// <summary>
        /// Momento flettente di calcolo elastico
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm), Description("Momento flettente del calcolo elastico"), Category(catSollecitazioni)]
        public double M
        {
            get { return (getVarD("M")); }
        }

        /// <summary>
        /// Taglio di calcolo elastico
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), Description("Taglio di calcolo elastico"), Category(catSollecitazioni)]
        public double T
        {
            get { return (getVarD("T")); }
        }


        /// <summary>
        /// SigmaMax
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq), DisplayName("Sigma"), Description("Sigma in condizione ultima"), Category(catTensioniDeformazioni), TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma
        {
            get { return (getVarD("sigma")); }
        }
        /// <summary>
        /// TauMax
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq), DisplayName("Tau"), Description("Tau in condizione ultima"), Category(catTensioniDeformazioni), TypeConverter(typeof(selneNorDoubleConverter))]
        public double tau
        {
            get { return (getVarD("tau")); }
        }



        /// <summary>
        /// Kmod
        /// </summary>
        [DisplayName("Kmod"), Description("Coefficiente di modello in funzione della classe di servizio e della durata del carico"), Category(catResistenza)]
        public double Kmod
        {
            get { return (getVarD("Kmod")); }
        }
        /// <summary>
        /// fmd
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq), DisplayName("fmd"), Description("Resistenza di calcolo a sollecitazioni di compressione: kmod*fmk/gammaM"), Category(catResistenza)]
        public double fmd
        {
            get { return (getVarD("fmd")); }
        }
        /// <summary>
        /// fvd
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq), DisplayName("fvd"), Description("Resistenza di calcolo a sollecitazioni taglianti: kmod*fvk/gammaM"), Category(catResistenza)]
        public double fvd
        {
            get { return (getVarD("fvd")); }
        }

        /// <summary>
        /// Verifica fmd e fvd
        /// </summary>
        [Description("Verifica sigma<=fmt tau<=fvd"), Category(catVerifica)]
        public string Verifica
        {
            get { return (getVarS("Verifica")); }
        }


        //********************
        // Drawing
        //********************

        public override void draw(csiDrawMode mode)
        {
            // Uses csiColor.foreground for its layer, unlike the other two classes here. The
            // marker sits at x in mode 0 and at x times 100 in mode 2 when bShowChildreen is set,
            // so x 0.75 gives 75.
            csiObject o = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string l = mode.cadView.changeLayer(getLayerName(mode));

            if (mode.drawmode == 0)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);
            }
            else if (mode.drawmode == 2)
            {
                if (mode.bShowChildreen)
                {
                    mode.cadView.setLink(csiType(), ID);
                    mode.cadView.setTooltip("X=" + ExtStrings.ToString(x, 2) + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                    mode.cadView.addCircle(x * 100, 0, 1);
                }
            }
            mode.cadView.changeLayer(l);
        }
    }
}
