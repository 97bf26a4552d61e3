/*
 * Represents one calculation point of a wooden floor section, with its position, actions and
 * envelope values kept in the component's variable store. getSezione finds the parent section by
 * the stored Sezione name, or else takes the current object of the wooden section type.
 * checkActionCommand uses that parent to choose list columns from its Combinazione, and
 * ExecuteAction uses it to rerun the parent's calculate. draw places a marker at Progressiva on
 * the layer named by getLayerName and then restores the layer that was active before.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


  

namespace selbeZa
{
    //Classe del'oggetto Sezioni di calcolo
    public class csiSezioneCalcoloSolaioLegno : csiObject
    {
        /// <summary>
        /// Same number that csiType returns, exposed as a constant for code that needs the type
        /// without an instance.
        /// </summary>
        public const int ot_Type = 626;
        //Categorie di locazione delle proprietà del taglio
        public const string catGenerale   = "A) Calcolo";  
        public const string catCalcolo    = "C) Calcolo";
        public const string catInviluppo  = "I) Inviluppo";

        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public csiSezioneCalcoloSolaioLegno(csiComponent  component) : base(component) { }
        public csiSezioneCalcoloSolaioLegno(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneCalcoloSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        //setta la variabili di default
        public override void setDefault()
        {
            base.setDefault();
        }
        //legge le variabili di default
        public override void init()
        {
            base.init();
        }
        //Ritorn il nome del tipo Oggetto
        public override string objectName()
        {
            return "SezioneCalcoloSolaioLegno";
        }
        //Ritorn il nome lista degli oggetti
        public override string objectListName()
        {
            return "SezioniCalcoloSolaiLegno";
        }
        //Ritorna il tipo di oggetto
        public override int csiType()
        {
            return 626;
        }
        public override int getIcon(int mode)
        {
            return 181;
        }
        //Ritorna il tipo di oggetto padre
        public override int csiParent()
        {
            // Type number of the parent section; csiParentRelation links this object's Sezione to
            // that parent's Nome.
            return 579;

        }
        public override string[] csiParentRelation()
        {
            string[] relation = { "Sezione", "Nome" };
            return relation;
        }
        public csiSezioneSolaio getSezione()
        {
            // First tries the section whose Nome equals the stored Sezione, then the current
            // object of the same type; returns null when neither exists.
            csiSezioneSolaio sezione = (csiSezioneSolaio)component.getObject((int)csiTypes.ot_SezioneSolaioLegno, "Nome", Sezione);
            if (!Object.Equals(sezione, null)) return sezione;
            sezione = (csiSezioneSolaio)component.getCurrentObject2((int)csiTypes.ot_SezioneSolaioLegno);
            if (!Object.Equals(sezione, null)) return sezione;
            return null;
        }
        //Ritorna dati di visualizzazione dell'oggetto
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            //Solo se richiesto dati di riepilogo
            if(ac.cmd == 1)
            {
                //Recupero la sezione
                csiSezioneSolaio sezione = getSezione();
                //Se la sezione è valida
                if (!Object.Equals(sezione, null))
                {
                    //Se l'analisi è di tipo inviluppo
                    if (sezione.Combinazione == 4 || sezione.Combinazione == 5)
                    {
                        //Esposizione di inviluppo
                        if (sezione.Combinazione == 4) ac.title = "Inviluppo SLU-U";
                        else if (sezione.Combinazione == 5) ac.title = "Inviluppo SLU-Us";
                        // SLU envelope layout, mode 1, with ten columns; the SLE branch below uses
                        // mode 2 and seven columns.
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = 1;
                    }
                    //Se l'analisi è di tipo SLE
                    else
                    {
                        // A Combinazione outside 1 to 5 also lands in this branch: it gets the SLE
                        // columns and mode 2 but keeps the incoming title.
                        if (sezione.Combinazione == 1) ac.title = "Inviluppo SLE-Qp";
                        else if (sezione.Combinazione == 2) ac.title = "Inviluppo SLE-F";
                        else if (sezione.Combinazione == 3) ac.title = "Inviluppo SLE-R";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                        ac.mode = 2;
                    }
                }
            }
            // ac comes back unchanged when the command is not 1 or no section is found.
            return ac;
        }
        //Esegue il calcolo della sezione
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            //Recupero la sezione
            csiSezioneSolaio sezione = getSezione();
            //Se la sezione è valida
            if (!Object.Equals(sezione, null))
            {
                //Eseguo l'analisi
                sezione.calculate();
                try
                {
                }
                catch
                {
                    // Message shown to the user if fetching results throws.
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }
            // Returns true whether or not a section was found; the boolean returned by calculate
            // is not passed on.
            return true;
        }
        /// <summary>
        /// Hidden from the property grid; getSezione matches this value against the parent's Nome.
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

        /// <summary>
        /// Used by draw as the marker's x coordinate.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Description("Progressiva")]
        [Category(catCalcolo)]
        [Position(2,-1)]
        public double Progressiva
        {
            get { return getVarD("Progressiva"); }
            set { setVar("Progressiva", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catCalcolo)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
            set { setVar("Tratto", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Description("Ascissa")]
        [Category(catCalcolo)]
        public double Ascissa
        {
            get { return getVarD("Ascissa"); }
            set { setVar("Ascissa", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Description("Posizione")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public int Posizione
        {
            get { return getVarI("Posizione"); }
            set { setVar("Posizione", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [Description("Momento")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public double Momento
        {
            get { return getVarD("Momento"); }
            set { setVar("Momento", value); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [Description("Taglio")]
        [Category(catCalcolo)]
        [Position(0, -1)]
        public double Taglio
        {
            get { return getVarD("Taglio"); }
            set { setVar("Taglio", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo inferiore")]
        [Category(catInviluppo)]
        public double InvInf
        {
            get { return getVarD("InvInf"); }
            set { setVar("InvInf", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo inferiore")]
        [Category(catInviluppo)]
        public double MuInf
        {
            get { return getVarD("MuInf"); }
            set { setVar("MuInf", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo superiore")]
        [Category(catInviluppo)]
        public double InvSup
        {
            get { return getVarD("InvSup"); }
            set { setVar("InvSup", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo superiore")]
        [Category(catInviluppo)]
        public double MuSup
        {
            get { return getVarD("MuSup"); }
            set { setVar("MuSup", value); }
        }

        //Disegna l'entità nel plan_elevation
        public override void draw(csiDrawMode mode)
        {
            //Recupero il punto definitivo
            csiObject drawPoint = component.getDrawObject(mode.cadView);
            //Creo il layer base
            mode.cadView.addLayer(this.getLayerName(mode), csiColor.byLayer, 0, true);
            //Seleziono il layer per il disegno del'elemento
            string currentLayer = mode.cadView.changeLayer(this.getLayerName(mode));
            //Se devo aggiungere un punto
            if (mode.drawmode == 0)
            {
                // Links the drawn item to this object's type and ID, so it can be identified from
                // the view.
                mode.cadView.setLink(this.csiType(), this.ID);
                // With the "0.##" format, 1.25 shows as "X=1.25" and 4 as "X=4".
                mode.cadView.setTooltip("X=" + this.Progressiva.ToString("0.##"));
                mode.cadView.addCircle(this.Progressiva, 0, 1);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2)
            //Se devo aggiungere diagrammi
            {
                // In drawmode 2 the marker is added only when children are displayed; drawmode 1
                // draws nothing.
                if (mode.bShowChildreen)
                {
                    mode.cadView.setLink(this.csiType(), this.ID);
                    mode.cadView.setTooltip("X=" + ExtStrings.ToString(this.Progressiva, 2) + "/" + ExtStrings.ToString(this.Ascissa, 2) + " M=" + ExtStrings.ToString(this.Momento, 2) + " T=" + ExtStrings.ToString(this.Taglio, 2));
                    // Progressiva is scaled by 100 in this mode, so 1.2 is drawn at x = 120,
                    // against x = 1.2 in drawmode 0.
                    mode.cadView.addCircle(this.Progressiva * 100, 0, 1);
                }
            }
            //Ripristino il layer di partenza
            mode.cadView.changeLayer(currentLayer);
        }
    }
}
