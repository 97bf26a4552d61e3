using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Summary description for csiReteStradale.
    /// </summary>
    public class csiReteStradale : csiReteTrasporto
    {
        #region costruttori
        public csiReteStradale(csiComponent component)
            : base(component)
        {
        }

        public csiReteStradale(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Consente la creazione dell'oggetto senza l'inizialzizazione
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public csiReteStradale(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        #endregion

        #region gestione interna

        /// <summary>
        /// Inizializza l'oggetto, preparandolo all'uso con il componente associato
        /// </summary>
        public override void init()
        {
            base.init();
            // inizializza le liste statiche locali
            csiReteTrasporto._ListofTipo = Strade._ListofTipoRete;
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion

        #region file interface

        /// <summary>
        /// Restituisce il nome o titolo associato alla tipologia di oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "ReteStradale";
        }

        /// <summary>
        /// Restituisce il codice identificativo della tipologia di oggetto
        /// </summary>
        /// <returns>codice</returns>
        public override int csiType()
        {
            return 3186;
        }

        /// <summary>
        /// Restituisce l'indice alla icona ad oggetto corrente
        /// </summary>
        /// <returns>-1 no icona</returns>
        public override int getIcon(int mode)
        {
            return IconName.RoadNetwork;
        }
        #endregion

        #region file management

        /// <summary>
        /// Restituisce la descrizione delle modalità di visualizzazione
        /// </summary>
        /// <param name="drawmode">tipo di disegno: 0 pianta, 1 sezione, 2 prospetto, 3 render 2d</param>
        /// <returns></returns>
        public override List<string> getViewMode(int drawmode)
        {
            List<string> modes = new List<string>();

            if (drawmode == 0)
            {
                modes.Add("Modello");
                modes.Add("Planimetria");
            }

            return modes;
        }
        #endregion

        #region check object
        public override List<csiObjectMsgLink> check()
        {
            this.component.clearMessages();
            this.component.addMessage("CHECK NORMATIVA");
            this.component.addMessage("-check elementi di tracciato");

            csiObject[] stradali = this.component.getObjects(192);
            if (stradali != null)
            {
                foreach (csiObject o in stradali)
                {
                    csiStrada s = o as csiStrada;
                    this.component.addMessage("STRADA: " + s.Nome);
                    this.component.addMessage("Vp max: " + s.Vmax.ToString());
                    this.component.addMessage("Vp min: " + s.Vmin.ToString());
                    double lrmax = Strade.getLRmax(s.Vmax);
                    double lrmin = Strade.getLRmin(s.Vmax);
                    double rmin = Strade.getRmin(s.Tipo, s.Ambito);
                    double rmi = Strade.getRstar(s.Tipo, s.Ambito);
                    double r25 = Strade.getR25(s.Tipo, s.Ambito);
                    this.component.addMessage("Lrettifilo min: " + ExtConvert.ToString(lrmin));
                    this.component.addMessage("Lrettifilo max: " + ExtConvert.ToString(lrmax));
                    this.component.addMessage("Rmin: " + ExtConvert.ToString(rmin));
                    this.component.addMessage("RStar: " + ExtConvert.ToString(rmi));
                    this.component.addMessage("R25: " + ExtConvert.ToString(r25));

                    csiObject[] elementari = this.component.getObjects(csiObjectType.ElementoTracciato, "Elemento", s.Nome);
                    if (elementari != null)
                    {
                        foreach (csiObject oe in elementari)
                        {
                            csiElementoTracciato e = oe as csiElementoTracciato;
                            if (e.Tipo.ToLower().Equals("rettifilo"))
                            {
                                if (e.Lunghezza < lrmin)
                                    this.component.addWarning(new csiObjectMsgLink(
                                        "il rettifilo ha una lunghezza inferiore a quella minima: " +
                                        ExtConvert.ToString(e.Lunghezza), e.csiType(), e.ID));
                                if (e.Lunghezza > lrmax)
                                    this.component.addWarning(new csiObjectMsgLink(
                                        "il rettifilo ha una lunghezza superiore a quella massima: " +
                                        ExtConvert.ToString(e.Lunghezza), e.csiType(), e.ID));
                            }
                            else if (e.Tipo.ToLower().Equals("curva circolare"))
                            {
                                if (e.Raggio < rmin)
                                    this.component.addWarning(new csiObjectMsgLink(
                                        "la curva circolare ha un raggio inferiore a quello minimo: " +
                                        ExtConvert.ToString(e.Raggio), e.csiType(), e.ID));
                            }
                        }
                    }
                }
            }
            return this.component.messages;
        }

        /// <summary>
        /// Effettua il ricalcolo dei dati derivati partendo da quelli indipendenti
        /// </summary>
        /// <param name="name">valorizzare per eseguire un ricalcolo per solo una parte del modello</param>
        public override bool recalc(string name)
        {
            if (base.recalc(name))
                return true;

            if (name.Equals("Rete"))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Gestione interfaccia utente

        /// <summary>
        /// Restituisce la lista delle azioni di tipo menu associate all'oggetto
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actionList = base.getCommands();
            if (Object.Equals(actionList, null))
                actionList = new Dictionary<string, csiActionCommand>();
            // menu associato alle analisi
            csiActionCommand action = new csiActionCommand(this.component, this);
            action.cmd = actionList.Count + 1;
            action.bSend2obj = true;
            action.ot_type = this.csiType();
            action.objID = this.ID;
            action.icon = IconName.Analysis;
            action.title = "Analizza tracciati";
            action.bCADView = true;
            action.bDataEditView = true;
            action.bDataListView = true;
            actionList.Add(action.title, action);
            return actionList;
        }

        /// <summary>
        /// Implementata per coerenza con l'interfaccia generale ma di fatto non utilizzata in quanto i medoti standard 
        /// sono ridefiniti nell'oggetto component
        /// </summary>
        /// <param name="sender">oggetto chiamante, in caso di null il metodo può 
        ///                          essere chiamato da componenti esterne
        /// <param name="action">codice univoco dell'azione
        /// <param name="param1">parametro generico associabile alla action
        /// <param name="param2">parametro generico associabile alla action
        /// <param name="param3">parametro stringa generico associabile alla action
        /// <returns>false or true</returns>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.StartsWith("Analizza tracciati"))
            {
                csiActionCommand acmd = new csiActionCommand(component, sender);
                acmd.CalculateProcess("Calcola", ((csiRoadNet)this.component).AnalisiTracciati, 0);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region proprietà

        [Range("[0;2]")]
        [SdM(uSdM.m, uSdM.m)]
        [Description("Affondamento di progetto")]
        [Category("M) Modello")]
        public double Zini
        {
            get { return this.getVarD("Zini"); }
            set
            {
                if (checkRange("Zini", value))
                    this.setVar("Zini", value);
                else
                    showRange("Zini");
            }
        }
        #endregion

        #region drawing

        /// <summary>
        /// Disegna un oggetto nel 2d cad, fornisce le funzionalità di base che solitamente devono essere
        /// integrate per il disegno dei dati correlati
        /// </summary>
        /// <param name="mode">viste</param>
        public override void draw(csiDrawMode mode)
        {
            if (mode.viewmodeName.Equals("Definizione profili"))
            {
                for (int i = 1; i <= component.getDataCount(5026); ++i)
                {
                    csiProfilo p = (csiProfilo)component.getObject(5026, i);
                    if (!Object.Equals(p.Elementi, null) && p.Elementi.Length > 1)
                    {
                        // associa il layer
                        mode.cadView.changeLayer(p.objectListName());
                    }
                }
            }
            else
                base.draw(mode);
        }
        #endregion
    }
}
