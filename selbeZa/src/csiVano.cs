/*
 * A room (type 407, "Vano") of a dwelling unit (Unita) on a floor (Piano): its outline (draw mode 0)
 * gives surface and perimeter, the floor height its volume. Its commercial surface (SupComm, summed by
 * the unit) is its surface weighted by its type, recalculated when surface, type or unit change. It
 * holds the data of the thousandths tables (orientation, height, outlook, light and use with their
 * coefficients, virtual surface, thousandths) and of the heating plant (conditioning, heat demand
 * Qtermico, and the power of the radiators and radiant panels placed in it).
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVano : csiSpatialStructureElement
    {
        public static string[] _ListofUtilizzazione = new string[] { "(non assegnato)" };
        public static string[] _ListofOrientamento = new string[] { "(non assegnato)" };
        public static string[] _ListofProspetto = new string[] { "(non assegnato)" };
        public static string[] _ListofAltezzaInterna = new string[] { "(non assegnato)" };
        public static string[] _ListofLuminosita = new string[] { "(non assegnato)" };
        /// <summary>
        /// mostra i dispositivi a cassetta dei vani
        /// </summary>
        public static bool bVisualizzaDispositiviCassetta = false;

        public csiVano(csiComponent component) : base(component, 0) { }
        public csiVano(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Vano";
        }

        public override string objectListName()
        {
            return "Vani";
        }

        public override int csiType()
        {
            return 407;
        }

        #region proprietà
        [Category("A) Generale"), Description("Unità immobiliare")]
        public string Unita
        {
            get { return getVarS("Unita"); }
            set { setVar("Unita", value); }
        }

        [Category("A) Generale"), Description("Tipo di vano")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        [Category("M) Millesimi"), Description("Orientamento")]
        public string Orientamento
        {
            get { return getCheckString("Orientamento", _ListofOrientamento); }
            set { setVar("Orientamento", value); }
        }

        [Category("M) Millesimi"), Description("Altezza interna")]
        public string AltezzaInterna
        {
            get { return getCheckString("AltezzaInterna", _ListofAltezzaInterna); }
            set { setVar("AltezzaInterna", value); }
        }

        [Category("M) Millesimi"), Description("Prospetto")]
        public string Prospetto
        {
            get { return getCheckString("Prospetto", _ListofProspetto); }
            set { setVar("Prospetto", value); }
        }

        [Category("M) Millesimi"), Description("Luminosità")]
        public string Luminosità
        {
            get { return getCheckString("Luminosità", _ListofLuminosita); }
            set { setVar("Luminosità", value); }
        }

        [Category("M) Millesimi"), Description("Utilizzazione")]
        public string Utilizzazione
        {
            get { return getCheckString("Utilizzazione", _ListofUtilizzazione); }
            set { setVar("Utilizzazione", value); }
        }

        [Category("M) Millesimi"), Description("Coefficiente di orientamento")]
        public double CoeffOrientamento { get { return getVarD("CoeffOrientamento"); } set { setVar("CoeffOrientamento", value); } }

        [Category("M) Millesimi"), Description("Coefficiente di altezza interna")]
        public double CoeffAltezzaInterna { get { return getVarD("CoeffAltezzaInterna"); } set { setVar("CoeffAltezzaInterna", value); } }

        [Category("M) Millesimi"), Description("Coefficiente di prospetto")]
        public double CoeffProspetto { get { return getVarD("CoeffProspetto"); } set { setVar("CoeffProspetto", value); } }

        [Category("M) Millesimi"), Description("Coefficiente di luminosità")]
        public double CoeffLuminosità { get { return getVarD("CoeffLuminosità"); } set { setVar("CoeffLuminosità", value); } }

        [Category("M) Millesimi"), Description("Coefficiente di utilizzazione")]
        public double CoeffUtilizzazione { get { return getVarD("CoeffUtilizzazione"); } set { setVar("CoeffUtilizzazione", value); } }

        [Category("M) Millesimi"), Description("Coefficiente globale")]
        public double CoeffGlobale { get { return getVarD("CoeffGlobale"); } set { setVar("CoeffGlobale", value); } }

        [Category("M) Millesimi"), Description("Superficie del vano (m²)")]
        public double SupVano { get { return getVarD("SupVano"); } set { setVar("SupVano", value); } }

        [Category("S) Superfici"), Description("Superficie commerciale del vano (m²): la superficie pesata secondo il tipo, come la superficie commerciale dell'unità")]
        public double SupComm { get { return getVarD("SupComm"); } set { setVar("SupComm", value); } }

        [Category("M) Millesimi"), Description("Superficie virtuale (m²)")]
        public double SupVirtuale { get { return getVarD("SupVirtuale"); } set { setVar("SupVirtuale", value); } }

        [Category("M) Millesimi"), Description("Superficie radiante (m²)")]
        public double SupRadiante { get { return getVarD("SupRadiante"); } set { setVar("SupRadiante", value); } }

        [Category("M) Millesimi"), Description("Volume (m³)")]
        public double VolumeVano { get { return getVarD("VolumeVano"); } set { setVar("VolumeVano", value); } }

        [Category("M) Millesimi"), Description("Millesimi")]
        public double Millesimi { get { return getVarD("Millesimi"); } set { setVar("Millesimi", value); } }

        [Category("M) Millesimi"), Description("Tabella millesimale")]
        public string Tabella { get { return getVarS("Tabella"); } set { setVar("Tabella", value); } }

        [Category("M) Millesimi"), Description("Tabelle millesimali del vano (oltre a quelle dell'unità)")]
        public string Tabelle { get { return getVarS("Tabelle"); } set { setVar("Tabelle", value); } }

        [Category("T) Impianto termico"), Description("Condizionamento del vano")]
        public string Condizionamento { get { return getVarS("Condizionamento"); } set { setVar("Condizionamento", value); } }

        [Category("T) Impianto termico"), Description("Fabbisogno termico (W)")]
        public double Qtermico { get { return getVarD("Qtermico"); } set { setVar("Qtermico", value); } }

        [Category("T) Impianto termico"), Description("Potenza dei radiatori (W)")]
        public double Qradiatori { get { return getVarD("Qradiatori"); } set { setVar("Qradiatori", value); } }

        [Category("T) Impianto termico"), Description("Potenza dei pannelli radianti (W)")]
        public double Qpannelli { get { return getVarD("Qpannelli"); } set { setVar("Qpannelli", value); } }
        #endregion

        /// <summary>
        /// piano del vano
        /// </summary>
        public csiPiano getPiano()
        {
            return component.getObject(400, "Nome", Piano) as csiPiano;
        }

        #region geometria
        /// <summary>
        /// superficie del contorno (m²)
        /// </summary>
        public override double getSuperficie()
        {
            point3D[] c = loadCoords(0);
            if (c == null || c.Length < 3) return 0;
            double s = 0;
            for (int i = 0; i < c.Length; i++)
            {
                point3D a = c[i], b = c[(i + 1) % c.Length];
                s += a.x * b.y - b.x * a.y;
            }
            return Math.Abs(s) / 2.0;
        }

        /// <summary>
        /// perimetro del contorno (m)
        /// </summary>
        public double getPerimetro()
        {
            point3D[] c = loadCoords(0);
            if (c == null || c.Length < 2) return 0;
            double p = 0;
            for (int i = 0; i < c.Length; i++)
            {
                point3D a = c[i], b = c[(i + 1) % c.Length];
                p += Math.Sqrt(Math.Pow(b.x - a.x, 2) + Math.Pow(b.y - a.y, 2));
            }
            return p;
        }

        /// <summary>
        /// progressiva del vertice v lungo il contorno
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            return csiRappresentazioneMultiLinea.getProg(this, v, b3D);
        }

        /// <summary>
        /// volume: superficie per altezza netta del piano (m³)
        /// </summary>
        public override double getVolume()
        {
            csiPiano p = getPiano();
            return p == null ? 0 : getSuperficie() * p.h;
        }

        /// <summary>
        /// coordinate, riferite al vano, del punto x,y della vista (alla quota del piano)
        /// </summary>
        public point3D getCoordVano(csiDrawMode mode, double x, double y)
        {
            csiPiano p = getPiano();
            return new point3D(x - getX(mode.drawmode), y - getY(mode.drawmode), p == null ? 0 : p.quota_pc);
        }
        #endregion

        #region superficie commerciale
        /// <summary>
        /// superficie commerciale del vano (m²), con le superfici dell'unità (getSuperficie): principale
        /// e secondaria per intero, ornamento (balcone, loggia, portico) e servizio (cantina) per i
        /// coefficienti di omogeneizzazione dell'unità; gli altri tipi non entrano
        /// </summary>
        public double calcSupComm()
        {
            if (ExtStrings.existsString(Tipo, "Camera;Cucina;Soggiorno;Pranzo;WC;Bagno;Corridoio;Ripostiglio;Disimpegno;Scala;Ingresso"))
                return SupVano;
            csiUnitaImmobiliare u = component.getObject(406, "Nome", Unita) as csiUnitaImmobiliare;
            if (u == null) return 0;
            if (ExtStrings.existsString(Tipo, "Balcone;Loggia;Portico"))
                return SupVano * u.CoeffOrnamento;
            if (Tipo.Equals("Cantina"))
                return SupVano * u.CoeffServizio;
            return 0;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
                return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// al variare di superficie, tipo o unità si ricalcola la superficie commerciale
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("") || ExtStrings.existsString(name, "SupVano;Tipo;Unita"))
            {
                SupComm = calcSupComm();
                return true;
            }
            return base.recalc(name);
        }
        #endregion

        #region impianto termico
        private double sumQnom(int ot_type)
        {
            double q = 0;
            csiObject[] objs = component.getObjects(ot_type, "Vano", Nome);
            if (objs != null)
                foreach (csiObject o in objs) q += o.getVarD("Qnom");
            return q;
        }

        /// <summary>
        /// potenza nominale dei radiatori del vano (W)
        /// </summary>
        public double calcQRadiatori()
        {
            return sumQnom(csiFactory.TIPO_CALORIFERO);
        }

        /// <summary>
        /// potenza nominale dei pannelli radianti del vano (W)
        /// </summary>
        public double calcQPannelli()
        {
            return sumQnom(csiFactory.TIPO_PANNELLORADIANTE);
        }
        #endregion

        /// <summary>
        /// aggiunge un vano al piano, con contorno, tipo e tipologia, nell'unità immobiliare
        /// </summary>
        public static csiVano add(csiComponent component, string Nome, string Piano, point3D[] coords, string Tipo, string Tipologia, string Unita)
        {
            csiVano v = new csiVano(component);
            v.createDataRow();
            v.setDefault();
            v.Nome = Nome;
            v.Piano = Piano;
            v.Tipo = Tipo;
            v.Tipologia = Tipologia;
            v.Unita = Unita;
            if (coords != null) v.saveCoords(0, coords);
            component.addNewObject(v);
            return v;
        }
    }
}
