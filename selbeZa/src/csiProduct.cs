/*
 * Base of the objects placed in the model views (elements, spatial elements, annotations, plant parts):
 * an object with a name, a level (Piano), a typology, a style and a position that the views read and
 * move through getX/setX, getPoint/setPoint (real or logical/schema coordinates), plus the construction
 * coordinates loaded with loadCoords. Not registered as a type of its own: each derived class names its type.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiProduct : csiObject
    {
        /// <summary>
        /// lista degli stili (tipo 258) disponibili per l'elemento
        /// </summary>
        public static string[] _ListofStili = null;

        /// <summary>
        /// coordinate di costruzione dell'elemento (caricate con loadCoords)
        /// </summary>
        public point3D[] coords;

        /// <summary>
        /// tipologia letta all'inizio del disegno (getTipologia)
        /// </summary>
        protected csiTipologia _tipologia;

        /// <summary>
        /// layer su cui si stanno disegnando le forme dell'elemento
        /// </summary>
        protected string _curLayer = "";

        public csiProduct(csiComponent component) : base(component)
        {
        }

        public csiProduct(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>i collegamenti "Tipo.Nome" (getAssociationName) trovano l'oggetto per nome</summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }

        #region proprietà
        [Category("A) Generale")]
        [Description("Nome")]
        public virtual string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Category("A) Generale")]
        [Description("Descrizione")]
        public virtual string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Category("A) Generale")]
        [Description("Tipologia dell'elemento")]
        public virtual string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }

        [Category("A) Generale")]
        [Description("Tipo di elemento")]
        public virtual string TipoElemento
        {
            get { return getVarS("TipoElemento"); }
            set { setVar("TipoElemento", value); }
        }

        [Category("A) Generale")]
        [Description("Funzione dell'elemento")]
        public virtual string Funzione
        {
            get { return getVarS("Funzione"); }
            set { setVar("Funzione", value); }
        }

        [Category("A) Generale")]
        [Description("Etichette (separate da ,)")]
        public virtual string Tags
        {
            get { return getVarS("Tags"); }
            set { setVar("Tags", value); }
        }

        [Category("A) Generale")]
        [Description("Elemento escluso dal calcolo")]
        public virtual bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        [Category("B) Posizione")]
        [Description("Piano su cui è posizionato l'elemento")]
        public virtual string Piano
        {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }

        [Category("B) Posizione")]
        [Description("Coordinata X")]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [Category("B) Posizione")]
        [Description("Coordinata Y")]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [Category("B) Posizione")]
        [Description("Quota Z")]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }

        [Category("B) Posizione")]
        [Description("Coordinata X del secondo estremo")]
        public double X2
        {
            get { return getVarD("X2"); }
            set { setVar("X2", value); }
        }

        [Category("B) Posizione")]
        [Description("Coordinata Y del secondo estremo")]
        public double Y2
        {
            get { return getVarD("Y2"); }
            set { setVar("Y2", value); }
        }

        [Category("B) Posizione")]
        [Description("Coordinata X nello schema")]
        public double XLog
        {
            get { return getVarD("XLog"); }
            set { setVar("XLog", value); }
        }

        [Category("B) Posizione")]
        [Description("Coordinata Y nello schema")]
        public double YLog
        {
            get { return getVarD("YLog"); }
            set { setVar("YLog", value); }
        }

        [Category("B) Posizione")]
        [Description("Quota Z nello schema")]
        public double ZLog
        {
            get { return getVarD("ZLog"); }
            set { setVar("ZLog", value); }
        }

        [Category("B) Posizione")]
        [Description("Rotazione (gradi)")]
        public double rotZ
        {
            get { return getVarD("rotZ"); }
            set { setVar("rotZ", value); }
        }

        [Category("C) Visualizzazione")]
        [Description("Stile di rappresentazione")]
        public virtual string Stile
        {
            get { return getVarS("Stile"); }
            set { setVar("Stile", value); }
        }

        [Category("B) Posizione")]
        [Description("Coordinate dei vertici (x;y;z;x;y;z...)")]
        public virtual string Coordinate
        {
            get { return getVarS("Coordinate"); }
            set { setVar("Coordinate", value); }
        }

        [Category("B) Posizione")]
        [Description("Coordinate dei vertici nello schema (x;y;z;x;y;z...)")]
        public virtual string CoordinateLog
        {
            get { return getVarS("CoordinateLog"); }
            set { setVar("CoordinateLog", value); }
        }
        #endregion

        /// <summary>
        /// stili disponibili per l'elemento
        /// </summary>
        public virtual string[] getStili()
        {
            return component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
        }

        /// <summary>
        /// sottolivelli grafici dell'elemento (nomi dei layer aggiuntivi)
        /// </summary>
        public virtual string[] getSubLayers()
        {
            return new string[] { };
        }

        /// <summary>
        /// nome del sottolivello grafico dell'elemento ("" = il layer dell'elemento)
        /// </summary>
        public virtual string getSubLayer(string name)
        {
            string layer = component.getPrefixLayer() + objectName();
            return name.Equals("") ? layer : layer + "." + name;
        }

        /// <summary>
        /// controllo di base dell'elemento: superato (le classi derivate aggiungono i propri controlli al suo esito)
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// tipologia dell'elemento per nome (dal modello o dall'archivio)
        /// </summary>
        public override csiTipologia getTipologia()
        {
            return component.getTipologia(Tipologia, true);
        }

        /// <summary>
        /// parametro numerico della tipologia dell'elemento (0 senza tipologia)
        /// </summary>
        public double getParamDTipologia(string key)
        {
            csiTipologia t = getTipologia();
            return Object.Equals(t, null) ? 0 : t.getParameter(key);
        }

        /// <summary>
        /// parametro testuale della tipologia dell'elemento ("" senza tipologia)
        /// </summary>
        public string getParamSTipologia(string key)
        {
            csiTipologia t = getTipologia();
            return Object.Equals(t, null) ? "" : t.getParameterS(key);
        }

        #region posizione
        private static bool isLogic(int drawmode)
        {
            return drawmode == csiDrawModeType.drawmode_schema;
        }

        /// <summary>
        /// carica le coordinate dei vertici: vista reale da "Coordinate", vista schema da "CoordinateLog"
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            string svertici = getVarS(isLogic(drawmode) ? "CoordinateLog" : "Coordinate");
            if (Equals(svertici, null) || svertici.Equals("")) return null;
            string[] xyz = svertici.Split(';');
            if (xyz.Length < 6) return null;
            coords = new point3D[xyz.Length / 3];
            for (int i = 1, j = 1; i + 1 < xyz.Length; i += 3, j++)
            {
                double x = Convert.ToDouble(xyz[i - 1], component.csiCulture);
                double y = Convert.ToDouble(xyz[i], component.csiCulture);
                double z = Convert.ToDouble(xyz[i + 1], component.csiCulture);
                coords[j - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
            }
            return coords;
        }

        /// <summary>
        /// salva le coordinate dei vertici nella variabile della vista ("Coordinate" o "CoordinateLog")
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (Equals(coords, null)) return;
            string svertici = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) svertici += ";";
                svertici += coords[i - 1].x.ToString(component.csiCulture) + ";"
                    + coords[i - 1].y.ToString(component.csiCulture) + ";"
                    + coords[i - 1].z.ToString(component.csiCulture);
            }
            setVar(isLogic(drawmode) ? "CoordinateLog" : "Coordinate", svertici);
            this.coords = coords;
        }

        public virtual double getZ(int drawmode)
        {
            if (isLogic(drawmode)) return getVarD("ZLog");
            else return getVarD("Z");
        }

        public virtual double getX2(int drawmode)
        {
            if (isLogic(drawmode)) return getVarD("X2Log");
            else return getVarD("X2");
        }

        public virtual double getY2(int drawmode)
        {
            if (isLogic(drawmode)) return getVarD("Y2Log");
            else return getVarD("Y2");
        }

        public virtual void setX(int drawmode, double x)
        {
            setX(x, isLogic(drawmode));
        }

        public virtual void setY(int drawmode, double y)
        {
            setY(y, isLogic(drawmode));
        }

        public virtual void setZ(int drawmode, double z)
        {
            setZ(z, isLogic(drawmode));
        }

        public virtual void setX2(int drawmode, double x)
        {
            setVar(isLogic(drawmode) ? "X2Log" : "X2", x);
        }

        public virtual void setY2(int drawmode, double y)
        {
            setVar(isLogic(drawmode) ? "Y2Log" : "Y2", y);
        }

        public virtual point3D getPoint(int drawmode)
        {
            return getPoint(isLogic(drawmode));
        }

        public virtual void setPoint(int drawmode, point3D pt)
        {
            setPoint(pt, isLogic(drawmode));
        }

        public virtual double getX(bool bLogic)
        {
            return getVarD(bLogic ? "XLog" : "X");
        }

        public virtual double getY(bool bLogic)
        {
            return getVarD(bLogic ? "YLog" : "Y");
        }

        public virtual double getZ(bool bLogic)
        {
            return getVarD(bLogic ? "ZLog" : "Z");
        }

        public virtual point3D getPoint(bool bLogic)
        {
            return new point3D(getX(bLogic), getY(bLogic), getZ(bLogic));
        }

        public virtual void setX(double x, bool bLogic)
        {
            setVar(bLogic ? "XLog" : "X", x);
        }

        public virtual void setY(double y, bool bLogic)
        {
            setVar(bLogic ? "YLog" : "Y", y);
        }

        public virtual void setZ(double z, bool bLogic)
        {
            setVar(bLogic ? "ZLog" : "Z", z);
        }

        public virtual void setPoint(point3D pt, bool bLogic)
        {
            setX(pt.x, bLogic);
            setY(pt.y, bLogic);
            setZ(pt.z, bLogic);
        }

        public virtual point3D getPoint()
        {
            return getPoint(false);
        }

        public virtual double getX()
        {
            return getX(false);
        }

        public virtual double getY()
        {
            return getY(false);
        }

        public virtual double getZ()
        {
            return getZ(false);
        }

        public virtual void setPoint(point3D pt)
        {
            setPoint(pt, false);
        }

        public virtual void setX(double x)
        {
            setX(x, false);
        }

        public virtual void setY(double y)
        {
            setY(y, false);
        }

        public virtual void setZ(double z)
        {
            setZ(z, false);
        }

        /// <summary>
        /// fattore fra le coordinate X,Y dell'elemento e le unità del disegno (le coordinate sono già in unità di disegno)
        /// </summary>
        public virtual double _xyCm()
        {
            return 1;
        }

        /// <summary>
        /// spostamento del punto base: sposta la posizione reale dell'elemento dello stesso vettore
        /// </summary>
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            bool bLogic = isLogic(mode.drawmode);
            setX(getX(bLogic) + toPt.x - fromPt.x, bLogic);
            setY(getY(bLogic) + toPt.y - fromPt.y, bLogic);
        }

        /// <summary>
        /// true se l'elemento si ruota nella vista indicata
        /// </summary>
        public virtual bool isRotation(string viewtype)
        {
            return false;
        }

        /// <summary>
        /// rotazione dell'elemento
        /// </summary>
        public virtual double getRotZ()
        {
            return getVarD("rotZ");
        }

        public virtual void setRotZ(double rotZ)
        {
            setVar("rotZ", rotZ);
        }
        #endregion

        #region misure
        /// <summary>
        /// larghezza della geometria nella vista
        /// </summary>
        public virtual double getGeometryWidth(string viewtype)
        {
            return 0;
        }

        /// <summary>
        /// lunghezza dell'elemento nella vista (somma dei lati delle coordinate di costruzione)
        /// </summary>
        public virtual double getLunghezza(int drawmode)
        {
            point3D[] pts = loadCoords(drawmode);
            double l = 0;
            if (pts != null)
                for (int i = 1; i < pts.Length; i++)
                    l += Math.Sqrt(Math.Pow(pts[i].x - pts[i - 1].x, 2) + Math.Pow(pts[i].y - pts[i - 1].y, 2));
            return l;
        }

        /// <summary>
        /// superficie dell'elemento
        /// </summary>
        public virtual double getSuperficie()
        {
            return 0;
        }

        /// <summary>
        /// volume dell'elemento
        /// </summary>
        public virtual double getVolume()
        {
            return 0;
        }
        #endregion

        #region verifiche e relazioni
        /// <summary>
        /// verifica dell'elemento (null se l'elemento non ne ha)
        /// </summary>
        public virtual csiVerifica getVerifica(int mode)
        {
            return null;
        }

        /// <summary>
        /// true se l'elemento appartiene al piano
        /// </summary>
        public virtual bool isInPiano(csiPiano piano)
        {
            if (Object.Equals(piano, null)) return false;
            return Piano.Equals(piano.Nome);
        }

        /// <summary>
        /// il piano (tipo 400) su cui è posizionato l'elemento (null: nessuno)
        /// </summary>
        public csiObject getObjPiano()
        {
            return component.getObject(400, "Nome", Piano);
        }

        /// <summary>
        /// true se l'elemento è compreso nella sezione
        /// </summary>
        public virtual bool checkSection(csiSection section)
        {
            return false;
        }

        /// <summary>
        /// eventi ascoltati: le classi derivate aggiungono i propri alla lista della base
        /// </summary>
        public override List<csiObjectEvent> getListener()
        {
            return new List<csiObjectEvent>();
        }

        /// <summary>
        /// true se l'elemento va riportato nelle tavole
        /// </summary>
        public virtual bool includiInTavola()
        {
            return true;
        }

        /// <summary>
        /// aggiorna i collegamenti dell'elemento agli altri elementi
        /// </summary>
        public virtual void updateLink()
        {
        }

        /// <summary>
        /// aggiorna le quote dell'elemento dopo una modifica dei vertici
        /// </summary>
        public virtual void recalcQuote()
        {
        }

        /// <summary>
        /// quantità di computo dell'elemento secondo il criterio (espressione Qtà sulle sue variabili)
        /// </summary>
        public virtual double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            double dQuantita = 0.0;
            try
            {
                dQuantita = csiParser.resolveExpression(component, this, criterio.Qtà);
            }
            catch { }
            return dQuantita;
        }

        /// <summary>
        /// l'elemento è stato diviso: prod è la parte nuova, che prende i dati dell'elemento
        /// </summary>
        public virtual void updateDivide(csiProduct prod)
        {
            prod.Tipologia = Tipologia;
            prod.Piano = Piano;
            prod.Stile = Stile;
        }
        #endregion
    }
}
