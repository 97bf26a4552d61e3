/*
 * Base of the linear transport elements (pipes, channels, river beds, roads): a polyline csiProduct
 * running from an origin node (Origine) to an outlet node (Recapito), with project elevations along
 * its length (prog). The static settings are the network's options shared by all its elements:
 * the terrain (territorio) and graphic reference (rif), automatic length/slope, vertex display and
 * the selection tolerance. The derived elements give their node types, sections and hydraulic data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiEMTrasporto : csiProduct
    {
        /// <summary>
        /// territorio della rete (quote del terreno)
        /// </summary>
        public static csiTerritorio territorio = null;
        /// <summary>
        /// riferimento grafico della rete
        /// </summary>
        public static csiRifInfo rif = null;
        /// <summary>
        /// lunghezza di calcolo presa dalla geometria
        /// </summary>
        public static bool bLengthAutom = true;
        /// <summary>
        /// pendenza di calcolo presa dalla geometria
        /// </summary>
        public static bool bPendAutom = true;
        /// <summary>
        /// visualizza i vertici interni
        /// </summary>
        public static bool bVisualizzaVertici = false;
        /// <summary>
        /// tolleranza in XY per la selezione dei nodi di estremità
        /// </summary>
        public static double tolleranzaXYselezione = 0.01;
        /// <summary>
        /// nodi di origine/recapito disponibili
        /// </summary>
        public static string[] _ListofOrigini = new string[] { };
        public static string[] _ListofRecapiti = new string[] { };
        /// <summary>
        /// sezione del tracciato che sta disegnando l'elemento (drawSezione)
        /// </summary>
        public csiSezioneTracciato sezioneTracciato = null;
        /// <summary>
        /// elemento di un impianto (condotta antincendio...)
        /// </summary>
        public bool bImpianti = false;

        public csiEMTrasporto(csiComponent component) : base(component)
        {
        }

        public csiEMTrasporto(csiComponent component, int index) : base(component, index)
        {
        }

        #region proprietà
        [Category("B) Posizione")]
        [Description("Elemento di origine")]
        public virtual string Origine
        {
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }

        [Category("B) Posizione")]
        [Description("Elemento di recapito")]
        public virtual string Recapito
        {
            get { return getVarS("Recapito"); }
            set { setVar("Recapito", value); }
        }

        [Category("B) Posizione")]
        [Description("Tipologia della sezione di scavo")]
        public virtual string TipologiaScavo
        {
            get { return getVarS("TipologiaScavo"); }
            set { setVar("TipologiaScavo", value); }
        }

        [Category("D) Geometria")]
        [Description("Lunghezza in pianta")]
        public virtual double Lunghezza
        {
            get { return getLunghezza(0); }
        }

        [Category("D) Geometria")]
        [Description("Pendenza [%]")]
        public double pendenza
        {
            get { return getVarD("pendenza"); }
            set { setVar("pendenza", value); }
        }
        #endregion

        public point3D[] loadCoords()
        {
            return loadCoords(0);
        }

        public void saveCoords(point3D[] coords)
        {
            saveCoords(0, coords);
        }

        #region quote
        /// <summary>
        /// quota di progetto alla progressiva (dai vertici dell'elemento)
        /// </summary>
        public virtual double getQuotaProgetto(double prog)
        {
            return csiRappresentazioneMultiLinea.getZByProg(this, prog, false);
        }

        /// <summary>
        /// quota di progetto alla progressiva dal tracciato altimetrico dell'elemento
        /// </summary>
        public virtual double getQuotaProgettoTracciato(double prog)
        {
            return csiElementoTracciatoAltimetrico.getQuotaProgetto(component, getLinkName(), prog);
        }

        /// <summary>
        /// quota del terreno alla progressiva (0 senza territorio)
        /// </summary>
        public virtual double getQuotaTerreno(double prog)
        {
            if (Object.Equals(territorio, null)) return 0;
            point3D pt = csiRappresentazioneMultiLinea.getPointByProg(this, prog, false);
            csiRifInfo r = getRif();
            return territorio.getZ(r.x + pt.x, r.y + pt.y, uSdM.m);
        }

        /// <summary>
        /// quota di partenza dei vertici
        /// </summary>
        public virtual double getZini()
        {
            point3D[] pts = loadCoords(0);
            if (pts == null || pts.Length == 0) return 0;
            return pts[0].z;
        }

        /// <summary>
        /// ricalcola le quote dei vertici partendo da ZIni: l'elemento base non ha regole di quota
        /// </summary>
        public virtual void recalcQuote(double ZIni)
        {
        }

        public override void recalcQuote()
        {
            recalcQuote(getZini());
        }

        /// <summary>
        /// crea i vertici dell'elemento come oggetti: l'elemento base non ne ha
        /// </summary>
        public virtual void makeVertex()
        {
        }
        #endregion

        #region tracciato
        /// <summary>
        /// elemento del tracciato planimetrico che contiene la progressiva
        /// </summary>
        public csiElementoTracciato getElementoTracciatoByProg(double prog)
        {
            csiObject[] objs = component.getObjects(csiObjectType.ElementoTracciato, "Elemento", getLinkName());
            if (objs == null) return null;
            foreach (csiObject o in objs)
            {
                csiElementoTracciato et = (csiElementoTracciato)o;
                if (prog >= et.ProgIni && prog <= et.ProgIni + et.Lunghezza)
                    return et;
            }
            return null;
        }

        /// <summary>
        /// nome della sezione tipo dell'elemento
        /// </summary>
        public virtual string getSezioneTipo()
        {
            return getVarS("SezioneTipo");
        }

        /// <summary>
        /// raggio minimo delle curve (0: nessun limite)
        /// </summary>
        public virtual double getRmin()
        {
            return 0;
        }

        /// <summary>
        /// tipologia della sezione di scavo
        /// </summary>
        public virtual csiTipo getTipologiaScavo()
        {
            return component.getTipo("Sezioni scavo", TipologiaScavo);
        }

        /// <summary>
        /// collega l'elemento al precedente (fine del precedente = inizio di questo)
        /// </summary>
        public virtual bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
        {
            if (Object.Equals(precElem, null)) return false;
            point3D[] prec = precElem.loadCoords(0);
            coords = loadCoords(0);
            if (prec == null || coords == null || prec.Length == 0 || coords.Length == 0) return false;
            point3D pt = bInverted ? prec[0] : prec[prec.Length - 1];
            coords[0] = new point3D(pt.x, pt.y, pt.z);
            saveCoords(0, coords);
            return true;
        }
        #endregion

        #region nodi e disegno
        /// <summary>
        /// tipi degli elementi che si inseriscono lungo l'elemento
        /// </summary>
        public virtual List<int> getTipoElementiInterni()
        {
            return new List<int>();
        }

        /// <summary>
        /// prepara la lista degli elementi (tipo 210) inseriti lungo l'elemento (collegati con Link)
        /// </summary>
        public virtual void makeElementiInterni()
        {
            component.makeElements(null, getTipoElementiInterni().ToArray(), "Link = '" + getLink() + "'", true);
        }

        /// <summary>
        /// tipi degli elementi che si collegano agli estremi
        /// </summary>
        public virtual List<int> getTipoElementiEsterni()
        {
            return new List<int>();
        }

        public virtual List<int> getTipiOrigine()
        {
            return getTipoElementiEsterni();
        }

        public virtual List<int> getTipiRecapito()
        {
            return getTipoElementiEsterni();
        }

        /// <summary>
        /// tipo dell'elemento di recapito (0: nessuno)
        /// </summary>
        public virtual int getTipoRecapito()
        {
            List<int> l = getTipiRecapito();
            return l.Count > 0 ? l[0] : 0;
        }

        /// <summary>
        /// informazioni idrauliche dell'elemento per le etichette
        /// </summary>
        public virtual string getIdroInfo()
        {
            return "";
        }

        /// <summary>
        /// informazione name alla progressiva prog per il profilo
        /// </summary>
        public virtual string getProgInfo(double prog, string name)
        {
            return "";
        }

        /// <summary>
        /// disegna l'elemento in pianta e in 3D (elemento di tipo linea)
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (mode.drawmode == 0) csiRappresentazioneLinea.draw2D(this, mode);
            else if (mode.drawmode == 1) csiRappresentazioneLinea.draw3D(this, mode);
        }

        /// <summary>
        /// disegna l'elemento nel profilo longitudinale: l'elemento base non vi compare
        /// </summary>
        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
        }

        /// <summary>
        /// disegna la sezione trasversale dell'elemento alla progressiva; restituisce i punti disegnati
        /// </summary>
        public virtual point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno)
        {
            return null;
        }
        #endregion
    }
}
