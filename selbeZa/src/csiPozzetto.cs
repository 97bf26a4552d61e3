/*
 * Base of the manholes/nodes of the networks (sewer, water, gas): a csiProduct with a function picked
 * from _ListofFunzione and a depth; the static settings (bHautom, DHAutom, territorio, rif) are the
 * network's options for computing the depth from the terrain, set by the network before drawing.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiPozzetto : csiProduct, IConfigurableElement
    {
        /// <summary>
        /// funzioni disponibili per il pozzetto della rete attiva
        /// </summary>
        public static string[] _ListofFunzione = new string[] { };
        /// <summary>
        /// altezza del pozzetto calcolata in automatico dal terreno
        /// </summary>
        public static bool bHautom = false;
        /// <summary>
        /// franco aggiunto all'altezza automatica
        /// </summary>
        public static double DHAutom = 0;
        /// <summary>
        /// territorio di riferimento per le quote
        /// </summary>
        public static csiTerritorio territorio = null;
        /// <summary>
        /// riferimento grafico della rete
        /// </summary>
        public static csiRifInfo rif = null;

        public csiPozzetto(csiComponent component) : base(component)
        {
        }

        public csiPozzetto(csiComponent component, int index) : base(component, index)
        {
        }

        [Category("A) Generale")]
        [Description("Funzione del pozzetto")]
        public override string Funzione
        {
            get { return getVarS("Funzione"); }
            set
            {
                setVar("Funzione", value);
                OnChangeFunzione();
            }
        }

        /// <summary>
        /// il pozzetto ha cambiato funzione: il pozzetto base non ha dati legati alla funzione
        /// </summary>
        public virtual void OnChangeFunzione()
        {
        }

        /// <summary>
        /// forma in pianta del pozzetto: il blocco del suo stile (elemento di tipo punto)
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        /// <summary>
        /// disegna il pozzetto in pianta e in 3D (elemento di tipo punto)
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (mode.drawmode == 0) csiRappresentazionePunto.draw2D(this, mode);
            else if (mode.drawmode == 1) csiRappresentazionePunto.draw3D(this, mode);
        }

        public virtual string[] getConfigurationParametersForModify()
        {
            return new string[] { };
        }

        public virtual string[] getConfigurationParametersForCompare()
        {
            return new string[] { };
        }
    }
}
