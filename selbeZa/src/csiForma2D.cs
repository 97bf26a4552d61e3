/*
 * Describes a 2D cross-section profile whose kind is the Tipo string and whose sizes live in the
 * object's variables: lengths in metres, Spessore in millimetres, Pendenza in percent and
 * Inclinazione in degrees. A profile travels as a semicolon string. The static get(Tipo) gives a
 * template for a kind, set parses such a string into the variables, and the instance get writes
 * the current values back in the same field order for the kinds it handles. getPoints builds the
 * outline in a requested length unit from those variables, and the get... helpers convert single
 * sizes. getHideProperties and ToString fit the property grid and label to the kind, while
 * free-form points sit in Punti as a flat x;y;z string handled by loadCoords and saveCoords.
 */
using selbeZa;
using DocumentFormat.OpenXml.Wordprocessing;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Classe Profilo geometrico di sezioni
    /// </summary>
    public class csiForma2D : csiObject
    {
        /// <summary>
        /// Public and not readonly, so whatever array is stored here is both the fallback for Tipo
        /// and the list the Tipo drop-down offers.
        /// </summary>
        public static string[] _ListofForme = new string[] { "(non assegnato)" };
        /// <summary>
        /// Costruttore della forma
        /// </summary>
        /// <param name="component">Componente Contenitore</param>
        public csiForma2D(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Costruttore della forma da stringa di parametri
        /// </summary>
        /// <param name="component">Componente Contenitore</param>
        public csiForma2D(csiComponent component, string parameters) : base(component, 0) {
            // The row must exist before set, which writes each parsed value through setVar.
            // setDefault is not called, so fields the string does not carry stay as the new row
            // holds them.
            createDataRow();
            set(parameters);
        }
        /// <summary>
        /// Costruttore della forma con indice
        /// </summary>
        /// <param name="component">Componente Contenitore</param>
        /// <param name="index">Indice dell'oggetto</param>
        public csiForma2D(csiComponent component, int index) : base(component, index) { init(); }   
        /// <summary>
        /// Imposta i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();         
            // Runs after base.setDefault, so the kind chosen is the first entry of _ListofForme at
            // the time of the call.
            Tipo = _ListofForme[0];
        }
        /// <summary>
        /// Inzializza i valori
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Restituisce il nome della classe csiObject
        /// </summary>
        /// <returns>Nome della classe</returns>
        public override string objectName() { return "Forma2D"; }
        /// <summary>
        /// Restituisce il nome della lista della classe csiObject
        /// </summary>
        /// <returns>Nome della lista</returns>
        public override string objectListName() { return "Forme2D"; }
        /// <summary>
        /// Flag per l'identificazione del tipo di oggetto
        /// </summary>
        public override int csiType() { return 264; }
        /// <summary>
        /// Indica se l'oggetto è singolo
        /// </summary>
        public override bool isSingle() { return true; }

        /// <summary>
        /// Restituisce le proprietà da nascondere in base alle condizioni attuali
        /// </summary>
        /// <returns>Array dei nomi delle proprietà da nascondere</returns>
        public override string[] getHideProperties()
        {
            List<string> ret = new List<string>();
            // Each branch lists the properties its kind does not use. Exact matches are tested
            // first, so plain "Scatolare" hides Diametro while the fondello kinds keep Diametro
            // and Pendenza. Example: "Circolare piena" hides seven names, leaving only Tipo and
            // Diametro among the geometry entries. Kinds with no branch, such as UPN, Lu, Ld, 2C,
            // 2U or the placeholder, hide nothing.
            if (Tipo.Equals("Circolare piena"))
                ret.AddRange(new string[] { "Diametro2", "Lunghezza",
                    "Larghezza", "Spessore", "Pendenza", "Inclinazione", "Punti" });
            else if (Tipo.Equals("Rettangolare piena"))
                ret.AddRange(new string[] { "Diametro2", "Diametro",
            "Spessore", "Pendenza", "Inclinazione", "Punti" });
            else if (Tipo.Equals("Circolare cava"))
                ret.AddRange(new string[] { "Diametro2", "Lunghezza", "Larghezza",
            "Pendenza", "Inclinazione", "Punti" });
            else if (Tipo.Equals("Coassiale"))
                ret.AddRange(new string[] { "Lunghezza", "Larghezza",
            "Pendenza", "Inclinazione", "Punti" });
            else if (Tipo.Equals("Rettangolare cava"))
                ret.AddRange(new string[] { "Diametro2", "Diametro",
            "Pendenza", "Inclinazione", "Punti" });
            else if (Tipo.Equals("Poligonale chiusa"))
                ret.AddRange(new string[] { "Diametro2", "Lunghezza", "Larghezza", "Diametro",
            "Pendenza", "Inclinazione" });
            else if (Tipo.Equals("Scatolare"))
                ret.AddRange(new string[] { "Diametro2", "Diametro", "Punti", "Inclinazione" });
            else if (Tipo.StartsWith("Scatolare con fondello"))
                ret.AddRange(new string[] { "Diametro2", "Punti", "Inclinazione" });
            else if (Tipo.Equals("Ovoidale"))
                ret.AddRange(new string[] { "Diametro2", "Lunghezza", "Larghezza",
            "Pendenza", "Inclinazione", "Punti" });
            else if (Tipo.Equals("Rettangolare aperta"))
                ret.AddRange(new string[] { "Diametro2", "Diametro",
            "Pendenza", "Inclinazione", "Punti" });
            else if (Tipo.Equals("Trapezia"))
                ret.AddRange(new string[] { "Diametro2", "Diametro", "Punti",
            "Pendenza" });
            else if (Tipo.Equals("HE") || Tipo.Equals("IPE"))
                ret.AddRange(new string[] { "Diametro2", "Diametro", "Punti", "Pendenza",
            "Inclinazione" });
            else if (Tipo.Equals("Triangolo"))
                ret.AddRange(new string[] { "Diametro2", "Diametro",
            "Punti", "Pendenza", "Inclinazione", "Spessore" });
            else if (Tipo.Equals("Poligonale aperta"))
                ret.AddRange(new string[] { "Diametro2", "Lunghezza", "Larghezza", "Diametro",
            "Pendenza", "Inclinazione" });

            return ret.ToArray();
        }

        /// <summary>
        /// Restituisce la descrizione dell'oggetto.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Lengths get an m suffix and Spessore mm, matching their stored units. The
            // StartsWith("Scatolare") test also covers both fondello kinds. Rettangolare piena and
            // both circular kinds print a shortened name, and kinds with no branch, such as
            // Coassiale, HE or IPE, return Tipo alone.
            if (Tipo.Equals("Circolare piena"))
                return "Circolare(" + ExtConvert.ToString(Diametro) + "m)";
            else if (Tipo.Equals("Rettangolare piena"))
                return "Rettangolare(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Circolare cava"))
                return "Circolare(" + ExtConvert.ToString(Diametro) + "m s=" + ExtConvert.ToString(Spessore) + "mm)";
            else if (Tipo.Equals("Rettangolare cava"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Poligonale chiusa"))
                return Tipo;
            else if (Tipo.StartsWith("Scatolare"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Ovoidale"))
                return Tipo + "(" + ExtConvert.ToString(Diametro) + "m)";
            else if (Tipo.Equals("Rettangolare aperta"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Trapezia"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Triangolo"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Poligonale aperta"))
                return Tipo;
            else 
                return Tipo;
        }

        /// <summary>
        /// Legge le coordinate dal parametro Punti
        /// </summary>
        /// <param name="drawmode">Modalità disegno</param>
        /// <returns>Coordinate</returns>
        public override point3D[] loadCoords(int drawmode)
        {
            // Punti is stored as one flat string, three fields per point. A null or empty string
            // gives null, not an empty array.
            string sc = getVarS("Punti");
            if (sc==null) return null;
            if (sc.Equals("")) return null;
            String[] d = sc.Split(';');
            // Fewer than nine fields, that is fewer than three points, also gives null. Example:
            // "0;0;0;2;0;0;2;1;0" has nine fields and becomes (0,0,0), (2,0,0), (2,1,0).
            if (d.Length < 3*3) return null;
            point3D[] coords = new point3D[d.Length / 3];
            // i steps through the first field of each triple (1-based) and k counts points, so
            // point k takes fields i-1, i and i+1. The array size d.Length / 3 assumes whole
            // triples.
            for (int i = 1, k = 1; i <= d.Length; i += 3, k++)
                coords[k - 1] = new point3D(ToDouble(d[i - 1]), ToDouble(d[i]), ToDouble(d[i + 1]));
            return coords;
        }

        /// <summary>
        /// Salva le coordinate
        /// </summary>
        /// <param name="drawmode">Modalità disegno</param>
        /// <param name="coords">Coordinate da salvare</param>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // Nothing is written without a data row or an array. An empty array writes an empty
            // string, which loadCoords reads back as null.
            if (row == null) return;
            if (coords == null) return;

            string c = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                // A ';' separates points and another separates each component, giving the same
                // flat layout loadCoords splits.
                if (i > 1) c += ";";
                c += (coords[i - 1].x.ToString() + ";" + coords[i - 1].y.ToString() + ";" + coords[i - 1].z.ToString());
            }
            setVar("Punti", c);
        }

        /// <summary>
        /// Restituisce la descrizione
        /// </summary>
        /// <param name="propname">Nome della proprietà</param>
        /// <param name="description">Descrizione attuale</param>
        /// <returns>Nuova descrizione</returns>
        public override string getPropertyDescription(string propname, string description)
        {
            // No property gets a kind-specific description; the incoming text is returned
            // unchanged.
            return description;
        }

        /// <summary>
        /// Istanzia un nuovo oggetto
        /// </summary>
        /// <param name="component">Componente Contenitore</param>
        /// <param name="ID">ID da assegnare</param>
        /// <returns></returns>
        public static csiForma2D add(csiComponent component, int ID)
        {
            // The one-argument constructor does not call init. The row is created before
            // setDefault, which writes its values through setVar.
            csiForma2D ret = new csiForma2D(component);
            ret.createDataRow();
            ret.setDefault();
            // A positive ID overrides the one the object has; zero or below leaves it as it is.
            if (ID > 0) ret.ID = ID;

            // When csiTipologia._ListofForme2D exists and is not empty, its first entry replaces
            // the kind set by setDefault.
            if (csiTipologia._ListofForme2D != null && csiTipologia._ListofForme2D.Length >0)
                ret.Tipo = csiTipologia._ListofForme2D[0];
      
            // The object reaches the component only after its ID and kind are final.
            component.addNewObject(ret);
            return ret;
        }
        /// <summary>
        /// Restituisce la lista dei punti del profilo
        /// </summary>
        /// <returns>Lista dei punti del profilo</returns>
        public point2D[] getPoints(uSdM_L u)
        {
            // Every size is converted from its stored unit to u first, so the points come out in
            // u. Kinds without a branch get an empty array, for example Rettangolare cava,
            // Coassiale, Ovoidale, Triangolo, Poligonale chiusa and HE. So do the fondello kinds
            // when Diametro is not positive.
            List<point2D> ret = new List<point2D>();
            // Both circular kinds give only the four points where the circle meets the axes around
            // the origin, counter-clockwise from (r, 0).
            if (Tipo.StartsWith("Circolare"))
            {
                double raggio = this.getRaggio(u);
                ret.Add(new point2D(raggio, 0));
                ret.Add(new point2D(0, raggio));
                ret.Add(new point2D(-raggio, 0));
                ret.Add(new point2D(0, -raggio));
            }
            else if (Tipo.StartsWith("Rettangolare aperta"))
            {
                // A U traced from the top of the left wall down, across the bottom and up the
                // right wall. The height comes from getAltezza, which for non-circular kinds is
                // Larghezza.
                ret.Add(new point2D(0, this.getAltezza(u)));
                ret.Add(new point2D(0, 0));
                ret.Add(new point2D(this.getLunghezza(u), 0));
                ret.Add(new point2D(this.getLunghezza(u), this.getAltezza(u)));
            }
            else if (Tipo.StartsWith("Trapezia"))
            {
                double l = this.getLunghezza(u);
                double a = this.getAltezza(u);
                // dh is how far each side leans out at the top, a·tan(Inclinazione in radians).
                // Example: a = 1 and Inclinazione 45 give dh ≈ 1, so the points are (-1,1), (0,0),
                // (l,0), (l+1,1).
                double dh = a * Math.Tan(this.getInclinazione() * Math.PI / 180);
                ret.Add(new point2D(-dh, a));
                ret.Add(new point2D(0, 0));
                ret.Add(new point2D(l, 0));
                ret.Add(new point2D(l + dh, a));
            }
            else if (Tipo.Equals("Scatolare") || Tipo.Equals("Rettangolare piena"))
            {
                double l = this.getLunghezza(u);
                // dy drops the bottom midpoint by half the length times Pendenza percent, so the
                // floor falls toward the centre. Example: l = 2 and Pendenza 5 give dy = 1·5/100 =
                // 0.05, putting the midpoint at (1, -0.05).
                double dy = (l / 2) * this.getPendenza() / 100;
                ret.Add(new point2D(0, 0));
                ret.Add(new point2D(l / 2, -dy));
                ret.Add(new point2D(l, 0));
                ret.Add(new point2D(l, this.getAltezza(u)));
                ret.Add(new point2D(0, this.getAltezza(u)));
                // Repeating the origin closes the outline.
                ret.Add(new point2D(0, 0));
            }
            else if (Tipo.Equals("Scatolare con fondello centrale") && Diametro > 0)
            {
                // Reached only when Diametro is positive. The channel's ends are what
                // getDiametro(u) measures, and the full width is getLunghezza(u).
                double h = this.getAltezza(u);
                // dl is each flat stretch of floor beside the central channel. Example in metres:
                // Lunghezza 2, Diametro 0.5 and Pendenza 10 give dl = 0.75, dv = 0.25 and dy =
                // 0.075.
                double dl = (this.getLunghezza(u) - this.getDiametro(u)) / 2;
                double diametro = this.getDiametro(u);
                double dv = diametro / 2;
                double dy = dl * this.getPendenza() / 100;
                ret.Add(new point2D(0, 0));
                ret.Add(new point2D(dl, -dy));
                // Nineteen points at 10° steps trace a half circle of radius dv below the sloped
                // floor, centred at (dl + dv, -dy). ca = 0 gives (dl, -dy), ca = 90 the lowest
                // point (dl + dv, -dy - dv), and ca = 180 (dl + 2·dv, -dy).
                for (int ca = 0; ca <= 180; ca += 10)
                {
                    double dx = dv * Math.Cos(ca * Math.PI / 180);
                    double dy2 = dv * Math.Sin(ca * Math.PI / 180);                   
                    ret.Add(new point2D(dl + dv - dx, -dy - dy2));
                }
                // dl + diametro + dl equals the converted Lunghezza, so this is the right bottom
                // corner. The outline then closes along the top.
                ret.Add(new point2D(dl + diametro + dl, 0));
                ret.Add(new point2D(dl + diametro + dl, h));
                ret.Add(new point2D(0, h));
                ret.Add(new point2D(0, 0));
            } else if (Tipo.Equals("Scatolare con fondello laterale") && Diametro > 0)
            {
                double l = this.getLunghezza(u);
                double h = this.getAltezza(u);
                double diametro = this.getDiametro(u);
                double dv = diametro / 2;
                // Here the half circle sits at the left corner, from x = 0 to x = diametro, with
                // its lowest point at (dv, -dv). The floor then ends at the right side at height
                // dy = (l - diametro)·Pendenza/100.
                double dy = (l - diametro) * this.getPendenza() / 100;
                ret.Add(new point2D(0, 0));
                // The loop's first step, ca = 0, adds (0,0) again after the point added just
                // above.
                for (int ca = 0; ca <= 180; ca += 10)
                {                
                   double dx = dv * Math.Cos(ca * Math.PI / 180);
                   double dy2 = dv * Math.Sin(ca * Math.PI / 180);
                   ret.Add(new point2D(dv - dx, -dy2));
                }                
                ret.Add(new point2D(l, dy));
                ret.Add(new point2D(l, h));
                ret.Add(new point2D(0, h));
                ret.Add(new point2D(0, 0));
            }
            else if (Tipo.Equals("Poligonale aperta"))
            {
                // a is the size of one metre in u, passed to point2D.getList2D as the factor for
                // both axes of the stored Punti.
                double a = SdM.Convert(uSdM_L.m, u, 1);
                ret.AddRange(point2D.getList2D(Punti, a, a));
            }
      
            return ret.ToArray();

        }

        /// <summary>
        /// Restituisce il Diametro esterno
        /// </summary>
        public double getDiametro(uSdM_L u)
        {
            // Diametro, Diametro2, Lunghezza and Larghezza are stored in metres, and SdM.Convert
            // maps them to u.
            return SdM.Convert(uSdM_L.m, u, Diametro);          
        }

        /// <summary>
        /// Restituisce il Diametro interno (Diametro2)
        /// </summary>
        public double getDiametro2(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Diametro2);
        }
        
        /// <summary>
        /// Restituisce il Diametro interno
        /// </summary>
        public double getDiametroInterno(uSdM_L u)
        {
            // For every kind but Coassiale, two wall thicknesses are taken from the outer
            // diameter, with Spessore converted from millimetres first. Example: Diametro 1 m and
            // Spessore 10 mm give 0.98 in metres. Coassiale returns the outer diameter itself.
            if (!Tipo.Equals("Coassiale"))
                return getDiametro(u) - 2 * getSpessore(u);
            else return getDiametro(u);
        }

        /// <summary>
        /// Restituisce il Raggio
        /// </summary>
        public double getRaggio(uSdM_L u)
        {
            return getDiametro(u) / 2;
        }

        /// <summary>
        /// Restituisce la Lunghezza
        /// </summary>
        public double getLunghezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Lunghezza);
        }

        /// <summary>
        /// Restituisce la Larghezza
        /// </summary>
        public double getLarghezza(uSdM_L u)
        {
            // Circular kinds report their diameter as width.
            if (Tipo.StartsWith("Circolare"))
                return SdM.Convert(uSdM_L.m, u, Diametro);
            else return SdM.Convert(uSdM_L.m, u, Larghezza);
        }

        /// <summary>
        /// Restituisce l'altezza
        /// </summary>
        public double getAltezza(uSdM_L u)
        {
            // Height is the diameter for circular kinds and Larghezza for all others. So Larghezza
            // acts as the vertical size and Lunghezza as the horizontal one.
            if (Tipo.StartsWith("Circolare"))
                return SdM.Convert(uSdM_L.m, u, Diametro);
            else return getLarghezza(u);
        }

        /// <summary>
        /// Restituisce vero se la forma è aperta
        /// </summary>
        public bool isAperta()
        {
            // Closed kinds are listed here. StartsWith covers both circular kinds and all three
            // Scatolare kinds.
            if (Tipo.StartsWith("Circolare") || Tipo.Equals("Ovoidale") || Tipo.StartsWith("Scatolare")
                || Tipo.Equals("Poligonale chiusa") || Tipo.Equals("Rettangolare piena") || Tipo.Equals("Rettangolare cava")
                || Tipo.Equals("Coassiale"))
                return false;
            // Every other kind counts as open, including Trapezia, Triangolo, Rettangolare aperta,
            // Poligonale aperta, HE, IPE, the other section codes and the placeholder.
            return true;
        }

        /// <summary>
        /// Restituisce l'altezza netta
        /// </summary>
        public double getAltezzaNetta(uSdM_L u)
        {
            // Net and gross sizes take away or add two wall thicknesses in the same unit. Example:
            // Larghezza 1 m with Spessore 100 mm gives 0.8 m net and 1.2 m gross.
            return getLarghezza(u) - 2 * getSpessore(u);
        }

        /// <summary>
        /// Restituisce la lunghezza netta
        /// </summary>
        public double getLunghezzaNetta(uSdM_L u)
        {
            return getLunghezza(u) - 2 * getSpessore(u);
        }

        /// <summary>
        /// Restituisce l'altezza lorda
        /// </summary>
        public double getAltezzaLorda(uSdM_L u)
        {
            return getLarghezza(u) + 2 * getSpessore(u);
        }

        /// <summary>
        /// Restituisce la lunghezza lorda
        /// </summary>
        public double getLunghezzaLorda(uSdM_L u)
        {
            return getLunghezza(u) + 2 * getSpessore(u);
        }

        /// <summary>
        /// Restituisce lo spessore
        /// </summary>
        public double getSpessore(uSdM_L u)
        {
            // Spessore is the only size stored in millimetres, so its conversion starts from mm.
            return SdM.Convert(uSdM_L.mm, u, Spessore);
        }

        /// <summary>
        /// Restituisce la pendenza
        /// </summary>
        public double getPendenza()
        {
            // Pendenza (percent) and Inclinazione (degrees) are returned as stored, with no unit
            // conversion.
            return Pendenza;
        }

        /// <summary>
        /// Restituisce l'inclinazione
        /// </summary>
        public double getInclinazione()
        {
            return Inclinazione;
        }

        /// <summary>
        /// Impostazione parametri unificata
        /// </summary>
        public void set(string parameters)
        {
            // Parses Tipo;value;value... in the field order the two get methods produce. Example:
            // "Trapezia;1;1;45;0" sets Lunghezza 1, Larghezza 1, Inclinazione 45 and Spessore 0.
            string[] ss = parameters.Split(';');
            if (ss == null) return ;
            // Tipo is written first so the tests below read the new kind. A string carrying only
            // the kind stops after this.
            setVar("Tipo", ss[0]);
            if (ss.Length < 2) return;

            if (Tipo.Equals("Circolare piena"))
                Diametro = ExtConvert.ToDouble(ss[1]);
            else if (Tipo.StartsWith("Rettangolare") && ss.Length >= 2)
            {
                Lunghezza = ExtConvert.ToDouble(ss[1]);
                Larghezza = ExtConvert.ToDouble(ss[2]);
                if (ss.Length > 3) Spessore = ExtConvert.ToDouble(ss[3]);
            }
            else if (Tipo.Equals("Circolare cava") && ss.Length >= 2)
            {
                setVar("Diametro", ExtConvert.ToDouble(ss[1]));
                setVar("Spessore", ExtConvert.ToDouble(ss[2]));
            }
            else if (Tipo.Equals("Coassiale") && ss.Length >= 2)
            {
                setVar("Diametro", ExtConvert.ToDouble(ss[1]));
                setVar("Diametro2", ExtConvert.ToDouble(ss[2]));
                if (ss.Length > 3) setVar("Spessore", ExtConvert.ToDouble(ss[3]));                
            }
            else if (Tipo.Equals("Poligonale chiusa"))
            {
               
            }
            else if (Tipo.Equals("Scatolare") && ss.Length >= 5)
            {
                // Plain Scatolare needs at least five fields, in the order Lunghezza, Larghezza,
                // Pendenza, Spessore. With fewer, only Tipo changes.
                Lunghezza = ExtConvert.ToDouble(ss[1]);
                Larghezza = ExtConvert.ToDouble(ss[2]);
                Pendenza = ExtConvert.ToDouble(ss[3]);
                Spessore = ExtConvert.ToDouble(ss[4]);
            } else if (Tipo.StartsWith("Scatolare con fondello") && ss.Length >= 6)
            {
                // Fondello kinds need six fields, with Diametro placed between Larghezza and
                // Pendenza.
                Lunghezza = ExtConvert.ToDouble(ss[1]);
                Larghezza = ExtConvert.ToDouble(ss[2]);
                Diametro = ExtConvert.ToDouble(ss[3]);
                Pendenza = ExtConvert.ToDouble(ss[4]);
                Spessore = ExtConvert.ToDouble(ss[5]);
            }
            else if (Tipo.Equals("Ovoidale") && ss.Length >= 3)
            {
                Diametro = ExtConvert.ToDouble(ss[1]);
                Spessore = ExtConvert.ToDouble(ss[2]);
            }
            else if (Tipo.Equals("Trapezia") && ss.Length >= 5)
            {
                Lunghezza = ExtConvert.ToDouble(ss[1]);
                Larghezza = ExtConvert.ToDouble(ss[2]);
                Inclinazione = ExtConvert.ToDouble(ss[3]);
                Spessore = ExtConvert.ToDouble(ss[4]);
            }
            else if (Tipo.Equals("Triangolo"))
            {
                Lunghezza = ExtConvert.ToDouble(ss[1]);
                Larghezza = ExtConvert.ToDouble(ss[2]);
            }
            else if (Tipo.Equals("Poligonale aperta") && ss.Length >= 3)
            {             
                // The second field holds points as x#y#x#y..., and the third holds the thickness.
                // Example: "0#0#1#0#1#1" gives (0,0,0), (1,0,0) and (1,1,0).
                String s = ss[1];
                Spessore = ExtConvert.ToDouble(ss[2]);
                List<point3D> cs = new List<point3D>();
                String[] st = s.Split('#');
                // Points are kept only with at least six numbers (three points) and an even count.
                // Otherwise the loop is skipped and Punti becomes an empty array.
                if (st != null && st.Length >= 3*2 && st.Length % 2 == 0)
                {
                    for (int i = 1; i <= st.Length; i += 2)
                    {
                        point3D p = new point3D(ExtConvert.ToDouble(st[i - 1]),
                            ExtConvert.ToDouble(st[i]), 0);
                        cs.Add(p);
                    }
                }
                // Assigning Punti goes through saveCoords, which stores the flat x;y;z string.
                Punti = cs.ToArray();
            }
            else if (Tipo.Equals("HE") || Tipo.Equals("IPE")
               || Tipo.Equals("UPN") || Tipo.Equals("Lu") || Tipo.Equals("Ld") || Tipo.Equals("2C") || Tipo.Equals("2U"))
            {
                // HE, IPE and the other listed codes read three sizes: Lunghezza, Larghezza and
                // Spessore.
                Lunghezza = ExtConvert.ToDouble(ss[1]);
                Larghezza = ExtConvert.ToDouble(ss[2]);
                Spessore = ExtConvert.ToDouble(ss[3]);
            }
        }

        /// <summary>
        /// Restituisce la stringa del profilo geometrico da tipo
        /// </summary>
        /// <param name="Tipo">Tipo</param>
        /// <returns>Stringa di valori</returns>
        public static string get(string Tipo)
        {
            // Returns a template with fixed starting values in the layout set expects. Example:
            // "Scatolare" gives "Scatolare;1;1;0;0" (Lunghezza, Larghezza, Pendenza, Spessore).
            // Both polygonal kinds return the bare name.
            if (Tipo.Equals("Circolare piena"))
                return Tipo + ";1";
            else if (Tipo.Equals("Rettangolare piena"))
                return Tipo + ";1;1";
            else if (Tipo.Equals("Circolare cava"))
                return Tipo + ";1;0";
            else if (Tipo.Equals("Coassiale"))
                return Tipo + ";1;0.5;0";
            else if (Tipo.Equals("Rettangolare cava"))
                return Tipo + ";1;1;0";
            else if (Tipo.Equals("Poligonale chiusa"))
                return Tipo;
            else if (Tipo.Equals("Scatolare"))
                return Tipo + ";1;1;0;0";
            else if (Tipo.StartsWith("Scatolare con fondello"))
                return Tipo + ";1;1;0.5;0;0";
            else if (Tipo.Equals("Ovoidale"))
                return Tipo + ";1;0";
            else if (Tipo.Equals("Rettangolare aperta"))
                return Tipo + ";1;1;0";
            else if (Tipo.Equals("Trapezia"))
                return Tipo + ";1;1;45;0";
            else if (Tipo.Equals("Triangolo"))
                return Tipo + ";1;1";
            else if (Tipo.Equals("Poligonale aperta"))
                return Tipo;
            else if (Tipo.Equals("HE") || Tipo.Equals("IPE")
               || Tipo.Equals("UPN") || Tipo.Equals("Lu") || Tipo.Equals("Ld") || Tipo.Equals("2C") || Tipo.Equals("2U"))
            {
                // The template order for the section codes is Lunghezza, Larghezza, Spessore.
                return Tipo + ";0.1;0.096;0.005";
            }
            // Unknown kinds get a Circolare cava template, so the kind in the result can differ
            // from the one asked for.
            return "Circolare cava;1;0";
        }

        /// <summary>
        /// Restituisce la stringa del profilo geometrico da tipo corrente
        /// </summary>
        /// <returns>Stringa di valori</returns>
        public string get()
        {
            // Writes the current values back in the field order set reads, so feeding the result
            // to set restores the sizes to the written precision. Lunghezza and Diametro mostly
            // use four decimals, other fields ExtConvert's default formatting.
            if (Tipo.Equals("Circolare piena"))
                return Tipo + ";" + ExtConvert.ToString(Diametro, 4);
            else if (Tipo.Equals("Rettangolare piena"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza, 4) + ";" + ExtConvert.ToString(Larghezza, 4);
            else if (Tipo.Equals("Circolare cava"))
                return Tipo + ";" + ExtConvert.ToString(Diametro, 4) + ";" + ExtConvert.ToString(this.Spessore);
            else if (Tipo.Equals("Coassiale"))
                return Tipo + ";" + ExtConvert.ToString(Diametro, 4) + ";" + ExtConvert.ToString(Diametro2, 4) + ";" + ExtConvert.ToString(this.Spessore);
            else if (Tipo.Equals("Rettangolare cava"))
                return Tipo + ";" + ExtConvert.ToString(this.Lunghezza) + ";" + ExtConvert.ToString(this.Larghezza) + ";" + ExtConvert.ToString(this.Spessore);
            else if (Tipo.Equals("Poligonale chiusa"))
                return Tipo;
            else if (Tipo.Equals("Scatolare"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza, 4) + ";" + ExtConvert.ToString(this.Larghezza) + ";" + ExtConvert.ToString(this.Pendenza) + ";" + ExtConvert.ToString(this.Spessore);
            else if (Tipo.StartsWith("Scatolare con fondello"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza, 4) + ";" + ExtConvert.ToString(this.Larghezza) + ";" + ExtConvert.ToString(this.Diametro) + ";" + ExtConvert.ToString(this.Pendenza) + ";" + ExtConvert.ToString(this.Spessore);
            else if (Tipo.Equals("Ovoidale"))
                return Tipo + ";" + ExtConvert.ToString(this.Diametro, 4) + ";" + ExtConvert.ToString(this.Spessore);
            else if (Tipo.Equals("Rettangolare aperta"))
                return Tipo + ";" + ExtConvert.ToString(this.Lunghezza, 4) + ";" + ExtConvert.ToString(this.Larghezza) + ";" + ExtConvert.ToString(this.Spessore);
            else if (Tipo.Equals("Trapezia"))
                return Tipo + ";" + ExtConvert.ToString(this.Lunghezza, 4) + ";" + ExtConvert.ToString(this.Larghezza) + ";" + ExtConvert.ToString(this.Inclinazione) + ";" + ExtConvert.ToString(this.Spessore);
            else if (Tipo.Equals("Triangolo"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza, 4) + ";" + ExtConvert.ToString(this.Larghezza);
            else if (Tipo.Equals("Poligonale aperta"))
            {                
                // Points go out as x#y pairs joined by '#', with z dropped, which is the form set
                // parses. Without points the field is left empty.
                string c = Tipo+";";
                if (Punti != null)                
                    for (int i = 1; i <= Punti.Length; i++)
                    {
                        c += ExtConvert.ToString(Punti[i - 1].x) + "#" + ExtConvert.ToString(Punti[i - 1].y);
                        if (i != Punti.Length) c += "#";
                    }                
                // The thickness is the third field, after the point list.
                c += ";" + ExtConvert.ToString(this.Spessore);
                return c;
            }
            else if (Tipo.Equals("HE") || Tipo.Equals("IPE")
               || Tipo.Equals("UPN") || Tipo.Equals("Lu") || Tipo.Equals("Ld") || Tipo.Equals("2C") || Tipo.Equals("2U"))
            {
                // For the section codes Lunghezza is written with two decimals.
                return Tipo + ";" + ExtConvert.ToString(Lunghezza, 2) + ";" + ExtConvert.ToString(this.Larghezza) + ";" + ExtConvert.ToString(this.Spessore);
            }
            // Kinds with no branch, including the placeholder, yield a fixed Circolare cava string
            // rather than their own values.
            return "Circolare cava;0.6;0.0032";
        }

        /// <summary>
        /// Comandi per la personalizzazioni azioni su valori
        /// </summary>
        /// <returns></returns>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            // Shapes offer no commands, and none of the base class's commands are carried over.
            return new Dictionary<String, csiActionCommand>();
        }

        #region Proprietà Pubbliche

        /// <summary>
        /// Tipo di geometria della forma
        /// </summary>
        [System.ComponentModel.Description("Tipo di geometria della forma")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                // With a missing or empty _ListofForme the kind reads as an empty string, which
                // matches no branch in this class. Otherwise the value is read through
                // getCheckString, with the first listed form as the second argument.
                if (_ListofForme != null)
                    if (_ListofForme.Length > 0)
                        return getCheckString("Tipo", _ListofForme[0]);
                return "";
            }
            set
            {
                setVar("Tipo", value);
            }
        }


        /// <summary>
        /// Makes Tipo a drop-down in the property grid. The values are both offered and exclusive,
        /// so only entries of _ListofForme can be chosen.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Tipo property gets a list; any other property using this converter gets
                // null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiForma2D._ListofForme);
                return null;
            }
        }

        /// <summary>
        /// Lunghezza
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Lunghezza")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Lunghezza
        {
            get   { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        /// <summary>
        /// Larghezza
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Larghezza")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }        
        }

        /// <summary>
        /// Diametro esterno
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Diametro")]
        [System.ComponentModel.Description("Diametro esterno")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }


        /// <summary>
        /// Diametro Interno
        /// </summary>        
        [System.ComponentModel.DisplayName("Diametro interno")]
        [System.ComponentModel.Description("Diametro interno")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Diametro2
        {
            get { return getVarD("Diametro2"); }
            set { setVar("Diametro2", value); }
        }

        
        /// <summary>
        /// Spessore
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]        
        [System.ComponentModel.Description("Spessore")]
        [System.ComponentModel.Category("C) Geometria")]        
        [Decimal(2)]
        public double Spessore
        {
            get { return getVarD("Spessore"); }
            set { setVar("Spessore", value); }
        }
        

        /// <summary>
        /// Pendenza
        /// </summary>                
        [WDescription("Pendenza %")]
        [System.ComponentModel.Category("C) Geometria")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        /// <summary>
        /// Inclinazione
        /// </summary>                
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [WDescription("Inclinazione")]
        [System.ComponentModel.Category("C) Geometria")]
        public double Inclinazione
        {
            get { return getVarD("Inclinazione"); }
            set { setVar("Inclinazione", value); }
        }

        /// <summary>
        /// Coordinate
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Editor(typeof(edsCoordsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Punti")]
        [System.ComponentModel.Category("C) Geometria")]
        [Decimal(4)]
        public point3D[] Punti
        {
            // Punti has no variable of its own. Reading parses the flat string through loadCoords,
            // so it is null with fewer than three points, and writing builds that string through
            // saveCoords. Both use draw mode 0.
            get {
                return loadCoords(0); }
            set { saveCoords(0, value); }
        }

        #endregion

    }
}
