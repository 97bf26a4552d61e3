using selbeZa;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Rappresenta il contatore elettrico.
    /// 
    /// Rappresenta il limite di proprietà degli impianti preposti alla distribuzione dell'energia elettrica
    /// 
    /// </summary>
    public class csiContatoreElettrico: csiFlowController
    {
        /// <summary>
        /// COSTRUTTORE. Inizializza una nuova istanza della classe csiContatoreElettrico.
        /// </summary>
        /// <param name="component">Contenitore di servizio.</param>
        public csiContatoreElettrico(csiComponent component) : base(component) { }
        /// <summary>
        /// COSTRUTTORE 2. Inizializza una nuova istanza della classe csiContatoreElettrico per il indice indicato.
        /// </summary>
        /// <param name="component">Contenitore di servizio.</param>
        /// <param name="index">Indice del DataRow.</param>
        public csiContatoreElettrico(csiComponent component, int index) : base(component, index) { init(); }
        public csiContatoreElettrico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #region METODI GENERALI ZENLELIX
        /// <summary>
        /// Imposta il default su variabile globale.
        /// Viene chiamato esplicitamente quando necessario
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        /// <summary>
        /// Inizializza l'oggetto.
        /// </summary>
        public override void init()
        {
            base.init();
            csiEdificio.checkVani(component);
        }
        /// <summary>
        /// Restituisce (ottiene) il tipo oggetto csiContatoreElettrico.
        /// </summary>
        /// <returns>csiType()</returns>
        public override string objectName() { return "ContatoreElettrico"; }
        /// <summary>
        /// Restituisce (ottiene) il nome della lista di csiContatoreElettrico.
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "Contatori elettrici"; }
        /// <summary>
        /// Restituisce (ottiene) il codice univoco del tipo oggetto csiContatoreElettrico.
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return csiSpecService.Types.ContatoreElettrico; }
        /// <summary>
        /// Restituisce (ottiene) l'indice dell'icona.
        /// </summary>
        /// <param name="mode">modo di restituzione</param>
        /// <returns></returns>
        public override int getIcon(int mode) { return 1274; }
        /// <summary>
        /// Restituisce il riferimento che porta all'oggetto corrente.
        /// </summary>
        /// <returns></returns>
        public override string getLinkName() { return "Contatore." + Nome; }
        /// <summary>
        /// Copia l'oggetto corrente in quello passato.
        /// </summary>
        /// <param name="csiObj">Oggetto da copiare </param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiContatoreElettrico from = (csiContatoreElettrico)csiObj;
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
                if (ac.mode == 0) ac.columns = "Nome;Tipologia";
            }
            return ac;
        }
        #endregion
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
        /// Restituisce il riferimento che porta all'oggetto precedente
        /// </summary>
        /// <returns></returns>
        public ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        /// <summary>
        /// Restituisce il riferimento che porta all'oggetto successivo.
        /// </summary>
        /// <returns></returns>
        public ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        /// <summary>
        /// Restituisce il riferimento al punto di inserimento
        /// </summary>
        /// <returns></returns>
        public point3D getImpiantoPoint()
        {
            return null;
        }
        /// <summary>
        /// Aggiorna l'oggetto, il disegno ed i riferimenti in tutti i CAD aperti.
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (csiFlowSegment.updateEstremi(component, mode, csiSpecService.Types.DiramazioneElettrico, this, fromPt, toPt))
                component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }
    }
}
