/*
 * Models an open traverse tied to known points, with A and P1 at the start, Pn and B at the end,
 * and named interior vertices between P1 and Pn. Every input and result lives in the object's
 * variables through getVar/setVar and is exposed as a property-grid property. init can fill names,
 * coordinates and reference side and angle values from the current CAD selection of type-523
 * points. recalc parses the Lati and Angoli text, checks the counts against the interior vertex
 * count, passes everything to Topo.calcPoligonaleApertaVincolata, and stores the closure errors
 * and computed coordinates. Draw then creates or moves the point objects in the CAD view from the
 * stored and computed coordinates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml.Serialization;
using selviRen;
using selneNor.core;

namespace selneNor
{
    public class selviRenPoligonale : selviRenObject
    {
        /// <summary>
        /// The letter prefixes put the categories in order, from vertex A through to the results,
        /// when they are listed alphabetically.
        /// </summary>
        private const string catVerticeA = "B) Vertice A";
        private const string catVerticeP1 = "C) Vertice P1";
        private const string catVerticePn = "D) Vertice Pn";
        private const string catVerticeB = "E) Vertice B";
        private const string catVertici = "F) Vertici interni incogniti";
        private const string catLetture = "G) Letture";
        private const string catRisultati = "H) Risultati";

        /// <summary>
        /// Cached parse of the tCoordinate variable; once it is set, loadTCoords returns it without
        /// rereading, and saveTCoords replaces it.
        /// </summary>
        public selviRen.tPoint[] tCoords;
        /// <summary>
        /// point3D form of tCoords built by loadCoords; Draw rescales its entries in place.
        /// </summary>
        public point3D[] coords;

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so nothing is read from the
        /// selection.
        /// </summary>
        public selviRenPoligonale(csiComponent component) : base(component, 0) { }
        public selviRenPoligonale(csiComponent component, int index) : base(component,index) 
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Filling from the selection needs a CAD view tied to this type and at least one
            // object selected under "c$".
            if (Object.Equals(component.getAssociateCADView(csiType()), null)) return;

            int iSelection = component.getCountSelection("c$");
            if (iSelection <= 0) return;

            csiObject[] pSelection = component.getSelectionObjects("c$", 523);
            if (Object.Equals(pSelection, null)) return;

            // Vertici is cleared before the loop, so a non-523 object met part way through leaves
            // only the roles filled up to that point.
            Vertici = "";
            for (int iPoint = 1; iPoint <= pSelection.Length; iPoint++)
            {
                if (pSelection[iPoint - 1].csiType() != 523) return;

                string varName = pSelection[iPoint - 1].getVarS("Nome");

                csiPuntoTopografico pPnt = csiPuntoTopografico.find(component, varName);

                // Roles follow selection order and are tested in this order: first is A, second
                // P1, second-to-last Pn, last B, and the rest are interior. With five points this
                // gives A, P1, one interior, Pn, B. With three points the second stays P1 and the
                // third becomes B, so Pn is not set.
                if (iPoint == 1)
                    NomeA = varName;
                else if (iPoint == 2)
                    NomeP1 = varName;
                else if (iPoint == pSelection.Length - 1)
                    NomePn = varName;
                else if (iPoint == pSelection.Length)
                    NomeB = varName;
                else
                {
                    if (!Vertici.Equals("")) Vertici += " ";
                    Vertici += varName;
                }

                // Coordinates are copied only for names that match an existing point; otherwise
                // the stored Est/Nord values stay as they were.
                if (!Object.Equals(pPnt, null))
                {
                    if (iPoint == 1)
                    {
                        EstA = pPnt.X;
                        NordA = pPnt.Y;
                    }
                    else if (iPoint == 2)
                    {
                        EstP1 = pPnt.X;
                        NordP1 = pPnt.Y;
                    }
                    else if (iPoint == pSelection.Length - 1)
                    {
                        EstPn = pPnt.X;
                        NordPn = pPnt.Y;
                    }
                    else if (iPoint == pSelection.Length)
                    {
                        EstB = pPnt.X;
                        NordB = pPnt.Y;
                    }
                }
            }

            // Lati and Angoli are prefilled with the distances and angles measured between the
            // named points. Each holds one value per side or per angle, with up to two decimals,
            // separated by spaces so recalc can read them back.
            Lati = "";
            for(int i = 1; i <= nLati; i++)
                if(i == 1)
                    Lati = getDistLato(i).ToString("0.##");
                else
                    Lati += " "+getDistLato(i).ToString("0.##");

            Angoli = "";
            for (int i = 1; i <= nAngoli; i++)
                if(i == 1)
                    Angoli = getAngoloVertice(i).ToString("0.##");
                else
                    Angoli += " "+getAngoloVertice(i).ToString("0.##");
        }

        public override int getIcon(int mode)
        {
            return (int)csiComponent.tCSIFont.ICON_CALC;
        }

        public override string objectName()
        {
            return "CalcPoligonale";
        }

        public override int csiType()
        {
            return 3299;
        }

        /// <summary>
        /// Returns null when there are no stored coordinates; otherwise it builds a new coords
        /// array with one point3D per tPoint.
        /// </summary>
        public override point3D[] loadCoords()
        {
            tCoords = loadTCoords();
            if (Object.Equals(tCoords, null)) return null;

            coords = new point3D[tCoords.Length];

            for (int i = 1; i <= tCoords.Length; i++)
                coords[i - 1] = new point3D(tCoords[i - 1].x,tCoords[i - 1].y,tCoords[i - 1].z);

            return coords;
        }

        public tPoint[] loadTCoords()
        {
            // The cache takes precedence over the variable, so after the first load a change to
            // tCoordinate made without saveTCoords is not seen.
            if (!Object.Equals(tCoords, null)) return tCoords;

            string sCoords = this.getVarS("tCoordinate");
            // With no stored text, tCoords is still null at this point, so null is returned.
            if (Object.Equals(sCoords, null)) return tCoords;
            if (sCoords.Equals("")) return tCoords;

            // Coordinates are stored as a flat x;y;z list, and fewer than six values (under two
            // points) gives null. Example: "1;2;0;4;6;0" yields (1,2,0) and (4,6,0), with each
            // value rounded to two decimals.
            string[] v = sCoords.Split(new char[] { ';' });
            if (v.Length < 6) return null;
            
            tCoords = new tPoint[v.Length / 3];

            for (int i = 1, j = 1; i <= v.Length; i += 3, j++)
                tCoords[j - 1] = new tPoint(Math.Round(Convert.ToDouble(v[i - 1]), 2), Math.Round(Convert.ToDouble(v[i]), 2), Math.Round(Convert.ToDouble(v[i + 1]), 2));

            return tCoords;
        }

        public void saveTCoords(tPoint[] tCoords)
        {
            // While row is null nothing is stored, and the cache is not updated either.
            if (Object.Equals(row, null)) return;

            string sCoords = "";

            // Writes the same flat x;y;z form, separated by ';', that loadTCoords parses; numbers
            // are formatted with the current culture.
            for (int i = 1; i <= tCoords.Length; i++)
            {
                if (i > 1) sCoords += ";";

                sCoords += tCoords[i - 1].x.ToString()+";"+tCoords[i - 1].y.ToString()+";"+tCoords[i - 1].z;
            }
            setVar("tCoordinate", sCoords);

            this.tCoords = tCoords;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            if (!Object.Equals(component.getAssociateCADView(csiType()), null))
            {
                // The draw command is numbered after the base commands (count + 1) and keyed by
                // its title, which ExecuteAction matches.
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.icon = (int)csiComponent.tCSIFont.ICON_DRAW;
                cmd.ot_type = csiType();
                cmd.title = "Disegna";
                cmd.bDataEditView = true;
                cmd.bDataListView = true;
                commands.Add(cmd.title, cmd);
            }

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a command key. "Aggiorna" does nothing here
            // and, like any other key apart from "Disegna", ends in the base handler.
            string a = component.getCommandKey(getCommands(), action);
            if (a.Equals("Aggiorna"))
            {

            }
            else if (a.Equals("Disegna"))
            {
                Draw(component.getAssociateCADView(csiType()));
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {
            // Stato is set first, so every early return leaves either this text or a specific
            // input error. The method returns true in all cases and reports problems only through
            // Stato.
            setVar("Stato", "Calcolo non eseguito");

            // @create stops here, before any input is read.
            if (name.Equals("@create")) return true;

            // leggi le misure dei lati
            string sLats = Lati;
            // Line breaks and doubled spaces become single spaces; then spaces, semicolons and
            // commas all act as separators, and empty entries are dropped.
            sLats = sLats.Replace("\r\n", " ");
            sLats = sLats.Replace("  ", " ");
            string[] vLats = sLats.Split(new char[] { ' ', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            // There must be exactly one value per side, where nLati = interior vertices + 1; a
            // count mismatch or any value that fails to parse stops with the side error.
            if (Object.Equals(vLats, null) || vLats.Length != nLati)
            {
                setVar("Stato", "Misure degli lati non corretto");
                return true;
            }

            List<double> distances = new List<double>();
            for (int i = 1; i <= nLati; i++)
            {
                double d;
                if (!double.TryParse(vLats[i - 1], out d))
                {
                    setVar("Stato", "Misure degli lati non corretto");
                    return true;
                }
                distances.Add(d);
            }

            tAngle.b0200 = false;
            // leggi le misure degli angoli
            string sAngles = Angoli;
            sAngles = sAngles.Replace("\r\n", " ");
            sAngles = sAngles.Replace("  ", " ");
            string[] vAngles = sAngles.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Angles need exactly nAngoli = interior vertices + 2 values: one at P1, one per
            // interior vertex and one at Pn.
            if (Object.Equals(vAngles, null) || vAngles.Length != nAngoli)
            {
                setVar("Stato", "Misure degli angoli non corrette");
                return true;
            }

            List<tAngle> angles = new List<tAngle>();

            for (int i = 1; i <= nAngoli; i++)
            {
                double d;
                if (!double.TryParse(vAngles[i - 1], out d))
                {
                    setVar("Stato", "Misure degli angoli non corrette");
                    return true;
                }
                // Each reading is wrapped with mAngle.cent; init prefills Angoli from
                // getAngoloVertice, which yields gon.
                angles.Add( new tAngle(d, mAngle.cent) );
            }

            // punti topografici noti
            tPoint A = new tPoint(EstA, NordA);
            // The known endpoints come from the stored Est/Nord values, not from the point objects
            // in the drawing.
            tPoint P1 = new tPoint(EstP1, NordP1);
            tPoint Pn = new tPoint(EstPn, NordPn);
            tPoint B = new tPoint(EstB, NordB);

            double[] v = null;

            // The solver fills v, and its first three entries are stored as ea, ex and ey in that
            // order.
            tPoint[] tCoordinates = Topo.calcPoligonaleApertaVincolata(A, P1, angles, distances, Pn, B, ref v);

            // salva i risultati
            ea = v[0];
            ex = v[1];
            ey = v[2];
            // The calculated coordinates become the tCoordinate variable and the cache that Draw
            // and the tCoordinate property read.
            saveTCoords(tCoordinates);
            setVar("Stato", "Calcolo eseguito con successo");

            return true;
        }

        public int getNumVerticiInterni()
        {
            // Spaces, commas and semicolons separate names and empty entries are dropped, so an
            // empty Vertici counts as zero, giving nLati 1 and nAngoli 2.
            string[] v = Vertici.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (Object.Equals(v, null)) return 0;
            return v.Length;
        }

        public double getDistLato(int i)
        {
            csiPuntoTopografico pA = null;
            csiPuntoTopografico pB = null;
            csiPuntoTopografico pP1 = null;
            csiPuntoTopografico pPn = null;

            // Here names are split on single spaces only, and their number must equal nLati - 1,
            // the count from getNumVerticiInterni. Extra separators or an empty Vertici make the
            // two lengths differ, and 0 is returned.
            string[] names = Vertici.Split(new char[] { ' ' });
            double dist = 0;
            if (Object.Equals(names, null) || names.Length != nLati-1) return dist;

            // Side 1 runs from P1 to the first interior name, side nLati from the last interior
            // name to Pn, and each side i in between from names[i-2] to names[i-1]. With interiors
            // V1 V2 V3 this gives P1-V1, V1-V2, V2-V3, V3-Pn. A name without a matching point
            // leaves 0.
            if (i == 1)
            {
                // lato <p1><v0>
                pP1 = csiPuntoTopografico.find(component, NomeP1);
                pA = csiPuntoTopografico.find(component, names[0]);
                if (!Object.Equals(pP1, null) && !Object.Equals(pA, null))
                    dist = geometry.getDist(pP1.getPoint(), pA.getPoint(), true);
            }
            else if (i == nLati)
            {
                // lato <vn><pn>
                pA = csiPuntoTopografico.find(component, names[names.Length - 1]);
                pPn = csiPuntoTopografico.find(component, NomePn);
                if (!Object.Equals(pA, null) && !Object.Equals(pPn, null))
                    dist = geometry.getDist(pA.getPoint(), pPn.getPoint(), true);
            }
            else if (i > 1 && i < nLati)
            {
                pA = csiPuntoTopografico.find(component, names[i - 2]);
                pB = csiPuntoTopografico.find(component, names[i - 1]);
                if (!Object.Equals(pA, null) && !Object.Equals(pB, null))
                    dist = geometry.getDist(pA.getPoint(), pB.getPoint(), true);
            }

            return dist;
        }

        public double getAngoloVertice(int i)
        {
            csiPuntoTopografico pA = null;
            csiPuntoTopografico pB = null;
            csiPuntoTopografico pAi = null;
            csiPuntoTopografico pAf = null;
            csiPuntoTopografico pC = null;
            csiPuntoTopografico pP1 = null;
            csiPuntoTopografico pPn = null;

            string[] names = Vertici.Split(new char[] { ' ' });
            double angle = 0;
            if (Object.Equals(names, null) || names.Length != nLati - 1) return angle;
            // Angle i is measured at a vertex between its neighbours in traverse order. With
            // interiors V1 V2 V3 (nAngoli 5): 1 at P1 (A, V1), 2 at V1 (P1, V2), 3 at V2 (V1, V3),
            // 4 at V3 (V2, Pn), 5 at Pn (V3, B). The last angle is tested before i == 2, and i ==
            // nAngoli - 1 is tested before the general case because its far neighbour is Pn rather
            // than a name.
            if(i == 1)
            {
                // angolo <a><p1><v0>
                pA = csiPuntoTopografico.find(component, NomeA);
                pP1 = csiPuntoTopografico.find(component, NomeP1);
                pB = csiPuntoTopografico.find(component, names[0]);
                if (!Object.Equals(pA, null) && !Object.Equals(pP1, null) && !Object.Equals(pB, null))
                    angle = geometry.getVertexAngleRAD(pA.getPoint(), pP1.getPoint(), pB.getPoint());
            }
            else if(i == nAngoli)
            {
                // angolo <b> = <vn-1><pn><b>
                pB = csiPuntoTopografico.find(component, names[names.Length - 1]);
                pPn = csiPuntoTopografico.find(component, NomePn);
                pAf = csiPuntoTopografico.find(component, NomeB);
                if (!Object.Equals(pB, null) && !Object.Equals(pPn, null) && !Object.Equals(pAf, null))
                    angle = geometry.getVertexAngleRAD(pB.getPoint(), pPn.getPoint(), pAf.getPoint());
            }
            else if (i == 2)
            {
                // angolo 1 = <p1><v0><v1>
                pP1 = csiPuntoTopografico.find(component, NomeP1);
                pB = csiPuntoTopografico.find(component, names[i - 2]);
                // With a single interior vertex, names has one entry, so the far neighbour is Pn.
                if (i - 1 < names.Length)
                    pC = csiPuntoTopografico.find(component, names[i - 1]);
                else
                    pC = csiPuntoTopografico.find(component, NomePn);
                if(!Object.Equals(pP1,null) && !Object.Equals(pB, null) && !Object.Equals(pC,null))
                    angle = geometry.getVertexAngleRAD(pP1.getPoint(), pB.getPoint(), pC.getPoint());
            }
            else if (i > 1 && i == (nAngoli-1))
            {
                // angolo n-1 = <vn-3><vn-2><pn>
                pB = csiPuntoTopografico.find(component, names[i - 3]);
                pAi = csiPuntoTopografico.find(component, names[i - 2]);
                pAf = csiPuntoTopografico.find(component, NomePn);
                if (!Object.Equals(pB, null) && !Object.Equals(pAi, null) && !Object.Equals(pAf, null))
                    angle = geometry.getVertexAngleRAD(pB.getPoint(), pAi.getPoint(), pAf.getPoint());
            }
            else if(i > 1 && i < nAngoli)
            {
                // angolo i = <vi-3><vi-2><vi-1>
                pB = csiPuntoTopografico.find(component, names[i - 3]);
                pAi = csiPuntoTopografico.find(component, names[i - 2]);
                if (i - 1 < names.Length)
                    pAf = csiPuntoTopografico.find(component, names[i - 1]);
                else
                    pAf = csiPuntoTopografico.find(component, NomePn);
                if (!Object.Equals(pB, null) && !Object.Equals(pAi, null) && !Object.Equals(pAf, null))
                    angle = geometry.getVertexAngleRAD(pB.getPoint(), pAi.getPoint(), pAf.getPoint());
            }

            // Converts radians to gon: π maps to 200, so a right angle gives 100. Indices outside
            // 1..nAngoli and missing points give 0.
            angle = (angle * 200) / Math.PI;

            return angle;
        }

        public void Draw(IEdsCADView cadView)
        {
            // Without a CAD view nothing is loaded or drawn.
            if (Object.Equals(cadView, null)) return;

            // carica le coordinate tridimensionali
            coords = loadCoords();
            // Fewer than five coordinates stop the drawing; the first and last are dropped below,
            // and at least one interior vertex must remain between the two ends of what is left.
            if (Object.Equals(coords, null) || coords.Length < 5) return;

            // attualmente la scala è 1:100, quindi è necesario dividere le coordinate per n.100
            for (int i = 1; i <= coords.Length; i++)
                coords[i - 1] = coords[i - 1].toScale(100);

            // crea un elenco dell'interno dei vertici comprensivo dei punti P1 e Pn
            point3D[] points = new point3D[coords.Length - 2];
            // points holds every coordinate except the first and last; P1 and Pn sit at its ends,
            // so the interior vertices are points[1] to points[Length-2]. Example: seven
            // coordinates give five points and three interior vertices.
            for (int i = 2; i < coords.Length; i++)
                points[i - 2] = (point3D) coords[i - 1];

            // vertice A
            csiPuntoTopografico pA = (csiPuntoTopografico)(object)component.getObject(523, "Nome", NomeA);
            if (Object.Equals(pA, null))
            {
                pA = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
                pA.Nome = NomeA;
            }
            else
            {
                pA.X = EstA;
                pA.Y = NordA;
            }
            pA.redraw(cadView.getCsiDrawMode());

            // vertice B
            csiPuntoTopografico pB = (csiPuntoTopografico)(object)component.getObject(523, "Nome", NomeB);
            if (Object.Equals(pB, null))
            {
                pB = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                pB.Nome = NomeB;
            }
            else
            {
                pB.X = EstB;
                pB.Y = NordB;
            }
            pB.redraw(cadView.getCsiDrawMode());

            // vertice p1
            csiPuntoTopografico p1 = (csiPuntoTopografico)(object)component.getObject(523, "Nome", NomeP1);
            if (Object.Equals(p1, null))
            {
                p1 = csiPuntoTopografico.add(component, "", new point3D(EstP1, NordP1, 0));
                p1.Nome = NomeP1;
            }
            else
            {
                p1.X = EstP1;
                p1.Y = NordP1;
            }
            p1.redraw(cadView.getCsiDrawMode());

            // vertice pn
            csiPuntoTopografico pn = (csiPuntoTopografico)(object)component.getObject(523, "Nome", NomePn);
            if (Object.Equals(pn, null))
            {
                pn = csiPuntoTopografico.add(component, "", new point3D(EstPn, NordPn, 0));
                pn.Nome = NomePn;
            }
            else
            {
                pn.X = EstPn;
                pn.Y = NordPn;
            }
            pn.redraw(cadView.getCsiDrawMode());

            // vertici interni
            string[] names = Vertici.Split(new char[] { ' ', ';', ',' });
            // Names are split on spaces, semicolons and commas without dropping empties, and are
            // used only when their number equals points.Length - 2; otherwise no interior point is
            // created or moved.
            if (!Object.Equals(names, null) && names.Length == (points.Length - 2))
            {
                for (int i = 1; i <= names.Length; i++)
                {
                    // ridimenziona 1:1
                    point3D pt = points[i].toScale(1 / 100.0);

                    // points[i] skips P1 at points[0]; the 1/100 factor above undoes the
                    // toScale(100) applied earlier, so each point is placed at its calculated
                    // coordinates.
                    csiPuntoTopografico pPnt = (csiPuntoTopografico)(object)component.getObject(523, "Nome", names[i - 1]);
                    // Same create-or-move rule as for the end vertices, keyed by the name at the
                    // same position.
                    if (Object.Equals(pPnt, null))
                    {
                        pPnt = csiPuntoTopografico.add(component, "", new point3D(pt.x, pt.y, 0));
                        pPnt.Nome = names[i - 1];
                    }
                    else
                    {
                        pPnt.X = pt.x;
                        pPnt.Y = pt.y;
                    }
                    pPnt.redraw(cadView.getCsiDrawMode());
                }
            }
        }

        #region Dati

        /// <summary>
        /// Each of these properties reads and writes an object variable of the same name through
        /// getVarS/getVarD and setVar, so values persist with the object rather than in fields.
        /// </summary>
        [DisplayName("Nome")]
        [Description("Nome del vertice A")]
        [Category(catVerticeA)]
        public string NomeA
        {
            get { return getVarS("NomeA"); }
            set { setVar("NomeA", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice A")]
        [Category(catVerticeA)]
        [DecimalAttribute(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstA
        {
            get { return getVarD("EstA"); }
            set { setVar("EstA", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice A")]
        [Category(catVerticeA)]
        [DecimalAttribute(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordA
        {
            get { return getVarD("NordA"); }
            set { setVar("NordA", value); }
        }

        [DisplayName("Nome")]
        [Description("Nome del vertice P1")]
        [Category(catVerticeP1)]
        public string NomeP1
        {
            get { return getVarS("NomeP1"); }
            set { setVar("NomeP1", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice P1")]
        [Category(catVerticeP1)]
        [DecimalAttribute(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstP1
        {
            get { return getVarD("EstP1"); }
            set { setVar("EstP1", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice P1")]
        [Category(catVerticeP1)]
        [DecimalAttribute(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordP1
        {
            get { return getVarD("NordP1"); }
            set { setVar("NordP1", value); }
        }

        [DisplayName("Nome")]
        [Description("Nome del vertice Pn")]
        [Category(catVerticePn)]
        public string NomePn
        {
            get { return getVarS("NomePn"); }
            set { setVar("NomePn", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice Pn")]
        [Category(catVerticePn)]
        [DecimalAttribute(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstPn
        {
            get { return getVarD("EstPn"); }
            set { setVar("EstPn", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice Pn")]
        [Category(catVerticePn)]
        [DecimalAttribute(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordPn
        {
            get { return getVarD("NordPn"); }
            set { setVar("NordPn", value); }
        }

        [DisplayName("Nome")]
        [Description("Nome del vertice B")]
        [Category(catVerticeB)]
        public string NomeB
        {
            get { return getVarS("NomeB"); }
            set { setVar("NomeB", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice B")]
        [Category(catVerticeB)]
        [DecimalAttribute(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstB
        {
            get { return getVarD("EstB"); }
            set { setVar("EstB", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice B")]
        [Category(catVerticeB)]
        [DecimalAttribute(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordB
        {
            get { return getVarD("NordB"); }
            set { setVar("NordB", value); }
        }

        [DisplayName("Vertici interni")]
        [Description("Elenco nomi dei vertici separati da spazio. Devono essere N-2.\nEs: P2 P3 P4 P5")]
        [Category(catVertici)]
        public string Vertici
        {
            get { return getVarS("Vertici"); }
            set { setVar("Vertici", value); }
        }

        #endregion
        #region Misure

        /// <summary>
        /// Read-only and derived, with one side more than there are interior vertices.
        /// </summary>
        [DisplayName("Misure dei lati")]
        [Description("Numero di lati misurati")]
        [Category(catLetture)]
        public int nLati
        {
            get
            {
                int n = getNumVerticiInterni();
                return n + 1;
            }
        }

        /// <summary>
        /// Read-only and derived, with two angles more than there are interior vertices.
        /// </summary>
        [DisplayName("Misure degli angoli")]
        [Description("Numero di angoli misurati")]
        [Category(catLetture)]
        public int nAngoli
        {
            get
            {
                int n = getNumVerticiInterni();
                return n + 2;
            }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Lati misurati")]
        [Description("Misure dei lati separati da spazio. Devono essere pari a N-1")]
        [Category(catLetture)]
        public string Lati
        {
            get { return getVarS("Lati"); }
            set { setVar("Lati", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Angoli misurati")]
        [Description("Letture degli angoli separati da spazio. Devono essere pari a N")]
        [Category(catLetture)]
        public string Angoli
        {
            get { return getVarS("Angoli"); }
            set { setVar("Angoli", value); }
        }

        #endregion
        #region Risultati


        /// <summary>
        /// ea, ex and ey are written only by recalc, from the solver's result array.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Errore angolare")]
        [Description("Errore di chiusura angolare")]
        [Category("H) Risultati")]
        [DecimalAttribute(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ea
        {
            get { return getVarD("ea"); }
            set { setVar("ea", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Errore di chiusura laterale (x)")]
        [Description("Errore di chiusura laterale")]
        [Category("H) Risultati")]
        [DecimalAttribute(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ex
        {
            get { return getVarD("ex"); }
            set { setVar("ex", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Errore di chiusura laterale (y)")]
        [Description("Errore di chiusura laterale")]
        [Category("H) Risultati")]
        [DecimalAttribute(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ey
        {
            get { return getVarD("ey"); }
            set { setVar("ey", value); }
        }

        /// <summary>
        /// Read-only view of the calculated coordinates through loadTCoords, so once loaded it
        /// shows the cache.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Coordinate")]
        [Description("Coordinate")]
        [Category("H) Risultati")]
        public selviRen.tPoint[] tCoordinate
        {
            get { return loadTCoords(); }
        }

        /// <summary>
        /// Read-only here; recalc writes it through setVar.
        /// </summary>
        [DisplayName("Stato del calcolo")]
        [Description("Descrive lo stato del calcolo o evidenzia problemi di input")]
        [Category("H) Risultati")]
        public string Stato
        {
            get { return getVarS("Stato"); }
        }

        #endregion
    }//selviRenPoligonale
}
