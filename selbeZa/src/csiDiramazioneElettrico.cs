using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// Rappresenta la rete di servizio composta da vari tratti, in cui possono essere collegati dispositivi.
    /// 
    /// La diramazione collega un elemento di origine ad un elemento di recapito e contiene i cavi dell'impianto elettrico.
    /// 
    /// </summary>
    public class csiDiramazioneElettrico : csiFlowSegment
    {
        /// <summary>
        /// COSTRUTTORE. Inizializza una nuova istanza della classe csiDiramazioneElettrico.
        /// </summary>
        /// <param name="component">Contenitore di servizio.</param>
        public csiDiramazioneElettrico(csiComponent component) : base(component) { }
        /// <summary>
        /// COSTRUTTORE 2. Inizializza una nuova istanza della classe csiDiramazioneElettrico per il indice indicato.
        /// </summary>
        /// <param name="component">Contenitore di servizio.</param>
        /// <param name="index">Indice del DataRow.</param>
        public csiDiramazioneElettrico(csiComponent component, int index) : base(component, index) { init(); }
        public csiDiramazioneElettrico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        #region METODI GENERALI ZENLELIX

        /// <summary>
        /// Inizializza l'oggetto.
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Imposta il default su variabile globale.
        /// Viene chiamato esplicitamente quando necessario
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Restituisce (ottiene) il tipo oggetto csiDiramazioneElettrico.
        /// </summary>
        /// <returns>csiType()</returns>
        public override string objectName() { return "DiramazioneElettrico"; }
        /// <summary>
        /// Restituisce (ottiene) il nome della lista di csiDiramazioneElettrico.
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "Diramazioni impianto elettrico"; }
        /// <summary>
        /// Restituisce (ottiene) il codice univoco del tipo oggetto csiDiramazioneElettrico.
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return csiSpecService.Types.DiramazioneElettrico; }
        /// <summary>
        /// Restituisce il testo del tooltip dell'oggetto.
        /// </summary>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Diramazione " + Nome;
            tooltip += "\r\n" + Tipologia;//tipologia
            tooltip += "\r\n" + Origine + "-->" + Recapito;
            tooltip += "\r\nL=" + ExtConvert.ToString(getLunghezza(mode.drawmode), 0) + " Z=" + ExtConvert.ToString(getZ(mode.drawmode)) + " m";
            //cavi se presenti
            string[] cavi = getCavi();
            if (cavi.Length > 0)
            {
                foreach (string linkName in cavi) tooltip = tooltip + "\r\n[" + linkName + "]";
            }
            return tooltip;
        }
        /// <summary>
        /// Restituisce (ottiene) il risultato del controllo passato.
        /// </summary>
        /// <param name="mode">Il controllo da fare.</param>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.verify)
            {
                return base.getCheck(mode);
            }
            return base.getCheck(mode);
        }
        /// <summary>
        /// Copia l'oggetto corrente in quello passato.
        /// </summary>
        /// <param name="csiObj">Oggetto da copiare </param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiDiramazioneElettrico from = (csiDiramazioneElettrico)csiObj;
        }
        /// <summary>
        /// Restituisce l'elenco delle proprietà nascoste
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            List<string> ret = new List<string>(base.getHideProperties());
            ret.Add("Tipo");
            return ret.ToArray();
        }
        #endregion
        /// <summary>
        /// Restituisce la lista dei tipi degli oggetti ammessi per la diramazione come partenza.
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipiOrigine()
        {
            List<int> ret = new List<int>();
            ret.Add(csiSpecService.Types.QuadroElettrico);
            ret.Add(csiSpecService.Types.CassettaElettrico);
            return ret;
        }
        /// <summary>
        /// Restituisce la lista dei tipi degli oggetti ammessi per la diramazione come arrivo.
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipiRecapito()
        {
            List<int> ret = new List<int>();
            ret.Add(csiSpecService.Types.CassettaElettrico);
            ret.Add(csiSpecService.Types.LineaTerminaleElettrica);
            return ret;
        }
        /// <summary>
        /// Restituisce l'elenco dei tipi degli elementi interni
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipoElementiInterni()
        {
            return new List<int>();
        }
        /// <summary>
        /// Restituisce l'elenco dei cavi conducibili presenti all'interno della diramazione.
        /// </summary>
        /// <returns></returns>
        public string[] getCavi()
        {
            System.Collections.Generic.List<string> ret = new System.Collections.Generic.List<string>(0);
            csiObject[] cavi = component.getObjects(csiSpecService.Types.CaviDiramazioneElettrico, "Posizione", getLinkName());
            if (!object.Equals(cavi, null))
            {
                if (cavi.Length > 0)
                {
                    foreach (csiObject cavo in cavi)
                    {
                        string estremi = "";
                        csiDispositivoElettrico partenza = (csiDispositivoElettrico)component.getElementoByLinkName(new int[] { csiSpecService.Types.DispositivoElettrico }, cavo.getVarS("Origine"));
                        if (!object.Equals(partenza, null))
                        {
                            estremi = partenza.Tipologia;
                            if (!cavo.getVarS("ContattoOrigine").Equals("")) estremi = estremi + "$" + cavo.getVarS("ContattoOrigine");
                        }
                        else estremi = "?";
                        estremi += "->";
                        csiDispositivoElettrico arrivo = (csiDispositivoElettrico)component.getElementoByLinkName(new int[] { csiSpecService.Types.DispositivoElettrico }, cavo.getVarS("Recapito"));
                        if (!object.Equals(arrivo, null))
                        {
                            estremi += arrivo.Tipologia;
                            if (!cavo.getVarS("ContattoRecapito").Equals("")) estremi = estremi + "$" + cavo.getVarS("ContattoRecapito");
                        }
                        else estremi += "?";
                        ret.Add(cavo.getVarS("Tipologia") + "." + cavo.getVarS("Codice") + "(" + estremi + ")");
                    }
                }
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Restituisce l'elenco dei dispositivi di origine.
        /// </summary>
        /// <returns></returns>
        public string[] getDispositiviOrigine()
        {
            System.Collections.Generic.List<string> ret = new System.Collections.Generic.List<string>(0);
            csiObject Partenza = getOrigine() as csiObject;
            if (!object.Equals(Partenza, null))
            {
                csiObject[] dispositivi = component.getObjects(csiSpecService.Types.DispositivoElettrico, "Alloggiamento", Partenza.getLinkName());
                if (!object.Equals(dispositivi, null))
                {
                    if (dispositivi.Length > 0)
                    {
                        foreach (csiObject dispositivo in dispositivi) ret.Add(dispositivo.getLinkName());
                    }
                }
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Restituisce l'elenco dei dispositivi di arrivo.
        /// </summary>
        /// <returns></returns>
        public string[] getDispositiviRecapito()
        {
            System.Collections.Generic.List<string> ret = new System.Collections.Generic.List<string>(0);
            csiObject Arrivo = getRecapito() as csiObject;
            if (!object.Equals(Arrivo, null))
            {
                csiObject[] dispositivi = component.getObjects(csiSpecService.Types.DispositivoElettrico, "Alloggiamento", Arrivo.getLinkName());
                if (!object.Equals(dispositivi, null))
                {
                    if (dispositivi.Length > 0)
                    {
                        foreach (csiObject dispositivo in dispositivi) ret.Add(dispositivo.getLinkName());
                    }
                }
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Ricalcola il vettore delle connessioni.
        /// </summary>
        public override void checkOrigini()
        {
            string nomePiano = "";
            csiPiano oPiano = (csiPiano)getObjPiano();
            if (!object.Equals(oPiano, null)) nomePiano = oPiano.Nome;
            csiObject[] oggetti = null;
            System.Collections.Generic.List<string> lstPartenza = new System.Collections.Generic.List<string>(0);
            lstPartenza.Add("(non assegnato)");
            //quadri
            oggetti = component.getObjects(csiSpecService.Types.QuadroElettrico);
            if (!object.Equals(oggetti, null))
            {
                foreach (csiObject oggetto in oggetti) lstPartenza.Add(((csiProduct)oggetto).getLinkName());
            }
            //cassette
            oggetti = component.getObjects(csiSpecService.Types.CassettaElettrico);
            if (!object.Equals(oggetti, null))
            {
                foreach (csiObject oggetto in oggetti) lstPartenza.Add(((csiProduct)oggetto).getLinkName());
            }
            _ListofOrigini = lstPartenza.ToArray();
        }
        /// <summary>
        /// Ricalcola il vettore delle connessioni.
        /// </summary>
        public override void checkRecapiti()
        {
            string nomePiano = "";
            csiPiano oPiano = (csiPiano)getObjPiano();
            if (!object.Equals(oPiano, null)) nomePiano = oPiano.Nome;
            csiObject[] oggetti = null;
            System.Collections.Generic.List<string> lstRecapito = new System.Collections.Generic.List<string>(0);
            lstRecapito.Add("(non assegnato)");
            oggetti = component.getObjects(csiSpecService.Types.CassettaElettrico);
            if (!object.Equals(oggetti, null))
            {
                foreach (csiObject oggetto in oggetti)
                {
                    if (((ICsiElementoImpianto)oggetto).getNomePiano().Equals(nomePiano)) lstRecapito.Add(((csiProduct)oggetto).getLinkName());
                }
            }
            oggetti = component.getObjects(csiSpecService.Types.LineaTerminaleElettrica);
            if (!object.Equals(oggetti, null))
            {
                foreach (csiObject oggetto in oggetti)
                {
                    if (((ICsiElementoImpianto)oggetto).getNomePiano().Equals(nomePiano)) lstRecapito.Add(((csiProduct)oggetto).getLinkName());
                }
            }
            _ListofRecapiti = lstRecapito.ToArray();
        }
        /// <summary>
        /// Restituisce i comandi a disposizione nei menù contestuali.
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Cavi;Leq";
            }
            return ac;
        }
        /// <summary>
        /// Crea la tabella dei comandi disponibili.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (object.Equals(ret, null)) ret = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 110;
            ac.ot_type = csiSpecService.Types.CaviDiramazioneElettrico;
            ac.text = "Posizione";
            ac.title = "Cavi";
            ac.icon = 1275;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bDataEditView = true;
            ret.Add(ac.title, ac);
            return ret;
        }
        /// <summary>
        /// Restituisce l'oggetto visuale 2D restituendolo.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif">riferimento</param>
        /// <returns>csiShape2D.</returns>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return base.getShape2D(mode, rif);
        }
        /// <summary>
        /// Restituisce l'oggetto visuale 3D restituendolo.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif">riferimento</param>
        /// <returns>csiShape3D.</returns>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D ret = base.getShape3D(mode, rif);
            csiColor color = csiColor.byLayer;
            if (Origine.Equals("(non assegnato)") || Recapito.Equals("(non assegnato)")) color.setByName(colorNoEstremi);//se mancano gli estremi visualizza colore speciale
            else if (getCavi().Length == 0) color.setByName(colorNoCavi);//se non ci sono cavi
            ret.color = color;
            return ret;
        }
        /// <summary>
        /// Restituisce il numero dei cavi presenti nella diramazione.
        /// </summary>
        /// <returns></returns>
        [DisplayName("Numero di cavi")]
        [Description("Numero di cavi presenti nella diramazione")]
        [Category("D) Calcolo")]
        public int Cavi
        {
            get { return setVarI("Cavi", getCavi().Length); }
        }
        /// <summary>
        /// Restituisce (ottiene) /imposta la lunghezza aggiuntiva calcolata per la diramazione.
        /// </summary>
        /// <returns></returns>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            get { return getVarD("Leq"); }
            set { setVar("Leq", value); }
        }

        /// <summary>
        /// Colore dell'oggetto in caso di assenza di dati.
        /// </summary>
        private static string colorNoEstremi = "Rosso";
        private static string colorNoCavi = "Giallo";
    }
}
