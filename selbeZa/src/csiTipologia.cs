/*
 * A typology (type 208, "Tipologia"): the catalogue entry an element points to by name (pipe, channel,
 * manhole, profile, material...). It holds the element kind it is for (Elemento), maker and model,
 * unit and cost, the 2D section (Forma2D) and 3D shape (Forma3D) kept as their parameter strings,
 * and the free parameters "key=value;key=value" (Parametri) read with getParameter.
 * The element kinds and their shapes (elementi) are the component's typology table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Every property is stored in the object's variable store under its own name through getVarS,
    /// getVarD and setVar. The measures (Superficie, getSuperficie, getVolume) and the drawn shapes
    /// are worked out again on each call from the stored Forma2D and Forma3D strings, so they
    /// always match the current section.
    /// </summary>
    public class csiTipologia : csiObject
    {
        /// <summary>
        /// tipi di elemento con le loro forme
        /// </summary>
        public static Dictionary<string, TipoElemento> elementi;
        /// <summary>
        /// These shape lists are static, so all typologies share them. loadGeometrie replaces them
        /// with the shape names of the last element it loaded, from any instance. The values here
        /// are only the starting lists, used before any element has been loaded.
        /// </summary>
        public static string[] _ListofForme2D = new string[] { "(non assegnato)" };
        public static string[] _ListofForme3D = new string[] { "Cubo", "Cilindro", "Sfera" };

        /// <summary>
        /// This constructor passes index 0 and does not call init, so the static typology table is
        /// not loaded here.
        /// </summary>
        public csiTipologia(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// init runs initTypes, so by the end of this constructor the shared elementi table has
        /// been loaded.
        /// </summary>
        public csiTipologia(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// The table is loaded once, on first use, and all instances share it. Later calls do
        /// nothing while elementi is non-null.
        /// </summary>
        public static void initTypes()
        {
            if (elementi == null) elementi = csiComponent.loadTipologie();
        }

        public override void init()
        {
            base.init();
            initTypes();
        }

        public override string objectName()
        {
            return "Tipologia";
        }

        public override string objectListName()
        {
            return "Tipologie";
        }

        public override int csiType()
        {
            return 208;
        }

        /// <summary>
        /// Objects are found by their Nome. getName and ToString return the same value, so the name
        /// shown in lists is also the lookup key.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }

        public override string getName()
        {
            return Nome;
        }

        public override string ToString()
        {
            return Nome;
        }

        #region proprietà
        [Category("A) Generale")]
        [Description("Nome")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Category("A) Generale")]
        [Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Category("A) Generale")]
        [Description("Categoria")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }

        [Category("A) Generale")]
        [Description("Elemento a cui si applica la tipologia")]
        public string Elemento
        {
            get { return getVarS("Elemento"); }
            set
            {
                // The value is stored first, so that getElemento, called next, already sees the
                // new element kind when it reloads the shared shape lists.
                setVar("Elemento", value);
                loadGeometrie(getElemento());
            }
        }

        [Category("A) Generale")]
        [Description("Marca")]
        public string Marca
        {
            get { return getVarS("Marca"); }
            set { setVar("Marca", value); }
        }

        [Category("A) Generale")]
        [Description("Modello")]
        public string Modello
        {
            get { return getVarS("Modello"); }
            set { setVar("Modello", value); }
        }

        [Category("B) Geometria")]
        [Description("Tipo di geometria (puntuale, lineare, areale)")]
        public string TipoGeometria
        {
            get { return getVarS("TipoGeometria"); }
            set { setVar("TipoGeometria", value); }
        }

        [Category("B) Geometria")]
        [Description("Sezione")]
        [Editor(typeof(edsForma2DEditor), typeof(UITypeEditor))]
        public csiForma2D Forma2D
        {
            get
            {
                // An empty stored string means that no section is set, and the getter then returns
                // null. Otherwise each read builds a new csiForma2D from the stored string.
                string s = getVarS("Forma2D");
                if (s.Equals("")) return null;
                return new csiForma2D(component, s);
            }
            // A null value is stored as an empty string, which is the same marker the getter
            // checks for.
            set { setVar("Forma2D", Object.Equals(value, null) ? "" : value.get()); }
        }

        [Category("B) Geometria")]
        [Description("Forma 3D")]
        [Editor(typeof(edsForma3DEditor), typeof(UITypeEditor))]
        public csiForma3D Forma3D
        {
            get
            {
                // Same rule as Forma2D: an empty string reads as null, and any other value builds
                // a new csiForma3D on each read.
                string s = getVarS("Forma3D");
                if (s.Equals("")) return null;
                return new csiForma3D(component, s);
            }
            set { setVar("Forma3D", Object.Equals(value, null) ? "" : value.get()); }
        }

        [Category("B) Geometria")]
        [Description("Lunghezza di estrusione della sezione (m)")]
        public double Lunghezza_estrusione
        {
            get { return getVarD("Lunghezza_estrusione"); }
            set { setVar("Lunghezza_estrusione", value); }
        }

        /// <summary>
        /// area lorda della sezione (m²)
        /// </summary>
        [Category("B) Geometria")]
        [Description("Area lorda della sezione (m²)")]
        public double Superficie
        {
            get
            {
                // With no section the area is 0. "Circolare" and "Coassiale" sections use πd²/4,
                // so d = 0.5 m gives about 0.196 m². Any other section is length × width, so 0.3 ×
                // 0.2 gives 0.06 m².
                csiForma2D f = Forma2D;
                if (Object.Equals(f, null)) return 0;
                if (f.Tipo.StartsWith("Circolare") || f.Tipo.StartsWith("Coassiale"))
                    return Math.PI * Math.Pow(f.getDiametro(uSdM_L.m), 2) / 4.0;
                return f.getLunghezza(uSdM_L.m) * f.getLarghezza(uSdM_L.m);
            }
        }

        [Category("C) Costi")]
        [Description("Unità di misura")]
        public string Udm
        {
            get { return getVarS("Udm"); }
            set { setVar("Udm", value); }
        }

        [Category("C) Costi")]
        [Description("Articolo dell'elenco prezzi")]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }

        [Category("C) Costi")]
        [Description("Costo unitario")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        [Category("C) Costi")]
        [Description("Peso per unità (kg)")]
        public double Peso
        {
            get { return getVarD("Peso"); }
            set { setVar("Peso", value); }
        }

        [Category("P) Parametri")]
        [Description("Parametri (nome=valore;...)")]
        public string Parametri
        {
            get { return getVarS("Parametri"); }
            set { setVar("Parametri", value); }
        }

        /// <summary>
        /// true se almeno un elemento del modello usa la tipologia
        /// </summary>
        [Category("A) Generale")]
        [Description("Tipologia utilizzata nel modello")]
        public bool Utilizzata
        {
            get
            {
                // The object named by Elemento gives the data type to search. If there is no such
                // object the typology counts as unused. Otherwise it is in use when the component
                // counts more than zero records of that type whose Tipologia equals this Nome.
                csiObject o = component.getCsiObjectByName(Elemento);
                if (Object.Equals(o, null)) return false;
                return component.getDataCount(o.csiType(), "Tipologia", Nome) > 0;
            }
        }
        #endregion

        #region misure
        /// <summary>
        /// area della sezione (cm²)
        /// </summary>
        public double getSuperficie()
        {
            // Converts m² to cm²: 0.06 m² × 10000 = 600 cm².
            return Superficie * 10000;
        }

        /// <summary>
        /// volume (cm³) della forma 3D, o della sezione estrusa se la tipologia non ha forma 3D
        /// </summary>
        public double getVolume()
        {
            // With no 3D shape, the section area in cm² is multiplied by the extrusion length in m
            // and by 100. For example, 600 × 2 × 100 = 120000 cm³, which is 0.06 m² × 2 m. A
            // "Cilindro" gives πr²h, a "Sfera" gives 4/3·πr³, and every other kind, "Cubo" among
            // them, gives length × width × height, all in cm.
            csiForma3D f = Forma3D;
            if (Object.Equals(f, null)) return getSuperficie() * Lunghezza_estrusione * 100;
            double r = f.getRaggio(uSdM_L.cm);
            if (f.Tipo.Equals("Cilindro")) return Math.PI * r * r * f.getAltezza(uSdM_L.cm);
            if (f.Tipo.Equals("Sfera")) return 4.0 / 3.0 * Math.PI * r * r * r;
            return f.getLunghezza(uSdM_L.cm) * f.getLarghezza(uSdM_L.cm) * f.getAltezza(uSdM_L.cm);
        }
        #endregion

        #region forme
        /// <summary>
        /// Returns null when the table is not loaded, when Elemento is empty, or when the name is
        /// not in the table, because TryGetValue leaves t null on a miss.
        /// </summary>
        public TipoElemento getElemento()
        {
            TipoElemento t = null;
            if (elementi != null && !Elemento.Equals(""))
                elementi.TryGetValue(Elemento, out t);
            return t;
        }

        /// <summary>
        /// A null element, or a null shape dictionary, leaves the matching static list as it was.
        /// Otherwise the list becomes the dictionary's keys, in the dictionary's order.
        /// </summary>
        public void loadGeometrie(TipoElemento elemento)
        {
            if (elemento == null) return;
            if (elemento.forme3D != null)
                _ListofForme3D = new List<string>(elemento.forme3D.Keys).ToArray();
            if (elemento.forme2D != null)
                _ListofForme2D = new List<string>(elemento.forme2D.Keys).ToArray();
        }

        public string[] loadForme2D()
        {
            // The shared list is refreshed for this typology's element first, because another
            // instance may have replaced it since.
            loadGeometrie(getElemento());
            return _ListofForme2D;
        }

        public string[] loadForme3D()
        {
            loadGeometrie(getElemento());
            return _ListofForme3D;
        }

        /// <summary>
        /// sezione (m) con origine nel vertice, o nel centro se circolare (vuota se la tipologia non ha sezione);
        /// l'elemento la collega, sposta e ruota
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // With no section an empty shape is returned. A section whose Tipo starts with
            // "Circolare" or "Coassiale" becomes a circle of the form's radius, and any other
            // section becomes a rectangle of length × width, all in metres.
            csiShape2D s = new csiShape2D(this);
            csiForma2D f = Forma2D;
            if (Object.Equals(f, null)) return s;
            if (f.Tipo.StartsWith("Circolare") || f.Tipo.StartsWith("Coassiale"))
                s.setCircle("", csiColor.foreground, f.getRaggio(uSdM_L.m));
            else s.setRectangle("", csiColor.foreground, f.getLunghezza(uSdM_L.m), f.getLarghezza(uSdM_L.m), "");
            return s;
        }

        /// <summary>
        /// forma 3D (m) con origine nel vertice della base, o nel centro se cilindro (vuota se la tipologia non ha
        /// forma 3D, e per la sfera); l'elemento la collega, sposta e ruota
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // Only "Cilindro" (a circle extruded by its height) and "Cubo" (a box) build geometry.
            // A "Sfera" or any other Tipo returns the shape empty.
            csiShape3D s = new csiShape3D(this);
            csiForma3D f = Forma3D;
            if (Object.Equals(f, null)) return s;
            if (f.Tipo.Equals("Cilindro")) s.makeCircleXY(f.getRaggio(uSdM_L.m), f.getAltezza(uSdM_L.m));
            else if (f.Tipo.Equals("Cubo")) s.makeBoxXY(f.getLunghezza(uSdM_L.m), f.getLarghezza(uSdM_L.m), f.getAltezza(uSdM_L.m));
            return s;
        }
        #endregion

        #region parametri
        /// <summary>
        /// valore testuale del parametro (vuoto se assente)
        /// </summary>
        public string getParameterS(string key)
        {
            // Empty entries are dropped. An entry only counts when it has exactly one '=', so "a"
            // and "a=b=c" are skipped. Keys are trimmed and matched with case, and the first match
            // wins. For example, from "d=0.5; n = 3", the key "n" gives "3".
            foreach (string s in Parametri.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = s.Split(new char[] { '=' });
                if (kv.Length == 2 && kv[0].Trim().Equals(key)) return kv[1].Trim();
            }
            return "";
        }

        /// <summary>
        /// valore numerico del parametro (0 se assente o non numerico)
        /// </summary>
        public double getParameter(string key)
        {
            return ExtConvert.ToDouble(getParameterS(key));
        }

        /// <summary>
        /// valore numerico in posizione index (da 1) del parametro a più valori "v1#v2#..." (0 se assente)
        /// </summary>
        public double getParameterD(string key, int index)
        {
            // The index counts from 1. With "r=10#20#30", index 2 gives 20, while index 0 or index
            // 4 gives 0.
            string[] vals = getParameterS(key).Split('#');
            return index >= 1 && index <= vals.Length ? ExtConvert.ToDouble(vals[index - 1]) : 0;
        }

        /// <summary>
        /// valore intero del parametro (0 se assente o non numerico)
        /// </summary>
        public int getParameterI(string key)
        {
            // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            return (int)getParameter(key);
        }

        /// <summary>
        /// The list is rebuilt: every entry whose key matches is replaced with key=value, other
        /// entries are kept as written, and the pair is added at the end if no entry matched. Empty
        /// entries disappear. For example, "a=1;b=2" with b=5 gives "a=1;b=5", and with c=7 gives
        /// "a=1;b=2;c=7". The result is written back through Parametri.
        /// </summary>
        public void setParameter(string key, string value)
        {
            List<string> pars = new List<string>();
            bool found = false;
            foreach (string s in Parametri.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = s.Split(new char[] { '=' });
                if (kv.Length == 2 && kv[0].Trim().Equals(key))
                {
                    pars.Add(key + "=" + value);
                    found = true;
                }
                else pars.Add(s);
            }
            if (!found) pars.Add(key + "=" + value);
            Parametri = string.Join(";", pars.ToArray());
        }

        public void setParameter(string key, double value)
        {
            setParameter(key, ExtConvert.ToString(value));
        }
        #endregion
    }
}
