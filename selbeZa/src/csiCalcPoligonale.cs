/*
 * Computes coordinates along a chain of points that starts at the known pair A, P1 and ends at the
 * known pair Pn, B, with the interior vertices named in Vertici. When a CAD view is associated,
 * init can fill the names and fixed coordinates from the current selection and prefill Lati and
 * Angoli with distances and angles measured between existing topographic points. recalc parses
 * Lati and Angoli, passes them with the four fixed points to Topo.calcPoligonaleApertaVincolata,
 * stores the three closure errors and saves the computed points. The computed points are kept in
 * the "tCoordinate" string and cached in tCoords. Draw rebuilds or moves the topographic points
 * from these values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcPoligonale : csiCalcObject
    {
        /// <summary>
        /// Cache of the computed points. loadTCoords returns it once it is set, and saveTCoords
        /// replaces it.
        /// </summary>
        public tPoint[] tCoords;
        /// <summary>
        /// point3D copy of tCoords, rebuilt by loadCoords. Draw then rescales its entries in place.
        /// </summary>
        public point3D[] coords;

        private const String catVerticeA = "B) Vertice A";
        private const String catVerticeP1 = "C) Vertice P1";
        private const String catVerticePn = "D) Vertice Pn";
        private const String catVerticeB = "E) Vertice B";
        private const String catVertici = "F) Vertici interni incogniti";
        private const String catLetture = "G) Letture";
        private const String catRisultati = "H) Risultati";
        

        public csiCalcPoligonale(csiComponent component) : base(component) { }
        public csiCalcPoligonale(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();

            // Selection import happens only when the component has a CAD view for this type and
            // some objects are selected.
            if (component.getAssociateCADView(csiType()) != null)
            {
                int nSel = component.getCountSelection("c$");

                if (nSel > 0)
                {
                    csiObject[] objs = component.getSelectionObjects("c$", csiPuntoTopografico.CSI_TYPE);

                    if (objs != null)
                    {
                        Vertici = "";
                        // Selection order decides each role: the first object is A, the second P1,
                        // the one before last Pn, the last B, and the rest are interior names
                        // joined by spaces. With five objects, the third becomes the only interior
                        // vertex. With three, the second is taken as P1 before the Pn test, so Pn
                        // is left unset.
                        for (int ii = 1; ii <= objs.Length; ii++)
                        {
                            // A non-topographic object stops the import at once. Names already
                            // assigned stay, and Lati and Angoli are not rebuilt.
                            if (objs[ii - 1].csiType() != csiPuntoTopografico.CSI_TYPE) return; // non è un punto topografico
                            String name = objs[ii - 1].getVarS("Nome");
                            csiPuntoTopografico pt = csiPuntoTopografico.find(component, name);

                            if (ii == 1)
                                NomeA = name;
                            else if (ii == 2)
                                NomeP1 = name;
                            else if (ii == objs.Length - 1)
                                NomePn = name;
                            else if (ii == objs.Length)
                                NomeB = name;
                            else
                            {
                                if (!Vertici.Equals("")) Vertici += " ";
                                Vertici += name;
                            }

                            // Only the four fixed points copy coordinates (X to Est, Y to Nord).
                            // Interior vertices keep just their names.
                            if (pt != null)
                            {
                                if (ii == 1)
                                {
                                    EstA = pt.X;
                                    NordA = pt.Y;
                                }
                                else if (ii == 2)
                                {
                                    EstP1 = pt.X;
                                    NordP1 = pt.Y;
                                }
                                else if (ii == objs.Length - 1)
                                {
                                    EstPn = pt.X;
                                    NordPn = pt.Y;
                                }
                                else if (ii == objs.Length)
                                {
                                    EstB = pt.X;
                                    NordB = pt.Y;
                                }
                            }
                        }

                        Lati = "";
                        // Builds a space-separated list of measured side lengths with up to two
                        // decimals. This is the format recalc parses back.
                        for (int ii = 1; ii <= nLati; ii++) if (ii == 1) Lati = getDistLato(ii).ToString("0.##"); else Lati = Lati + " " + getDistLato(ii).ToString("0.##");

                        Angoli = "";
                        // Angles come from getAngoloVertice in gon, the unit recalc assumes when
                        // it parses Angoli.
                        for (int ii = 1; ii <= nAngoli; ii++) if (ii == 1) Angoli = getAngoloVertice(ii).ToString("0.##"); else Angoli = Angoli + " " + getAngoloVertice(ii).ToString("0.##");
                    }
                }
            }

        }
        public override int getIcon(int mode) { return 1138; }
        public override String objectName() { return "CalcPoligonale"; }
        public override int csiType() { return 3299; }
        public override point3D[] loadCoords(int drawmode)
        {
            // Returns null when no points are stored. Otherwise each tPoint becomes a point3D with
            // the same x, y and z.
            tCoords = loadTCoords();
            if (tCoords == null) return null;
            coords = new point3D[tCoords.Length];
            for (int ii = 1; ii <= tCoords.Length; ii++) coords[ii - 1] = new point3D(tCoords[ii - 1].x, tCoords[ii - 1].y, tCoords[ii - 1].z);
            return coords;
        }

        /// <summary>
        /// Parses "tCoordinate" as a semicolon list of x;y;z triples, each value rounded to two
        /// decimals. For example, "1;2;3;4;5;6" gives two points. Fewer than six fields, meaning
        /// less than two points, gives null. An empty or missing string returns the cache, which is
        /// null at that point.
        /// </summary>
        public tPoint[] loadTCoords()
        {
            if (tCoords != null) return tCoords;

            String[] field;
            String coordsString = getVarS("tCoordinate");

            if (coordsString == null) return tCoords;
            else if (coordsString.Equals("")) return tCoords;

            field = coordsString.Split(';');
            if (field.Length < 6) return null;

            tCoords = new tPoint[field.Length / 3];

            for (int ii = 1, jj = 1; ii <= field.Length; ii += 3, jj++)
            {
                tCoords[jj - 1] = new tPoint(Math.Round(Convert.ToDouble(field[ii - 1]), 2), Math.Round(Convert.ToDouble(field[ii]), 2), Math.Round(Convert.ToDouble(field[ii + 1]), 2));
            }

            return tCoords;
        }
        
        /// <summary>
        /// Writes the points in the same x;y;z triple layout loadTCoords reads, then replaces the
        /// cache so later reads skip parsing. Does nothing when row is null.
        /// </summary>
        public void saveTCoords(tPoint[] tCoords)
        {
            if (row == null) return;

            String coords = "";
            for (int ii = 1; ii <= tCoords.Length; ii++)
            {
                if (ii > 1) coords += ";";
                // The separator is ';', so a decimal comma produced by ToString in some cultures
                // does not clash with it.
                coords += tCoords[ii - 1].x.ToString() + ";" + tCoords[ii - 1].y.ToString() + ";" + tCoords[ii - 1].z.ToString();
            }
            setVar("tCoordinate", coords);
            this.tCoords = tCoords;
        }

        /// <summary>
        /// Restituisce la lista dei comandi oggetto per IsExecuteAvailable o per funzionalità di ExecuteAction
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> lActions = base.getCommands();
            if (lActions == null) lActions = new Dictionary<string, csiActionCommand>();

            // "Disegna" is offered only when a CAD view for this type is associated. It is keyed
            // by its title and numbered after the commands the base class returns.
            if (component.getAssociateCADView(csiType()) != null)
            {
                // DISEGNA
                csiActionCommand cmd04 = new csiActionCommand(component, this);
                cmd04.bSend2obj = true;
                cmd04.cmd = lActions.Count + 1;
                cmd04.icon = 1058;
                cmd04.ot_type = csiType();
                cmd04.title = "Disegna";
                cmd04.bDataEditView = true;
                cmd04.bDataListView = true;
                lActions.Add(cmd04.title, cmd04);
            }

            return lActions;
        }


        /// <summary>
        /// Permette di eseguire una azione da parte dell'oggetto
        /// </summary>
        /// <param name="sender">Chi chiama la funzione</param>
        /// <param name="action">Codice comando</param>
        /// <param name="param1">eventuale primo parametro</param>
        /// <param name="param2">eventuale secondo parametro</param>
        /// <param name="param3">eventuale terzo parametro</param>
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {

            // Maps the numeric action back to its command title through the same dictionary
            // getCommands builds.
            String actionName = component.getCommandKey(getCommands(), action);

            if (actionName.Equals("Aggiorna"))
            {
            }

            else if (actionName.Equals("Disegna"))
            {
                Draw(component.getAssociateCADView(csiType()));
                return true;
            }

            // Every action not handled above, "Aggiorna" included, goes to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Esegue il ricalcolo degli elementi dell'oggetto a seguito di una modifica proveniente dall'esterno
        /// </summary>
        /// <param name="name">Reference dell'attributo modificato</param>
        public override Boolean recalc(String name)
        {

            // Stato is reset first, so any early return below leaves "Calcolo non eseguito" or a
            // specific input error.
            setVar("Stato", "Calcolo non eseguito");
            if (name.Equals("@create")) return true;

            String sData = Lati;
            sData = sData.Replace("\r\n", " ");
            sData = sData.Replace("  ", " ");
            // Line breaks become spaces and empty entries are dropped, so sides may be separated
            // by spaces, commas, semicolons or new lines. For example, Vertici "P2 P3" gives nLati
            // 3, so exactly three values are needed.
            String[] field = sData.Split(new char[] { ' ', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (field == null || !(field.Length == nLati))
            {
                setVar("Stato", "Misure degli lati non corretto");
                return true;
            }

            List<double> lati = new List<double>();
            double d;
            for (int ii = 1; ii <= nLati; ii++)
            {
                if (!double.TryParse(field[ii - 1], out d))
                {
                    setVar("Stato", "Misure degli lati non corretto");
                    return true;
                }
                lati.Add(d);
            }


            tAngle.b0200 = false;
            sData = Angoli;
            sData = sData.Replace("\r\n", " ");
            sData = sData.Replace("  ", " ");
            // Same parsing as for the sides. With Vertici "P2 P3", nAngoli is 4, so exactly four
            // readings are needed.
            field = sData.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (field == null || !(field.Length == nAngoli))
            {
                setVar("Stato", "Misure degli angoli non corrette");
                return true;
            }

            List<tAngle> angoli = new List<tAngle>();
            for (int ii = 1; ii <= nAngoli; ii++)
            {
                if (!double.TryParse(field[ii - 1], out d))
                {
                    setVar("Stato", "Misure degli angoli non corrette");
                    return true;
                }
                // Each reading is taken as centesimal (gon), matching what getAngoloVertice
                // produces.
                angoli.Add(new tAngle(d, mAngle.cent));
            }

            tPoint vA = new tPoint(EstA, NordA);
            tPoint vB = new tPoint(EstP1, NordP1);
            tPoint vC = new tPoint(EstPn, NordPn);
            tPoint vD = new tPoint(EstB, NordB);

            double[] cp = null;
            // The points go in as start pair A, P1 and end pair Pn, B. cp returns the angular
            // error and the x and y closure errors in that order.
            tPoint[] tCoord = Topo.calcPoligonaleApertaVincolata(vA, vB, angoli, lati, vC, vD, ref cp);

            ea = cp[0];
            ex = cp[1];
            ey = cp[2];

            saveTCoords(tCoord);

            setVar("Stato", "Calcolo eseguito con successo");
            return true;
        }

        /// <summary>
        /// Splits on spaces, commas and semicolons and drops empty entries, so "P2,,P3" counts as 2
        /// and an empty string as 0.
        /// </summary>
        public int getNumVerticiInterni()
        {
            String[] field = Vertici.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (field == null) return 0;
            else return field.Length;
        }

        /// <summary>
        /// Side i runs P1 to first interior for i 1, interior i-1 to interior i in between, and
        /// last interior to Pn for i equal to nLati. With "P2 P3": P1-P2, P2-P3, P3-Pn. Returns 0
        /// if any named point is not found.
        /// </summary>
        public double getDistLato(int i)
        {
            csiPuntoTopografico vA = null;
            csiPuntoTopografico vB = null;
            csiPuntoTopografico vC = null;
            csiPuntoTopografico vD = null;

            // Splits on single spaces only. If that count differs from getNumVerticiInterni
            // (commas, doubled spaces, or an empty Vertici giving one empty entry), the length
            // check fails and 0 is returned.
            String[] vertici = Vertici.Split(' ');
            double dist = 0;
            if (vertici == null || !(vertici.Length == nLati - 1)) return dist;

            if (i == 1)
            {
                vA = csiPuntoTopografico.find(component, NomeP1);
                vB = csiPuntoTopografico.find(component, vertici[0]);
                if (vA != null && vB != null) dist = geometry.getDist(vA.getPoint(0), vB.getPoint(0), true);
            }
            else if (i == nLati)
            {
                vB = csiPuntoTopografico.find(component, vertici[vertici.Length - 1]);
                vD = csiPuntoTopografico.find(component, NomePn);
                if (vB != null && vD != null) dist = geometry.getDist(vB.getPoint(0), vD.getPoint(0), true);
            }
            else if (i > 1 && i < nLati)
            {
                vB = csiPuntoTopografico.find(component, vertici[i - 2]);
                vC = csiPuntoTopografico.find(component, vertici[i - 1]);
                if (vB != null && vC != null) dist = geometry.getDist(vB.getPoint(0), vC.getPoint(0), true);
            }

            return dist;
        }


        /// <summary>
        /// Angle i is measured at P1 (A, P1, first interior) for i 1, and at Pn (last interior, Pn,
        /// B) for the last i. Each angle in between is at an interior vertex, between its
        /// neighbours. With "P2 P3", angle 2 is P1-P2-P3 and angle 3 is P2-P3-Pn. Returns 0 for
        /// missing points or mismatched counts.
        /// </summary>
        public double getAngoloVertice(int i)
        {
            csiPuntoTopografico vA = null;
            csiPuntoTopografico vB = null;
            csiPuntoTopografico vC = null;
            csiPuntoTopografico vD = null;
            csiPuntoTopografico vE = null;
            csiPuntoTopografico vF = null;
            csiPuntoTopografico vG = null;

            String[] vertici = Vertici.Split(' ');
            double angolo = 0;
            if (vertici == null || !(vertici.Length == nLati - 1)) return angolo;

            if (i == 1)
            {
                vA = csiPuntoTopografico.find(component, NomeA);
                vB = csiPuntoTopografico.find(component, NomeP1);
                vC = csiPuntoTopografico.find(component, vertici[0]);
                if (vA != null && vB != null && vC != null) angolo = geometry.getVertexAngleRAD(vA.getPoint(0), vB.getPoint(0), vC.getPoint(0));
            }
            else if (i == nAngoli)
            {
                vC = csiPuntoTopografico.find(component, vertici[vertici.Length - 1]);
                vF = csiPuntoTopografico.find(component, NomePn);
                vG = csiPuntoTopografico.find(component, NomeB);
                if (vC != null && vF != null && vG != null) angolo = geometry.getVertexAngleRAD(vC.getPoint(0), vF.getPoint(0), vG.getPoint(0));
            }
            else if (i == 2)
            {
                vB = csiPuntoTopografico.find(component, NomeP1);
                vC = csiPuntoTopografico.find(component, vertici[i - 2]);
                // With a single interior vertex there is no vertici[1], so Pn is the far
                // neighbour. For "P2", angle 2 is P1-P2-Pn.
                if (i - 1 < vertici.Length) vD = csiPuntoTopografico.find(component, vertici[i - 1]); else vD = csiPuntoTopografico.find(component, NomePn);
                if (vB != null && vC != null && vD != null) angolo = geometry.getVertexAngleRAD(vB.getPoint(0), vC.getPoint(0), vD.getPoint(0));
            }
            else if (i > 1 && i == nAngoli - 1)
            {
                vC = csiPuntoTopografico.find(component, vertici[i - 3]);
                vD = csiPuntoTopografico.find(component, vertici[i - 2]);
                vE = csiPuntoTopografico.find(component, NomePn);
                if (vC != null && vD != null && vE != null) angolo = geometry.getVertexAngleRAD(vC.getPoint(0), vD.getPoint(0), vE.getPoint(0));
            }
            else if (i > 1 && i < nAngoli)
            {
                vC = csiPuntoTopografico.find(component, vertici[i - 3]);
                vD = csiPuntoTopografico.find(component, vertici[i - 2]);
                if (i - 1 < vertici.Length) vE = csiPuntoTopografico.find(component, vertici[i - 1]); else vE = csiPuntoTopografico.find(component, NomePn);
                if (vC != null && vD != null && vE != null) angolo = geometry.getVertexAngleRAD(vC.getPoint(0), vD.getPoint(0), vE.getPoint(0));
            }
            // Radians to gon. For example, π/2 gives 100.
            angolo = angolo * 200 / Math.PI;
            return angolo;
        }

        public void Draw(IEdsCADView cadView)
        {
            if (cadView != null)
            {
                coords = loadCoords(0);
                // At least five points are needed. Points are multiplied by 100 here, and interior
                // positions are divided by 100 again before use.
                if (coords == null || coords.Length < 5) return;

                for (int ii = 1; ii <= coords.Length; ii++) coords[ii - 1] = coords[ii - 1].toScale(100);

                point3D[] crds = new point3D[coords.Length - 2];
                // crds drops the first and last computed points.
                for (int ii = 2; ii < coords.Length; ii++) crds[ii - 2] = coords[ii - 1];

                // Each fixed point is looked up by name and created if missing, otherwise moved.
                // Its position comes from the Est/Nord inputs, not from the computed coordinates.
                csiPuntoTopografico pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeA);
                if (pt == null)
                {
                    pt = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
                    pt.Nome = NomeA;
                }
                else
                {
                    pt.X = EstA;
                    pt.Y = NordA;
                }
                pt.redraw(cadView.getCsiDrawMode());

                pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeB);
                if (pt == null)
                {
                    pt = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                    pt.Nome = NomeB;
                }
                else
                {
                    pt.X = EstB;
                    pt.Y = NordB;
                }
                pt.redraw(cadView.getCsiDrawMode());

                pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeP1);
                if (pt == null)
                {
                    pt = csiPuntoTopografico.add(component, "", new point3D(EstP1, NordP1, 0));
                    pt.Nome = NomeP1;
                }
                else
                {
                    pt.X = EstP1;
                    pt.Y = NordP1;
                }
                pt.redraw(cadView.getCsiDrawMode());

                pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomePn);
                if (pt == null)
                {
                    pt = csiPuntoTopografico.add(component, "", new point3D(EstPn, NordPn, 0));
                    pt.Nome = NomePn;
                }
                else
                {
                    pt.X = EstPn;
                    pt.Y = NordPn;
                }
                pt.redraw(cadView.getCsiDrawMode());

                // Splits on spaces, commas and semicolons but keeps empty entries. The count must
                // equal crds.Length - 2, so there are four more computed points than interior
                // names. crds[ii] for ii 1..n then skips the first entry of crds.
                String[] vert = Vertici.Split(' ', ';', ',');

                if (vert != null && vert.Length == crds.Length - 2)
                {
                    for (int ii = 1; ii <= vert.Length; ii++)
                    {
                        point3D pc = crds[ii].toScale(0.01);
                        pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", vert[ii - 1]);
                        if (pt == null)
                        {
                            pt = csiPuntoTopografico.add(component, "", new point3D(pc.x, pc.y, 0));
                            pt.Nome = vert[ii - 1];
                        }
                        else
                        {
                            pt.X = pc.x;
                            pt.Y = pc.y;
                        }
                        pt.redraw(cadView.getCsiDrawMode());
                    }
                }
            }
        }

        //------------------------------------------------------------------------------------------
        // Vertice A
        //------------------------------------------------------------------------------------------
        [DisplayName("Nome"), Description("Nome del vertice A"), Category(catVerticeA)]
        public String NomeA { get { return getVarS("NomeA"); } set { setVar("NomeA", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X"), Description("Coordinata Est/X del vertice A"), Category(catVerticeA)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstA { get { return getVarD("EstA"); } set { setVar("EstA", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice A"), Category(catVerticeA)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordA { get { return getVarD("NordA"); } set { setVar("NordA", value); } }

        //------------------------------------------------------------------------------------------
        // Vertice P1
        //------------------------------------------------------------------------------------------
        [DisplayName("Nome"), Description("Nome del vertice P1"), Category(catVerticeP1)]
        public String NomeP1 { get { return getVarS("NomeP1"); } set { setVar("NomeP1", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X"), Description("Coordinata Est/X del vertice P1"), Category(catVerticeP1)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstP1 { get { return getVarD("EstP1"); } set { setVar("EstP1", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice P1"), Category(catVerticeP1)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordP1 { get { return getVarD("NordP1"); } set { setVar("NordP1", value); } }

        //------------------------------------------------------------------------------------------
        // Vertice Pn
        //------------------------------------------------------------------------------------------
        [DisplayName("Nome"), Description("Nome del vertice Pn"), Category(catVerticePn)]
        public String NomePn { get { return getVarS("NomePn"); } set { setVar("NomePn", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X"), Description("Coordinata Est/X del vertice Pn"), Category(catVerticePn)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstPn { get { return getVarD("EstPn"); } set { setVar("EstPn", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice Pn"), Category(catVerticePn)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordPn { get { return getVarD("NordPn"); } set { setVar("NordPn", value); } }


        //------------------------------------------------------------------------------------------
        // Vertice B
        //------------------------------------------------------------------------------------------
        [DisplayName("Nome"), Description("Nome del vertice B"), Category(catVerticeB)]
        public String NomeB { get { return getVarS("NomeB"); } set { setVar("NomeB", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X"), Description("Coordinata Est/X del vertice B"), Category(catVerticeB)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstB { get { return getVarD("EstB"); } set { setVar("EstB", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice B"), Category(catVerticeB)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordB { get { return getVarD("NordB"); } set { setVar("NordB", value); } }

        //------------------------------------------------------------------------------------------
        // Vertici
        //------------------------------------------------------------------------------------------
        [DisplayName("Vertici interni"), Description("Elenco nomi dei vertici separati da spazio. Devono essere N-2.\nEs: P2 P3 P4 P5"), Category(catVertici)]
        public String Vertici { get { return getVarS("Vertici"); } set { setVar("Vertici", value); } }

        //------------------------------------------------------------------------------------------
        // Misure
        //------------------------------------------------------------------------------------------
        [DisplayName("Misure dei lati"), Description("Numero di lati misurati"), Category(catLetture)]
        public int nLati
        {
            // n interior vertices lie between P1 and Pn, giving n+1 sides. For example, "P2 P3"
            // gives 3.
            get
            {
                // i vertici sono N -2 
                int n = getNumVerticiInterni();
                return n + 1;
            }
        }

        [DisplayName("Misure degli angoli"), Description("Numero di angoli misurati"), Category(catLetture)]
        public int nAngoli
        {
            get
            {
                int n = getNumVerticiInterni();
                // Adds one angle for each interior vertex plus the angles at P1 and Pn. For
                // example, "P2 P3" gives 4.
                return n + 2;
            }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Lati misurati"), Description("Misure dei lati separati da spazio. Devono essere pari a N-1"), Category(catLetture)]
        public String Lati { get { return getVarS("Lati"); } set { setVar("Lati", value); } }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Angoli misurati"), Description("Letture degli angoli separati da spazio. Devono essere pari a N"), Category(catLetture)]
        public String Angoli { get { return getVarS("Angoli"); } set { setVar("Angoli", value); } }

        //------------------------------------------------------------------------------------------
        // Risultati
        //------------------------------------------------------------------------------------------
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Errore angolare"), Description("Errore di chiusura angolare"), Category(catRisultati)]
        [Decimal(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ea { get { return getVarD("ea"); } set { setVar("ea", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Errore di chiusura laterale (x)"), Description("Errore di chiusura laterale"), Category(catRisultati)]
        [Decimal(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ex { get { return getVarD("ex"); } set { setVar("ex", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Errore di chiusura laterale (y)"), Description("Errore di chiusura laterale"), Category(catRisultati)]
        [Decimal(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ey { get { return getVarD("ey"); } set { setVar("ey", value); } }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Coordinate"), Description("Coordinate"), Category(catRisultati)]
        public tPoint[] tCoordinate { get { return loadTCoords(); } }

        [DisplayName("Stato del calcolo"), Description("Descrive lo stato del calcolo o evidenzia problemi di input"), Category(catRisultati)]
        public string Stato { get { return getVarS("Stato"); } }
    }
}
