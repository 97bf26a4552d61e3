/*
 * Models a two-dimensional cross-section whose kind is picked by the Tipo text, with every
 * dimension kept as a named variable through the base object's getVar and setVar. A
 * semicolon-separated parameter string fills it through set, and the instance get writes the
 * fields back in the order set reads them. getPoints turns the stored dimensions into an outline
 * in a requested length unit, using the unit-aware getters that convert the metre and millimetre
 * values. getHideProperties, ToString, set and both get methods each branch on the same Tipo
 * strings, so a new shape kind has to be added to every chain.
 */
using System;
using System.Collections.Generic;
using selneNor.core;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.Database;
using selneNor.selbeZa;
using System.Linq;
using System.Text;

namespace selneNor
{
    public class zenlelixForma2D : zenlelixObject
    {
        /// <summary>
        /// One-entry list: its first item is the fallback and default value of Tipo, and the whole
        /// array is what the Tipo drop-down offers through objStringConverter.
        /// </summary>
        public static string[] _ListofForme = new string[] { "(non assegnato)"};

        public zenlelixForma2D(zenlelixComponent component)
            : base(component)
        {

        }

        /// <summary>
        /// Applies a parameter string such as "Trapezia;1;1;45;0" right after construction, so Tipo
        /// and its dimensions are set in one step.
        /// </summary>
        public zenlelixForma2D(zenlelixComponent component, string parameters)
            : base(component)
        {
            set(parameters);
        }

        public zenlelixForma2D(zenlelixComponent component, int index):
            base(component,index)
        {
            // Only this constructor runs init; the other two leave it to the caller or to set.
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Resets Tipo after the base defaults, so a new object starts on the first listed
            // shape.
            Tipo = _ListofForme[0];
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "Forma2D";
        }

        public override string objectListName()
        {
            return "Forme2D";
        }

        public override int zenlelixType()
        {
            return 264;
        }

        public override bool isSingle()
        {
            return true;
        }



        /// <summary>
        /// Returns the property names the property grid should hide for the current Tipo, so only
        /// the dimensions that shape uses stay visible; a Tipo outside the chain, such as the
        /// unassigned entry, hides nothing.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>();
            
            // Exact "Scatolare" is tested before the StartsWith check for the bottom-channel
            // variants, so the plain box still hides Diametro while the variants keep it.
            if (Tipo.Equals("Circolare piena"))
                hide.AddRange(new string[] { "Lunghezza","Larghezza","Spessore","Pendenza", "Inclinazione","Punti" });
            else if (Tipo.Equals("Rettangolare piena"))
                hide.AddRange(new string[] { "Diametro","Spessore", "Pendenza", "Inclinazione","Punti" });
            else if (Tipo.Equals("Circolare cava"))
                hide.AddRange(new string[] { "Lunghezza", "Larghezza", "Pendenza", "Inclinazione","Punti" });
            else if (Tipo.Equals("Rettangolare cava"))
                hide.AddRange(new string[] { "Diametro","Pendenza", "Inclinazione","Punti" });
            else if (Tipo.Equals("Poligonale chiusa"))
                hide.AddRange(new string[] { "Lunghezza","Larghezza","Diametro", "Pendenza", "Inclinazione" });
            else if (Tipo.Equals("Scatolare"))
                hide.AddRange(new string[] { "Diametro","Punti","Inclinazione" });
            else if (Tipo.StartsWith("Scatolare con fondello"))
                hide.AddRange(new string[] { "Punti","Inclinazione" });
            else if (Tipo.Equals("Ovoidale"))
                hide.AddRange(new string[] { "Lunghezza", "Larghezza", "Pendenza", "Inclinazione","Punti" });
            else if (Tipo.Equals("Rettangolare aperta"))
                hide.AddRange(new string[] { "Diametro","Pendenza", "Inclinazione","Punti" });
            else if (Tipo.Equals("Trapezia"))
                hide.AddRange(new string[] { "Diametro","Punti","Pendenza" }); 
			else if (Tipo.Equals("Poligonale aperta"))
                hide.AddRange(new string[] { "Lunghezza","Larghezza","Diametro", "Pendenza", "Inclinazione"});


            return hide.ToArray();
        }

        /// <summary>
        /// Builds a short label with the key sizes in metres; the hollow circle also shows Spessore
        /// in millimetres, and the StartsWith("Scatolare") branch covers the plain box and both
        /// bottom-channel variants.
        /// </summary>
        public override string ToString()
        {
            if (Tipo.Equals("Circolare piena"))
                return "Circolare(" + ExtConvert.ToString(Diametro) + "m)";
            else if (Tipo.Equals("Rettangolare piena"))
                return "Rettangolare(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Circolare cava"))
                return "Circolare(" + ExtConvert.ToString(Diametro) + "m s=" +ExtConvert.ToString( Spessore) + "mm)";
            else if (Tipo.Equals("Rettangolare cava"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Poligonale chiusa"))
                return Tipo;
            else if(Tipo.StartsWith("Scatolare"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Ovoidale"))
                return Tipo + "(" + ExtConvert.ToString(Diametro) + "m)";
            else if (Tipo.Equals("Rettangolare aperta"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Trapezia"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m)";
            else if (Tipo.Equals("Poligonale aperta"))
                return Tipo;
			else
                return Tipo;
        }

        /// <summary>
        /// Reads the Punti variable as a flat "x;y;z;x;y;z;..." list and rebuilds the 3D points,
        /// three numbers per point.
        /// </summary>
        public override point3D[] loadCoords()
        {
            // A missing or empty variable yields null instead of an empty array.
            string str = getVarS("Punti");
            if (str == null)
                return null;
            if (str.Equals(""))
                return null;

            string[] points = str.Split(new char[] { ';' });
            // At least nine numbers, that is three points, are needed; shorter lists return null.
            if (points.Length < 9)
                return null;

            // Example: "0;0;0;1;0;0;1;1;0" splits into 9 parts, giving an array of 3 points.
            point3D[] p = new point3D[points.Length / 3];

            // pos walks the 1-based position of each x value (1, 4, 7, ...) while i counts the
            // point, so points[pos - 1], points[pos] and points[pos + 1] are x, y and z.
            for(int pos=1,i=1;pos <= points.Length;pos+=3,i++)
                p[i - 1] = new point3D(ToDouble(points[pos - 1]), ToDouble(points[pos]), ToDouble(points[pos + 1]));

            return p;
        }

        /// <summary>
        /// Writes points in the flat format loadCoords reads; nothing is written while the object
        /// has no data row or when coords is null.
        /// </summary>
        public override void saveCoords(point3D[] coords)
        {
            if (row == null)
                return;

            if (coords == null)
                return;

            // An empty array leaves this string empty, which loadCoords later reads back as null.
            string str = "";

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    str += ";";

                // Each point adds three values; the separator written before every point after the
                // first keeps the list a plain run of triples.
                str += coords[i-1].x.ToString() + ";" + coords[i-1].y.ToString() + ";" + coords[i-1].z.ToString();
            }
                

            setVar("Punti", str);
        }

        public override string getPropertyDescription(string propname, string description)
        {
            return description;
        }



        /// <summary>
        /// Creates a shape, attaches a fresh data row, applies defaults and registers it with the
        /// component, returning the new object.
        /// </summary>
        public static zenlelixForma2D add(zenlelixComponent component,int ID)
        {
            zenlelixForma2D o = new zenlelixForma2D(component);
            // The row is created before defaults and Tipo are assigned, so those writes have a row
            // to go to.
            o.createDataRow();
            o.setDefault();

            // Only a positive ID replaces the one from setDefault.
            if (ID > 0)
                o.ID = ID;

            // Uses the first shape from the typology list when that list exists and is not empty;
            // otherwise Tipo keeps _ListofForme[0].
            if (zenlelixTipologia._ListofForme2D != null)
                if (zenlelixTipologia._ListofForme2D.Length > 0)
                    o.Tipo = zenlelixTipologia._ListofForme2D[0];

            component.addNewObject(o);
            return o;
        }


        /// <summary>
        /// Builds the outline points in unit u for the current Tipo, with the bottom edge at y = 0
        /// and x growing across the width; circular shapes, and any Tipo not listed, give an empty
        /// array.
        /// </summary>
        public point2D[] getPoints(uSdM_L u)
        {
            List<point2D> points = new List<point2D>();

            if (Tipo.StartsWith("Circolare"))
            { }
            else if (Tipo.StartsWith("Rettangolare aperta"))
            {
                // Open rectangle: a U traced from the top-left, down, across and back up, with no
                // top edge.
                points.Add(new point2D( 0, getAltezza(u)));
                points.Add(new point2D( 0, 0));
                points.Add(new point2D( getLunghezza(u), 0 ));
                points.Add(new point2D( getLunghezza(u), getAltezza(u)));
            }
            else if (Tipo.StartsWith("Trapezia"))
            {
                double L = getLunghezza(u);
                double H = getAltezza(u);

                // Inclinazione is in degrees; each wall leans outward by H·tan(angle). Example:
                // L=1, H=1, 45° gives dX=1, so the points are (-1,1), (0,0), (1,0), (2,1).
                double dX = H * Math.Tan(getInclinazione() * Math.PI / 180);

                points.Add(new point2D( -dX, H));
                points.Add(new point2D( 0, 0));
                points.Add(new point2D( L, 0));
                points.Add(new point2D( L + dX, H));
            }
            else if (Tipo.Equals("Scatolare") || Tipo.Equals("Rettangolare piena"))
            {
                // Closed box whose floor dips to a midpoint low by the slope Pendenza in percent.
                // Example: B=2, Pendenza=5 gives yc = 1 × 5/100 = 0.05, so the floor runs (0,0),
                // (1,-0.05), (2,0).
                double B = getLunghezza(u);
                double yc = B / 2 * getPendenza() / 100;
                
                points.Add(new point2D( 0, 0));
                points.Add(new point2D( B / 2,-yc ));
                points.Add(new point2D( B, 0 ));
                points.Add(new point2D( B, getAltezza(u) ));
                points.Add(new point2D( 0, getAltezza(u) ));
				// Repeating the first point closes the polygon.
				points.Add(new point2D(0, 0));
            }
            else if (Tipo.Equals("Scatolare con fondello centrale") && Diametro > 0)
            {
                // Box with a half-round channel centred in the floor; this branch needs Diametro >
                // 0, and otherwise no later branch matches and the result is empty.
                double H = getAltezza(u);
                // B1 is the flat floor width on each side of the channel. Example: Lunghezza 2 m,
                // Diametro 0.5 m gives B1 = 0.75 and R = 0.25.
                double B1 = (getLunghezza(u) - getDiametro(u)) / 2;
                double BB = getDiametro(u);
                double R = BB / 2;
                // The floor falls from the wall to the channel edge by Pendenza percent over B1.
                double yc = B1 * getPendenza() / 100;

                points.Add(new point2D( 0, 0));
                points.Add(new point2D( B1, -yc));

                // Steps of 10° from 0 to 180 give 19 arc points: i=0 is the left channel edge (B1,
                // -yc), i=90 the lowest point (B1+R, -yc-R), i=180 the right edge (B1+2R, -yc).
                for (int i = 0; i <= 180; i += 10)
                {
                    double cx = R * Math.Cos(i * Math.PI / 180);
                    double cy = R * Math.Sin(i * Math.PI / 180);
                    points.Add(new point2D( B1 + (R - cx), -yc - cy));
                }

                // B1 + BB + B1 equals the full Lunghezza, so the outline returns to floor level at
                // the right wall.
                points.Add(new point2D( B1 + BB + B1, 0 ));

                points.Add(new point2D( B1 + BB + B1, H ));
                points.Add(new point2D( 0, H ));

                points.Add(new point2D( 0, 0));
            }
            else if (Tipo.Equals("Scatolare con fondello laterale") && Diametro > 0)
            {
                // Variant with the half-round channel against the left wall; here Lunghezza is the
                // full width and the slope is taken over the flat part B1 - BB.
                double B1 = getLunghezza(u);
                double H = getAltezza(u);
                double BB = getDiametro(u);
                double R = BB / 2;
                double yc = (B1 - BB) * getPendenza() / 100;

                points.Add(new point2D( 0, 0));

                // The arc runs from (0,0), through (R,-R), to (BB,0); its first point repeats the
                // start point added above.
                for (int i = 0; i <= 180; i += 10)
                {
                    double cx = R * Math.Cos(i * Math.PI / 180);
                    double cy = R * Math.Sin(i * Math.PI / 180);
                    points.Add(new point2D( R - cx, -cy));
                }

                // The right end of the floor sits at +yc, above the level of the channel edge.
                points.Add(new point2D( B1, yc ));
                points.Add(new point2D( B1, H ));
                points.Add(new point2D( 0, H ));

                points.Add(new point2D( 0, 0));
            }
            else if (Tipo.Equals("Poligonale aperta"))
            {
                // Open polyline taken straight from Punti; the same factor is passed for both
                // axes, 100 when u is cm and 1 for any other unit.
                double ff = 1;
                if (u == uSdM_L.cm)
                    ff = 100;
                points.AddRange(point2D.getList2D(Punti, ff, ff));
            }
            return points.ToArray();
        }

        public double getDiametro(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Diametro);
        }

        /// <summary>
        /// Outer diameter less two wall thicknesses. Example: 0.6 m and 3.2 mm in metres give 0.6 -
        /// 0.0064 = 0.5936.
        /// </summary>
        public double getDiametroInterno(uSdM_L u)
        {
            return getDiametro(u) - 2 * getSpessore(u); 
        }

        public double getRaggio(uSdM_L u)
        {
            return getDiametro(u) / 2;
        }

        /// <summary>
        /// Lunghezza is stored in metres and converted into u.
        /// </summary>
        public double getLunghezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Lunghezza);
        }

        /// <summary>
        /// Circular shapes have no separate width, so their width is the diameter.
        /// </summary>
        public double getLarghezza(uSdM_L u)
        {
            if (Tipo.StartsWith("Circolare"))
                return SdM.Convert(uSdM_L.m, u, Diametro);
            else
                return SdM.Convert(uSdM_L.m, u, Larghezza);
        }
        /// <summary>
        /// Height of the outline as used by getPoints: the diameter for circular shapes and the
        /// width for all others.
        /// </summary>
        public double getAltezza(uSdM_L u)
        {
            if (Tipo.StartsWith("Circolare"))
                return SdM.Convert(uSdM_L.m, u, Diametro);
            else
                return getLarghezza(u);
        }

        /// <summary>
        /// Only Circolare kinds, Ovoidale and plain Scatolare count as closed; every other Tipo,
        /// including the bottom-channel box variants and the unassigned entry, returns true.
        /// </summary>
        public bool isAperta()
        {
            if (Tipo.StartsWith("Circolare") || Tipo.Equals("Ovoidale") || Tipo.Equals("Scatolare"))
                return false;
            
            return true;
        }

        /// <summary>
        /// Inner clear height: width less two wall thicknesses, both converted into u.
        /// </summary>
        public double getAltezzaNetta(uSdM_L u)
        {
            return getLarghezza(u) - 2 * getSpessore(u);
        }

        public double getLunghezzaNetta(uSdM_L u)
        {
            return getLunghezza(u) - 2 * getSpessore(u);
        }

        /// <summary>
        /// Outer overall height: width plus two wall thicknesses.
        /// </summary>
        public double getAltezzaLorda(uSdM_L u)
        {
            return getLarghezza(u) + 2 * getSpessore(u);
        }

        public double getLunghezzaLorda(uSdM_L u)
        {
            return getLunghezza(u) + 2 * getSpessore(u);
        }

        /// <summary>
        /// Spessore is stored in millimetres, unlike the other lengths, so it is converted from mm
        /// into u.
        /// </summary>
        public double getSpessore(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.mm, u, Spessore);
        }

        /// <summary>
        /// Slope as a percentage, used raw by getPoints.
        /// </summary>
        public double getPendenza()
        {
            return Pendenza;
        }
        /// <summary>
        /// Wall angle in degrees, turned into radians inside getPoints.
        /// </summary>
        public double getInclinazione()
        { 
            return Inclinazione;
        }
        /// <summary>
        /// Parses "Tipo;value;value;..." into Tipo and the dimensions of that kind; when a kind
        /// gets fewer fields than it needs, only Tipo changes and the other dimensions keep their
        /// old values.
        /// </summary>
        public void set(string parameters)
        {
            string[] splitted = parameters.Split(new char[] { ';' });

            if (splitted != null)
            {
                // Tipo is stored first, so the branch below is chosen from the newly parsed kind.
                setVar("Tipo", splitted[0]);

                if (splitted.Length >= 2)
                {

                    // A solid circle needs only the diameter, so two fields are enough.
                    if (Tipo.Equals("Circolare piena"))
                        Diametro = ExtConvert.ToDouble(splitted[1]);
                    else if (Tipo.Equals("Rettangolare piena"))
                    {
                        // Each branch checks for its full field count before reading any value, so
                        // a short string never assigns part of a shape's dimensions.
                        if (splitted.Length >= 3)
                        {
                            Lunghezza = ExtConvert.ToDouble(splitted[1]);
                            Larghezza = ExtConvert.ToDouble(splitted[2]);
                        }
                    }
                    else if (Tipo.Equals("Circolare cava"))
                    {
                        if (splitted.Length >= 3)
                        {
                            setVar("Diametro", ExtConvert.ToDouble(splitted[1]));
                            setVar("Spessore", ExtConvert.ToDouble(splitted[2]));
                        }
                    }
                    else if (Tipo.Equals("Rettangolare cava"))
                    {
                        if (splitted.Length >= 4)
                        {
                            Lunghezza = ExtConvert.ToDouble(splitted[1]);
                            Larghezza = ExtConvert.ToDouble(splitted[2]);
                            Spessore = ExtConvert.ToDouble(splitted[3]);
                        }
                    }
                    else if (Tipo.Equals("Poligonale chiusa"))
                    { }
                    else if (Tipo.Equals("Scatolare"))
                    {
                        if (splitted.Length >= 5)
                        {
                            Lunghezza = ExtConvert.ToDouble(splitted[1]);
                            Larghezza = ExtConvert.ToDouble(splitted[2]);
                            Pendenza = ExtConvert.ToDouble(splitted[3]);
                            Spessore = ExtConvert.ToDouble(splitted[4]);
                        }
                    }
                    else if (Tipo.StartsWith("Scatolare con fondello"))
                    {
                        if (splitted.Length >= 6)
                        {
                            Lunghezza = ExtConvert.ToDouble(splitted[1]);
                            Larghezza = ExtConvert.ToDouble(splitted[2]);
                            Diametro = ExtConvert.ToDouble(splitted[3]);
                            Pendenza = ExtConvert.ToDouble(splitted[4]);
                            Spessore = ExtConvert.ToDouble(splitted[5]);
                        }
                    }
                    else if (Tipo.Equals("Ovoidale"))
                    {
                        if (splitted.Length >= 3)
                        {
                            Diametro = ExtConvert.ToDouble(splitted[1]);
                            Spessore = ExtConvert.ToDouble(splitted[2]);
                        }
                    }
                    else if (Tipo.Equals("Rettangolare aperta"))
                    {
                            if (splitted.Length >= 4)
                        {
                            Lunghezza = ExtConvert.ToDouble(splitted[1]);
                            Larghezza = ExtConvert.ToDouble(splitted[2]);
                            Spessore = ExtConvert.ToDouble(splitted[3]);
                        }
                    }
                    else if (Tipo.Equals("Trapezia"))
                    {
                        if (splitted.Length >= 5)
                        {
                            Lunghezza = ExtConvert.ToDouble(splitted[1]);
                            Larghezza = ExtConvert.ToDouble(splitted[2]);
                            Inclinazione = ExtConvert.ToDouble(splitted[3]);
                            Spessore = ExtConvert.ToDouble(splitted[4]);
                        }
                    }
					else if (Tipo.Equals("Poligonale aperta"))
                    {
                        // Open polyline format "Poligonale aperta;x,y#x,y#...;spessore": the
                        // second field holds the points, the third the thickness.
                        if (splitted.Length >= 3)
                        {
                            string pts = splitted[1];
                            Spessore = ExtConvert.ToDouble(splitted[2]);


                            List<point3D> L = new List<point3D>();

                            // Points are separated by '#', and the two coordinates of each point
                            // by ','.
                            string[] points = pts.Split(new char[] {'#'});
                            if(points != null)
                            {
                                if(points.Length > 0)
                                {
                                    foreach(string p in points)
                                    {
                                        string[] coord = p.Split(new char[] {','});
                                        if (coord != null)
                                        {
                                            // Only entries with exactly two coordinates become
                                            // points, with z set to 0; any other entry is skipped.
                                            // Example: "1,-1#1.5,-1.5" gives two points.
                                            if (coord.Length == 2)
                                                L.Add(new point3D(ExtConvert.ToDouble(coord[0]), ExtConvert.ToDouble(coord[1]), 0));
                                        }
                                    }
                                }
                            }

                            // Writing Punti goes through saveCoords, which stores the points as
                            // the flat x;y;z list.
                            Punti = L.ToArray();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Returns a default parameter string for the given kind in the format set reads; an
        /// unknown kind falls back to a hollow circle.
        /// </summary>
        public static string get(string Tipo)
        {

            // Example: "Trapezia" gives "Trapezia;1;1;45;0", which set reads as length 1, width 1,
            // 45° and thickness 0.
            if (Tipo.Equals("Circolare piena"))
                return Tipo + ";1";
            else if (Tipo.Equals("Rettangolare piena"))
                return Tipo + ";1;1";
            else if (Tipo.Equals("Circolare cava"))
                return Tipo + ";1;0";
            else if (Tipo.Equals("Rettangolare cava"))
                return Tipo + ";1;1;0";
            else if (Tipo.Equals("Poligonale chiusa"))
                return Tipo;
            else if(Tipo.Equals("Scatolare"))
                return Tipo + ";1;1;0;0";
            else if(Tipo.StartsWith("Scatolare con fondello"))
                return Tipo + ";1;1;0.5;0;0";
            else if (Tipo.Equals("Ovoidale"))
                return Tipo + ";1;0";
            else if (Tipo.Equals("Rettangolare aperta"))
                return Tipo + ";1;1;0";
            else if (Tipo.Equals("Trapezia"))
                return Tipo + ";1;1;45;0";
            else if (Tipo.Equals("Poligonale aperta"))//Poligonale;1,-1#1.5,-1.5#2.4,0.5;0
                return Tipo;
			else
                return "Circolare cava;1;0";
        }

        /// <summary>
        /// Writes the current values in the field order set expects, so passing the result to set
        /// restores the same dimensions; Tipo values with no branch return a fixed hollow-circle
        /// string.
        /// </summary>
        public string get()
        {
            // The first length is written with 4 decimals in most branches; the other values use
            // ExtConvert's default formatting.
            if (Tipo.Equals("Circolare piena"))
                return Tipo + ";" + ExtConvert.ToString(Diametro,4); 
            else if (Tipo.Equals("Rettangolare piena"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza, 4) + ";" + ExtConvert.ToString(Larghezza);
            else if (Tipo.Equals("Circolare cava"))
                return Tipo + ";" + ExtConvert.ToString(Diametro,4) + ";" + ExtConvert.ToString(Spessore);
            else if (Tipo.Equals("Rettangolare cava"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Spessore);
            else if (Tipo.Equals("Poligonale chiusa"))
                return Tipo;
            else if(Tipo.Equals("Scatolare"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza,4) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Pendenza) + ";" + ExtConvert.ToString(Spessore);
            else if(Tipo.StartsWith("Scatolare con fondello"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza,4) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Diametro) + ";" + ExtConvert.ToString(Pendenza) + ";" + ExtConvert.ToString(Spessore);
            else if (Tipo.Equals("Ovoidale"))
                return Tipo + ";" + ExtConvert.ToString(Diametro,4) + ";" + ExtConvert.ToString(Spessore);
            else if (Tipo.Equals("Rettangolare aperta"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza,4) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Spessore);
            else if (Tipo.Equals("Trapezia"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza,4) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Inclinazione) + ";" + ExtConvert.ToString(Spessore);
            else if (Tipo.Equals("Poligonale aperta"))
                return Tipo;//Poligonale;1,-1#1.5,-1.5#2.4,0.5;0
			else
                return "Circolare cava;0.6;0.0032";
        }

        /// <summary>
        /// Offers no action commands for this object.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> l = new Dictionary<string, zenlelixActionCommand>(); 

            return l;
        }

        /// <summary>
        /// Tipo drives every branch in this class; reading it falls back to _ListofForme[0], and
        /// the converter limits grid choices to that list.
        /// </summary>
        [Description("Tipo di geometria della forma")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofForme[0]); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Length in metres, shown in feet in the other unit system per SdMAttribute.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Lunghezza")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(4)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Larghezza")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(4)]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro")]
        [Description("Diametro esterno")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(4)]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }

        /// <summary>
        /// Thickness is kept in millimetres, which is why getSpessore converts from mm and not from
        /// m.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Spessore")]
        [Category("C) Geometria")]
        [DecimalAttribute(2)]
        public double Spessore
        {
            get { return getVarD("Spessore"); }
            set { setVar("Spessore", value); }
        }

        /// <summary>
        /// Slope in percent, used without unit conversion.
        /// </summary>
        [WDescription("Pendenza %")]
        [Category("C) Geometria")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        /// <summary>
        /// Angle in degrees, used by the Trapezia outline.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [WDescription("Inclinazione")]
        [Category("C) Geometria")]
        public double Inclinazione
        {
            get { return getVarD("Inclinazione"); }
            set { setVar("Inclinazione", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Editor(typeof(pellelixCoordsEditor), typeof(UITypeEditor))]
        [Description("Punti")]
        [Category("C) Geometria")]
        [DecimalAttribute(4)]
        public point3D[] Punti
        {
            // Each read parses the stored string again through loadCoords, so it may return null
            // and gives a new array each time; changing that array alone does not update the
            // stored points.
            get { return loadCoords(); }
            set { saveCoords(value); }
        }

        /// <summary>
        /// Turns Tipo into a drop-down in the property grid, fed by _ListofForme.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive values stop free text, so only listed shapes can be chosen in the grid.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Tipo property gets a list; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(zenlelixForma2D._ListofForme);
                else
                    return null;
            }
        }

    }



}
