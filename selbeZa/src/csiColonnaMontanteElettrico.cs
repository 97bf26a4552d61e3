using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Rappresenta la colonna montante dell'impianto elettrico.
    /// 
    /// La colonna montante ha origine da una cassetta elettrica e alimenta le diramazioni collegate.
    /// 
    /// </summary>
    public class csiColonnaMontanteElettrico: csiFlowSegment
    {
        /// <summary>
        /// COSTRUTTORE. Inizializza una nuova istanza della classe csiColonnaMontanteElettrico.
        /// </summary>
        /// <param name="component">Contenitore di servizio.</param>
        public csiColonnaMontanteElettrico(csiComponent component) : base(component) { }
        /// <summary>
        /// COSTRUTTORE 2. Inizializza una nuova istanza della classe csiColonnaMontanteElettrico per il indice indicato.
        /// </summary>
        /// <param name="component">Contenitore di servizio.</param>
        /// <param name="index">Indice del DataRow.</param>
        public csiColonnaMontanteElettrico(csiComponent component, int index) : base(component, index) { init(); }
        public csiColonnaMontanteElettrico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #region METODI GENERALI ZENLELIX
        /// <summary>
        /// Inizializza l'oggetto.
        /// </summary>
        public override void init()
        {
            base.init();
            //aggiorno lista origine
            _ListofOrigini = component.fillStringList(_ListofOrigini, csiSpecService.Types.CassettaElettrico, "Nome", true);
            if (!object.Equals(_ListofOrigini, null))
            {
                for (int i = 2; i <= _ListofOrigini.Length; i++) _ListofOrigini[i - 1] = "CassettaE." + _ListofOrigini[i - 1];
            }
        }
        /// <summary>
        /// Imposta il default su variabile globale.
        /// Viene chiamato esplicitamente quando necessario
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        /// <summary>
        /// Restituisce (ottiene) il tipo oggetto csiColonnaMontanteElettrico.
        /// </summary>
        /// <returns>csiType()</returns>
        public override string objectName() { return "ColonnaMontanteElettrico"; }
        /// <summary>
        /// Restituisce (ottiene) il nome della lista di csiColonnaMontanteElettrico.
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "ColonneMontantiElettrico"; }
        /// <summary>
        /// Restituisce (ottiene) il codice univoco del tipo oggetto csiColonnaMontanteElettrico.
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return csiSpecService.Types.ColonnaMontanteElettrico; }
        /// <summary>
        /// Restituisce (ottiene) l'indice dell'icona.
        /// </summary>
        /// <param name="mode">modo di restituzione</param>
        /// <returns></returns>
        public override int getIcon(int mode) { return 1024; }
        /// <summary>
        /// Restituisce il riferimento che porta all'oggetto corrente.
        /// </summary>
        /// <returns></returns>
        public override string getLinkName() { return "MontanteE." + Nome; }
        /// <summary>
        /// Restituisce il testo del tooltip dell'oggetto.
        /// </summary>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Montante " + Nome;
            tooltip += "\r\n" + Tipologia;
            tooltip += "\r\nOrigine: " + Origine;
            tooltip += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " cm";
            return tooltip;
        }
        /// <summary>
        /// Copia l'oggetto corrente in quello passato.
        /// </summary>
        /// <param name="csiObj">Oggetto da copiare </param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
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
                if (Origine.Equals("(non assegnato)")) return csiCheck.getFalse("Origine non assegnata");
                else return base.getCheck(mode);
            }
            else if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }
        #endregion

        /// <summary>
        /// Restituisce (ottiene) TRUE se il montante è verticale.
        /// </summary>
        /// <returns></returns>
        public override bool IsVertical()
        {
            return true;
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
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Origine";
            }
            return ac;
        }
        /// <summary>
        /// Crea la tabella dei comandi disponibili.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (object.Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
            return ret;
        }
        /// <summary>
        /// Esegue il comando richiesto.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Restituisce le caratteristiche dell'elemento selezionato dalle liste.
        /// </summary>
        /// <param name="Name">Nome della caratteristica cercata.</param>
        /// <param name="dir"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double ret = 0;
            return ret;
        }
        /// <summary>
        /// Restituisce il riferimento che porta all'oggetto successivo.
        /// </summary>
        /// <returns></returns>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        /// <summary>
        /// Restituisce il riferimento che porta all'oggetto precedente
        /// </summary>
        /// <returns></returns>
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        /// <summary>
        /// Restituisce il nome del piano dove è inserito l'elemento.
        /// </summary>
        /// <returns></returns>
        public string getNomePiano()
        {
            return "";
        }
        /// <summary>
        /// Restituisce il riferimento all'impianto a cui appartiene l'elemento.
        /// </summary>
        /// <returns></returns>
        public csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(csiSpecService.Types.ImpiantoElettrico, 1);
        }
        /// <summary>
        /// Restituisce il riferimento all'edificio a cui appartiene l'elemento.
        /// </summary>
        /// <returns></returns>
        public csiEdificio getEdificio()
        {
            return (csiEdificio)component.getObject(csiSpecService.Types.Edificio, 1);
        }
        /// <summary>
        /// Restituisce le caratteristiche dell'impianto richieste.
        /// </summary>
        /// <param name="Name">Nome della caratteristica da restituire.</param>
        /// <returns></returns>
        public double getImpiantoProperty(string Name)
        {
            double ret = 0;
            return ret;
        }
        /// <summary>
        /// Restituisce il riferimento al punto di inserimento
        /// </summary>
        /// <returns></returns>
        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        /// <summary>
        /// Ricalcola la lunghezza delle diramazioni.
        /// </summary>
        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D ptStart = null;
            point3D ptEnd = null;
            int type = 554;
            bool bret = false;
            for (int i = 1; i <= component.getDataCount(type); i++)
            {
                bool modifica = false;
                csiFlowSegment diramazione = (csiFlowSegment)component.getObject(type, i, false);
                //restituisce coords rispetto insediamento
                diramazione.loadCoords(mode.drawmode);
                if (diramazione.Origine.Equals(getLinkName()))
                {
                    //riferimento del punto di inizio della diramazione
                    if (!object.Equals(diramazione.coords, null))
                    {
                        //passa il riferimento all'oggetto csiCPL
                        csiRifInfo csiCPL_rif = diramazione.getRif(this);
                        //passa le coordinate del riferimento del montante
                        ptStart = new point3D(getX(mode.drawmode) - csiCPL_rif.x, getY(mode.drawmode) - csiCPL_rif.y);
                        //passa le coordinate ultimo punto
                        ptEnd = new point3D(diramazione.coords[diramazione.coords.Length - 1].x, diramazione.coords[diramazione.coords.Length - 1].y);
                        modifica = true;
                    }
                    if (modifica)
                    {
                        //riscrive le coordinate della diramazione
                        diramazione.coords = new point3D[2];
                        diramazione.coords[0] = ptStart;
                        diramazione.coords[1] = ptEnd;
                        //salva le coordinate
                        diramazione.saveCoords(mode.drawmode, diramazione.coords);
                        //ridisegna i vertici
                        csiRappresentazioneMultiLinea.expandVertex(diramazione);
                        //ridisegna il tratto
                        diramazione.redraw(mode);
                        bret = true;
                    }
                }
            }
            return bret;
        }

        /// <summary>
        /// Aggiorna gli estremi collegati al cambio del punto base.
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (updateEstremi(component, mode, 549, this, fromPt, toPt))
                UpdateDraw = true;      // forzatura nuovo disegno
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
            return base.getShape3D(mode, rif);
        }

        /// <summary>
        /// Restituisce la verifica del montante e ne salva lo stato.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();
            setVar("Verifica", verifica.status);
            return verifica;
        }

        public double calcQi(double quota_pc)
        {
            double Qi = 0;

            return Qi;
        }
        /// <summary>
        /// Restituisce (ottiene) /imposta la lunghezza aggiuntiva calcolata per il montante.
        /// </summary>
        /// <returns></returns>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            get { return getVarD("Leq"); }
            set { setVar("Leq", value); }
        }
    }
}
