/*
 * Stores the check results of one timber floor section at a progressive coordinate as named
 * variables with read/write properties. getSezione resolves the parent timber section by the
 * Sezione name. checkActionCommand uses that section's Combinazione value to give a list command a
 * title, a mode number and the column list for its results table. ExecuteAction has the parent
 * section recalculate and fetch its results, and draw places a marker at Progressiva in the CAD
 * view. None of the stored values are computed in this class.
 */
using System;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioLegno : csiObject
    {
        /// <summary>
        /// Public copy of the type code that csiType also returns, so other code can name this type
        /// without an instance.
        /// </summary>
        public const int ot_Type = csiGlobal.csiSezioneVerificaSolaioLegno;
        /// <summary>
        /// V.1, V.2 and V.4 group the stress, ultimate-resistance and deformation results under the
        /// general V group when categories are sorted by name.
        /// </summary>
        private const string catVerifica = "V) Verifica";
        private const string catVerificaTens = "V.1) Verifica alle punte di tensione";
        private const string catVerificaRes = "V.2) Verifica alla resistenza ultima";
        private const string catVerificaDef = "V.4) Verifica alla deformazione";
        /// <summary>
        /// This overload skips init, so no defaults are applied beyond what the base constructor
        /// does.
        /// </summary>
        public csiSezioneVerificaSolaioLegno(csiComponent component) : base(component)
        {

        }
        public csiSezioneVerificaSolaioLegno(csiComponent component, int index) : base(component, index)
        {
            // The index overload always runs init after the base setup.
            init();
        }
        // bInit viene utilizzato nel caso in cui i valori dell'oggetto provengano da file e non vogliamo alcun valore di default da init 
        public csiSezioneVerificaSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        //Inizializzazione attributi ai valori di default
        public override void setDefault()
        {
            // setDefault and init only forward to csiObject; this type adds no defaults of its
            // own.
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        //Identificazione Tipo dell'oggetto
        public override string objectName() // nome stringa del tipo dell'oggetto
        {
            return "SezioneVerificaSolaioLegno";
        }
        public override string objectListName()		// nome stringa dell'elenco di oggetti dello stesso tipo
        {
            return "SezioniVerificaSolaiLegno";
        }
        public override int csiType()		// Identificativo del tipo di oggetto
        {
            return csiGlobal.csiSezioneVerificaSolaioLegno;
        }
        public override int getIcon(int mode)
        {
            return csiIcons.iGREEN_COL;
        }

        /// <summary>
        /// Declares the timber floor section type as parent; csiParentRelation pairs this object's
        /// Sezione with the parent's Nome.
        /// </summary>
        public override int csiParent()
        {
            return csiGlobal.csiSezioneSolaioLegno;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        public csiSezioneSolaioLegno getSezione()
        {
            // Finds the parent whose Nome equals Sezione and otherwise falls back to the
            // component's current timber section. The result is null if neither exists.
            csiSezioneSolaioLegno obj = (csiSezioneSolaioLegno)component.getObject(csiGlobal.csiSezioneSolaioLegno, "Nome", Sezione);
            if (!object.Equals(obj, null)) return obj;
            return (csiSezioneSolaioLegno)component.getCurrentObject2(csiGlobal.csiSezioneSolaioLegno);
        }

        //Azione dalla lista, azioni da lista disponibili
        //=0 nessuna azione, =1 singola azione, =2 multiple
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 is handled; any other command is returned as it came. The branch is
            // chosen by a lower-case word in the incoming title, tested in the order tensioni,
            // resistenza, fessurazione, deformazione. Contains is case-sensitive, so a title with
            // "Tensioni" matches none of them.
            if (ac.cmd == 1)        // cmd=0 aggiungi cmd=1 verifica 
            {
                csiSezioneSolaioLegno sez = getSezione();
                // Without a parent section the command passes through unchanged, including its
                // columns.
                if (!object.Equals(sez, null))
                {
                    if (ac.title.Contains("tensioni")) // Tensioni
                    {
                        // Combinazione 1 gives mode 1 and 3 gives mode 2. With any other value the
                        // title and mode stay as received, but the column list below is still
                        // replaced.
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
                        // The column list is set after the if/else chain, so it applies whichever
                        // combination matched, or none.
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;sf;sc;VerSigma";
                    }
                    else if (ac.title.Contains("resistenza")) // Resistenza
                    {
                        // Example: a section with Combinazione 5 asked for "resistenza" gets the
                        // title "Resistenza SLU-C.Ultima sismica" and mode 4; with Combinazione 1
                        // only the columns change.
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
                    else if (ac.title.Contains("fessurazione")) // Fessurazione
                    {
                        // Combinazione 1 is also used by the stress and deformation branches; the
                        // word in the title decides whether it gets mode 1, 5 or 7.
                        if (sez.Combinazione == 1)
                        {
                            ac.title = "Fessurazione SLE-C.Permanente";
                            ac.mode = 5;
                        }
                        else if (sez.Combinazione == 2)
                        {
                            ac.title = "Fessurazione SLE-C.Frequente";
                            ac.mode = 6;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;wlim;wk;VerWlim";
                    }
                    else if (ac.title.Contains("deformazione")) // Deformazioni
                    {
                        // Only Combinazione 1 gets a deformation title, with mode 7; every other
                        // value leaves the title and mode as they were.
                        if (sez.Combinazione == 1)
                        {
                            ac.title = "Deformazioni SLE-C.Permanente";
                            ac.mode = 7;
                        }
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;flim;f;VerDef";
                    }
                }

            }
            // Returned with its title, mode and columns changed only in the matched cases above.
            return ac;
        }
        //Attributi
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, -1)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione /* utilizzato terzo campo localId dopo zenlelixType e ID sempre 'Nome' oppure 'Localid' occupa il campo 'Lavoro' */
        {
            // Hidden from the grid; this is the key getSezione matches against the parent's Nome,
            // and the setter changes which parent it finds.
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }

        /// <summary>
        /// draw uses Progressiva as the marker coordinate, while Ascissa appears only in the
        /// inspection tooltip.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Progressiva")]
        [System.ComponentModel.Category("D) Calcolo")]
        [Position(2, -1)]
        public double Progressiva
        {
            get
            {
                return getVarD("Progressiva");
            }
            set
            {
                setVar("Progressiva", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Tratto")]
        [System.ComponentModel.Category("D) Calcolo")]
        public int Tratto
        {
            get
            {
                return getVarI("Tratto");
            }
            set
            {
                setVar("Tratto", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Ascissa")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Ascissa
        {
            get
            {
                return getVarD("Ascissa");
            }
            set
            {
                setVar("Ascissa", value);
            }
        }
        /// <summary>
        /// Carries Position(0, -1), the lowest first argument next to Sezione at 1 and Progressiva
        /// at 2.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [Position(0, -1)]
        public int Posizione
        {
            get
            {
                return getVarI("Posizione");
            }
            set
            {
                setVar("Posizione", value);
            }
        }

        //---------- Verifica 
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Base della sezione di verifica")]
        [System.ComponentModel.Category(catVerifica)]
        public double Base
        {
            get
            {
                return getVarD("Base");
            }
            set
            {
                setVar("Base", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Altezza della sezione di verifica")]
        [System.ComponentModel.Category(catVerifica)]
        public double H
        {
            get
            {
                return getVarD("H");
            }
            set
            {
                setVar("H", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Larghezza del travetto")]
        [System.ComponentModel.Category(catVerifica)]
        public double b
        {
            get
            {
                return getVarD("b");
            }
            set
            {
                setVar("b", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Spessore della soletta")]
        [System.ComponentModel.Category(catVerifica)]
        public double s
        {
            get
            {
                return getVarD("s");
            }
            set
            {
                setVar("s", value);
            }
        }


        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double M
        {
            get
            {
                return getVarD("M");
            }
            set
            {
                setVar("M", value);
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Taglio")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double T
        {
            get
            {
                return getVarD("T");
            }
            set
            {
                setVar("T", value);
            }
        }

        /// <summary>
        /// tau, Mu, Ks and Tlim sit in the ultimate-resistance group. They are plain stored values
        /// that this class only holds.
        /// </summary>
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.Description("Tau")]
        [System.ComponentModel.Category(catVerificaRes)]
        public double tau
        {
            get
            {
                return getVarD("tau");
            }
            set
            {
                setVar("tau", value);
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Mu")]
        [System.ComponentModel.Category(catVerificaRes)]
        public double Mu
        {
            get
            {
                return getVarD("Mu");
            }
            set
            {
                setVar("Mu", value);
            }
        }

        [System.ComponentModel.Description("Ks")]
        [System.ComponentModel.Category(catVerificaRes)]
        public double Ks
        {
            get
            {
                return getVarD("Ks");
            }
            set
            {
                setVar("Ks", value);
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Tlim")]
        [System.ComponentModel.Category(catVerificaRes)]
        public double Tlim
        {
            get
            {
                return getVarD("Tlim");
            }
            set
            {
                setVar("Tlim", value);
            }
        }

        /// <summary>
        /// flim and f are the deformation values shown in the columns of the deformation command,
        /// next to VerDef.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("flim")]
        [System.ComponentModel.Category(catVerificaDef)]
        public double flim
        {
            get
            {
                return getVarD("flim");
            }
            set
            {
                setVar("flim", value);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("f")]
        [System.ComponentModel.Category(catVerificaDef)]
        public double f
        {
            get
            {
                return getVarD("f");
            }
            set
            {
                setVar("f", value);
            }
        }

        /// <summary>
        /// The Ver* strings hold the outcome text of each check and match the columns VerSigma,
        /// VerMu, VerTlim and VerDef named in checkActionCommand.
        /// </summary>
        [System.ComponentModel.Description("Momento ultimo")]
        [System.ComponentModel.Category(catVerificaRes)]
        public string VerMu
        {
            get
            {
                return getVarS("VerMu");
            }
            set
            {
                setVar("VerMu", value);
            }
        }

        [System.ComponentModel.Description("Taglio limite")]
        [System.ComponentModel.Category(catVerificaRes)]
        public string VerTlim
        {
            get
            {
                return getVarS("VerTlim");
            }
            set
            {
                setVar("VerTlim", value);
            }
        }

        [System.ComponentModel.Description("Sigma")]
        [System.ComponentModel.Category(catVerificaTens)]
        public string VerSigma
        {
            get
            {
                return getVarS("VerSigma");
            }
            set
            {
                setVar("VerSigma", value);
            }
        }

        [System.ComponentModel.Description("f")]
        [System.ComponentModel.Category(catVerificaDef)]
        public string VerDef
        {
            get
            {
                return getVarS("VerDef");
            }
            set
            {
                setVar("VerDef", value);
            }
        }

        /// <summary>
        /// Compares drawmode with plain integers: 0 draws a linked circle of radius 1 at
        /// Progressiva, 1 draws nothing, and 2 draws only when child objects are shown. The layer
        /// active before the call is restored at the end.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.byLayer, 0, true);
            string layer1 = mode.cadView.changeLayer(getLayerName(mode));
            if (mode.drawmode == 0)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + Progressiva.ToString("0.##"));
                mode.cadView.addCircle(Progressiva, 0, 1);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
                mode.cadView.setLink(csiType(), ID);
                // The inspection tooltip lists Progressiva and Ascissa separated by a slash, then
                // M and T, each formatted with 2 as the digit argument.
                mode.cadView.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa,2) +
                    " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                // Inspection scales Progressiva by 100, unlike the definition view, which uses it
                // as it is.
                mode.cadView.addCircle(Progressiva * 100, 0, 1);
            }
            mode.cadView.changeLayer(layer1);
        }

        public override bool ExecuteAction(object csiViewOptionObject)
        {
            // calculate must run first so that the results fetched next come from the current
            // data. An exception from calculate is not caught here.
            csiSezioneSolaioLegno sez = getSezione();
            if (!object.Equals(sez, null))
            {

                sez.calculate();
                try
                {
                    // A failure while fetching results is caught and shown as a message instead of
                    // being rethrown. The method returns true on every path, even when no parent
                    // section is found.
                    sez.getRisultatiDiCalcolo(1, Convert.ToInt16(1));
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }
            return true;
        }
        /// <summary>
        /// Converter used by Sezione: it tells the property grid that standard values are supported
        /// and exclusive, and its GetStandardValues returns null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
