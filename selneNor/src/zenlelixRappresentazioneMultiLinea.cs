using System;
using System.Collections.Generic;
using System.Linq;
using selneNor.core;
using static selneNor.core.Polygon;
using static selneNor.core.geometry;
using static selneNor.core.ExtConvert;

namespace selneNor
{
    /// <summary>
    /// Classe per poliniee (punti, array di punti, ecc.)
    /// </summary>
    public class zenlelixRappresentazioneMultiLinea : zenlelixRappresentazione
    {
        private const int tipoProfilo = 5026;

        public zenlelixRappresentazioneMultiLinea(zenlelixObject elem) : base(elem)
        {
        }

        /// <summary>
        /// Sposta tutti i vertici della linea
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <param name="mode">tipo di disegno</param>
        /// <param name="dx">dx</param>
        /// <param name="dy">dy</param>
        public static void moveLocation(zenlelixProduct elem, zenlelixDrawMode mode, double dx, double dy)
        {
            elem.coords = elem.loadCoords(mode.isLogic());
            if (elem.coords == null) return;

            for (int i = 1; i <= elem.coords.Length; i++)
            {
                elem.coords[i - 1].x += dx;
                elem.coords[i - 1].y += dy;
            }
            elem.saveCoords(elem.coords, mode.isLogic());
        }
        /// <summary>
        /// Inserisce le coordinate per il tipo di disegno dato l'inizio, la fine e la tipologia
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <param name="mode">tipo di disegno</param>
        /// <param name="X">array di ascisse</param>
        /// <param name="Y">array di ordinate</param>
        /// <param name="Z">array di quote</param>
        /// <param name="bRif">coordinate relative al riferimento assegnato all'oggetto</param>
        public static bool setLocation(zenlelixProduct elem,zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, bool bRif)
        {
            double dFact = 1.0;
            zenlelixObject obj = elem.component.getDrawObject(mode.cadView);
            zenlelixRifInfo rif = elem.getRif(obj);
             point3D[] coords = new point3D[X.Length];

            for (int i = 1; i <= X.Length; i++)
            {
                double x = X[i - 1] / dFact;
                double y = Y[i - 1] / dFact;
                if (bRif)
                {
                    if (Z != null)
                        coords[i - 1] = new point3D(x - rif.x / dFact, y - rif.y / dFact, Z.Length >= i ? Z[i - 1] : Z[0]);
                    else
                        coords[i - 1] = new point3D(x - rif.x / dFact, y - rif.y / dFact);
                }
                else
                {
                    if (Z != null)
                        coords[i - 1] = new point3D(x, y, Z.Length >= i ? Z[i - 1] : Z[0]);
                    else
                        coords[i - 1] = new point3D(x, y);
                }
            }
            elem.saveCoords(coords, mode.isLogic());
          
            return true;
        }

        /// <summary>
        /// Possibilità di creare un oggetto grafico personalizzato (per crearci ad esempio della componentistica associata)
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <param name="req">richiesta di creazione</param>
        /// <returns></returns>
        public static bool newGraphObject(zenlelixProduct elem, zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (req !=null && req.query.Equals("Crea da polilinee"))
            {
                zenlelixActionCommand cmd = new zenlelixActionCommand();
                cmd.cmd = (int)zenlelixIoIExchange.Request.createObject;
                cmd.target = req.cadview;
                cmd.ot_type = elem.zenlelixType();
                cmd.component = elem.component;
                cmd.ot_type = elem.zenlelixType();
                cmd.req = req;

                object ret = elem.component.handleCommand.Invoke(cmd);
                if (ret != null) return false;
            }
            else
            {
                zenlelixActionCommand cmd = new zenlelixActionCommand();
                cmd.cmd = (int)zenlelixIoIExchange.Request.createExtObjLayout;
                cmd.target = req.cadview;
                cmd.zenlelixObj = elem.component.getObject(elem.zenlelixType());
                cmd.zenlelixObj.createDataRow();
                cmd.zenlelixObj.setDefault();
                cmd.ot_type = elem.zenlelixType();
                cmd.component = elem.component;
                cmd.req = req;

                object ret = elem.component.handleCommand.Invoke(cmd);
                if (ret != null)return false;

            }

            return true;
        }
        /// <summary>
        /// Aggiunge i comandi dall'oggetto grafico per le varie modalità di disegno
        /// </summary>
        /// <param name="commands">dizionario dei comandi aggiornato col comando</param>
        public static void getCommands(zenlelixProduct elem, Dictionary<string, zenlelixActionCommand> commands)
        {
            if (!zenlelixConfig.getValue("View2D.Disable", false))
            {
                

                zenlelixActionCommand cmd = new zenlelixActionCommand(elem.component, elem);
                cmd.cmd = (int)zenlelixIoIExchange.Request.selectExtObjLayout;
                cmd.cmd_cad = 2;
                cmd.ot_type = elem.zenlelixType();
                cmd.objID = elem.ID;
                cmd.icon = 264;
                cmd.title = "Edita";
                cmd.menu_group = "Geometria";

                commands.Add(cmd.title, cmd);

                cmd = new zenlelixActionCommand(elem.component, elem);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.ot_type = elem.zenlelixType();
                cmd.objID = elem.ID;
                cmd.title = "Infittisci i vertici";
                cmd.bRefreshView = false;
                cmd.menu_group = "Geometria";

                commands.Add(cmd.title, cmd);

                cmd = new zenlelixActionCommand(elem.component, elem);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.bRefreshView = false;
                cmd.ot_type = elem.zenlelixType();
                cmd.objID = elem.ID;
                cmd.title = "Inverti verso";
                cmd.bRefreshView = false;
                cmd.menu_group = "Geometria";

                commands.Add(cmd.title, cmd);

                cmd = new zenlelixActionCommand(elem.component, elem);
                cmd.cmd = (int)zenlelixIoIExchange.Request.selectExtObjLayout;
                cmd.cmd_cad = 5;
                cmd.action = commands.Count + 1;
                cmd.ot_type = elem.zenlelixType();
                cmd.objID = elem.ID;
                cmd.title = "Dividi";
                cmd.icon = 443;
                cmd.menu_group = "Geometria";

                commands.Add(cmd.title, cmd);

                
                cmd = new zenlelixActionCommand(elem.component, elem);
                cmd.cmd = (int)zenlelixIoIExchange.Request.editObject;
                cmd.ot_type = elem.zenlelixType();
                cmd.objID = elem.ID;
                cmd.icon = 264;
                cmd.title = "Modifica forma da coordinate";
                cmd.menu_group = "Geometria";
                cmd.text = "metri";
                cmd.bMultipleAction = false;
                commands.Add(cmd.title, cmd);
            }

        }
        /// <summary>
        /// Esecuzione del comando in funzione della chiave
        /// </summary>
        /// <param name="key">Chiave del comando</param>
        /// <param name="sender">Vista coinvolta</param>
        /// <param name="param1">Parametro libero 1</param>
        /// <param name="param2">Parametro libero 2</param>
        /// <param name="param3">Parametro libero 3</param>
        /// <returns>true se il comando è stato eseguito</returns>
        public static bool ExecuteAction(zenlelixProduct elem, string key, object sender, int param1, int param2, string param3)
        {
            if (key.Equals("Dividi"))
            {
                IPellelixCADView view = sender as IPellelixCADView;
                zenlelixObject obj = (zenlelixObject)view.getObjectDraw();

                if (obj.zenlelixType() == tipoProfilo && obj.getName()[0] == '_')
                {
                    zenlelixActionCommand.ShowMessage(elem.component, elem, "Il comando non può essere utilizzato in un profilo temporaneo");
                    return true;
                }

                if (!param3.Equals(""))
                {
                    string[] arr = param3.Split(';');
                    if (arr.Length == 2)
                    {
                        zenlelixDrawMode mode = ((IPellelixCADView)sender).getZenlelixDrawMode();

                        double prog = -1;
                        point2D pt = new point2D(Convert.ToDouble(arr[0]), Convert.ToDouble(arr[1]));

                        if (obj.zenlelixType() == tipoProfilo)
                        {
                            zenlelixProfilo profilo = obj as zenlelixProfilo;
                            prog = profilo.invPrfX(pt.x);
                            double p0 = profilo.getProgElem(elem);
                            prog = prog - p0;
                        }
                        else
                            prog = getProgByPoint(elem, mode, pt.x, pt.y, true);

                        if (prog > 0 && prog < getLunghezza(elem))
                        {
                            zenlelixProduct child = splitByProg(elem, mode, prog, 1);
                            if (child != null)
                            {
                                //tengo traccia dei figli
                                elem.updateDivide(child);

                                if (obj.zenlelixType() != tipoProfilo)
                                {
                                    elem.redraw();
                                    child.redraw();
                                }
                                else
                                {
                                    //inserisce il figlio nel profilo
                                    zenlelixProfilo p = obj as zenlelixProfilo;
                                    int index = p.getPos(elem);
                                    if (index > 0)
                                    {
                                        zenlelixObjectInSelection sp = new zenlelixObjectInSelection(child.Nome, child.getLink(), p.getLunghezza());
                                        p.insertElement(index + 1, sp);

                                        p.redraw();
                                    }
                                }
                            }
                            return true;
                        }
                    }
                }
                return true;
            }
            else if (key.Equals("Infittisci i vertici"))
            {
                expandVertex(elem);
                elem.redraw();
                return true;
            }
            else if (key.Equals("Inverti verso"))
            {
                invertVertex(elem);
                elem.redraw();
                return true;
            }

            else if (key.Equals("Inserisci vertice da progressiva"))
            {
                //chiede la progressiva da aggiungere
                string Progressiva = "0";
                Progressiva = zenlelixActionCommand.getInputNumber(elem.component, elem, "Progressiva[m]", "", Progressiva);
                if (!Progressiva.Equals(""))
                {
                    double prog = selneNor.core.ExtConvert.ToDouble(Progressiva);

                    int vert = addVertexByProg(elem, ((IPellelixCADView)sender).getZenlelixDrawMode(), prog, false);
                    if (vert > 0)
                    {
                        elem.redraw();
                    }
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Restituisce la forma bidimensionale
        /// </summary>
        /// <param name="mode">vista</param>
        /// <param name="rif">input/output;(in input se forzato il riferimento, dovrà restituire quello impostato)/null</param>
        /// <returns>forma2D</returns>
        public static zenlelixShape2D getShape2D(zenlelixProduct elem,zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            double dFact = 1.0;
            zenlelixColor color = zenlelixColor.byLayer;
            zenlelixShape2D sh = new zenlelixShape2D(elem);
            sh.setTooltip(elem.getTooltip(mode));
            sh.setLink(elem.zenlelixType(), elem.ID);
            zenlelixStile stile = elem.component.getStile(elem.Stile);
            if (stile != null && stile.Elemento == elem.objectName())
                color = stile.ColoreLineaPianta;

            
            sh.color = color;

            point3D[] coords = elem.loadCoords(mode.isLogic());

            point3D[] arrPts = new point3D[coords.Length];
            for (int i = 1; i <= arrPts.Length; i++)
                arrPts[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            foreach (point3D pt in arrPts.Reverse())
            {
                pt.x -= arrPts[0].x;
                pt.y -= arrPts[0].y;
            }
            sh.setPolyline("VUOTO",zenlelixColor.black,arrPts, false,0,"");

            if (rif != null)
                sh.translate(rif.x + coords[0].x, rif.y + coords[0].y);
            else
                sh.translate(coords[0].x, coords[0].y);

            return sh;

        }
        /// <summary>
        /// Restituisce la forma 3D
        /// </summary>
        /// <param name="mode">vista</param>
        /// <param name="rif">input/output;(in input se forzato il riferimento, dovrà restituire quello impostato)/null</param>
        /// <returns>formaa3D</returns>
        public static zenlelixShape3D getShape3D(zenlelixProduct elem,zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            elem.coords = elem.loadCoords();
            if (Equals(elem.coords, null)) return null;

            zenlelixTipologia tip = elem.getTipologia();
            if (Equals(tip, null)) return null;
            if (tip.Nome.Equals("(non assegnato)")) return null;

            
            zenlelixShape3D sh = new zenlelixShape3D(elem);
            sh.setTooltip(elem.getTooltip(mode));
            sh.setLink(elem.zenlelixType(), elem.ID);
            sh.makeSolidoEstruso(elem.coords, tip.Forma2D.getPoints(uSdM_L.m), "");

            return sh;
            
        }
        /// <summary>
        /// Disegna "nativamente" la schematizzazione 2D
        /// </summary>
        /// <param name="mode">vista</param>
        /// <param name="bRif">input: true se forzare il riferimento relativo all'oggetto (prevedere false per i percorsi di lino e flagpoint)</param>
        public static void draw(zenlelixProduct elem,zenlelixDrawMode mode, bool bRif)
        {
            point3D[] points = elem.loadCoords();
            if (Equals(points, null)) return;

            zenlelixObject obj = elem.component.getDrawObject(mode.cadView);

            string layer = elem.getLayerName(mode);
            mode.cadView.addLayer(layer, zenlelixColor.foreground, 0, true);
            string old = mode.cadView.changeLayer(layer);


            if (mode.drawmode == 0)
            {

                zenlelixRifInfo rif = null;
                if (bRif)
                    rif = elem.getRif(obj);
                
                zenlelixShape2D sh = elem.getShape2D(mode, rif);
                if (!Equals(sh, null))
                    sh.draw(mode.cadView);

            }

            mode.cadView.changeLayer(old);
        }
        /// <summary>
        /// Sposta il vertice indicato della linea
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <param name="mode">tipo di disegno</param>
        /// <param name="index">indice del vertice</param>
        /// <param name="dx">dx</param>
        /// <param name="dy">dy</param>
        public static void moveVertex(zenlelixProduct elem,zenlelixDrawMode mode, int index, double dx, double dy)
        {
            point3D[] points = elem.loadCoords();
            if (Equals(points, null)) return;

            points[index - 1].x += dx;
            points[index - 1].y += dy;

            elem.saveCoords(points);
        }
        /// <summary>
        /// Dato un vertice lo rimuove
        /// </summary>
        /// <param name="index">indice del vertice</param>
        /// <param name="elem">oggetto madre</param>
        public static void removeVertex(zenlelixProduct elem, int index)
        {
            point3D[] points = elem.loadCoords();
            if (Equals(points, null)) return;

            points = Polygon.removeVertex(points, index);
            points = trasform2Standard(points);

            elem.saveCoords(points);
        }
        /// <summary>
        /// Inserisce un punto in un vertice prima di index
        /// </summary>
        /// <param name="index">aggiunta prima del vertice index</param>
        /// <param name="mode">vista</param>
        /// <param name="x">ascissa nelle coordinate locali</param>
        /// <param name="y">ordinata nelle coordinate locali</param>
        public virtual void insertVertex(zenlelixDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode);
            if (Equals(coords, null)) return;

            zenlelixRifInfo rif = elem.getRif();

            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = trasform2Standard(coords);

            saveCoords(mode, coords);

        }
        /// <summary>
        /// Inserisce un punto in un vertice prima di index
        /// </summary>
        /// <param name="index">aggiungi prima del vertice index</param>
        /// <param name="mode">vista</param>
        /// <param name="dx">variazione su ascissa nel riferimento locale</param>
        /// <param name="dy">variazione su ordinata nel riferimento locale</param>
        public virtual void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode);
            if (Equals(coords, null)) return;
            if (index < 1 || index > coords.Length) return;

            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;

            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode, coords);
        }
        /// <summary>
        /// Inverte il verso della linea
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        public static void invertVertex(zenlelixProduct elem)
        {
            elem.coords = elem.loadCoords();
            System.Array.Reverse(elem.coords);
            elem.saveCoords(elem.coords);
        }
        /// <summary>
        /// Inverte l'ordine dei vertici impostando indexed come primo
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <param name="mode">vista</param>
        /// <param name="index">indice</param>
        public static void setFirstPointVertex(zenlelixProduct elem, zenlelixDrawMode mode, int index)
        {
            point3D[] points = elem.loadCoords();
            if (Equals(points, null)) return;

            List<point3D> ptsDef = new List<point3D>();
            //Aggiunge i punti dall'index all'ultimo
            for (int i = index; i <= points.Length; i++)
                ptsDef.Add(new point3D(points[i - 1]));

            //Aggiunge i punti partendo dal primo fino all'index
            for (int i = 1; i < index; i++)
                ptsDef.Add(new point3D(points[i - 1]));

            elem.saveCoords(ptsDef.ToArray());
        }
        /// <summary>
        /// Lunghezza del percorso delle polilinee
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static double getLunghezza(zenlelixProduct elem)
        {
            return getLunghezza(elem, true);
        }
        /// <summary>
        /// Lunghezza del percorso delle polilinee
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <param name="b3D"></param>
        public static double getLunghezza(zenlelixProduct elem, bool b3D)
        {
            double dLen = 0;
            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();

            if (Equals(elem.coords, null)) return dLen;

            for (int i = 1; i < elem.coords.Length; i++)
            {
                if(b3D)
                    dLen += Math.Sqrt(Math.Pow(elem.coords[i].y - elem.coords[i - 1].y, 2) + Math.Pow(elem.coords[i].x - elem.coords[i - 1].x, 2) + Math.Pow(elem.coords[i].z - elem.coords[i - 1].z, 2));
                else
                    dLen += Math.Sqrt(Math.Pow(elem.coords[i].y - elem.coords[i - 1].y, 2) + Math.Pow(elem.coords[i].x - elem.coords[i - 1].x, 2));

            }

            return dLen;
        }
        /// <summary>
        /// Restituisce l'indice del vertice dato le coordinate globali
        /// </summary>
        /// <param name="x">ascissa</param>
        /// <param name="y">ordinata</param>
        /// <param name="eps">precisione</param>
        /// <returns></returns>
        public static int getIndexVertex(zenlelixProduct elem,double x, double y, double eps)
        {
            zenlelixRifInfo rif = elem.getRif();
            elem.coords = elem.loadCoords();
            if (Equals(elem.coords, null) || elem.coords.Length == 0) return 0;

            for (int i = 1; i <= elem.coords.Length; i++)
            {
                double xl = rif.x + elem.coords[i - 1].x;
                double yl = rif.y + elem.coords[i - 1].y;
                double dx = Math.Abs(xl - x);
                double dy = Math.Abs(yl - y);

                if (dx <= eps && dy <= eps)
                    return i;

            }

            return 0;
        }

        public static int getNearestVertex(zenlelixProduct elem, double xlocal, double ylocal)
        {
            point3D[] coords = elem.loadCoords();

            point3D pt = new point3D(xlocal, ylocal, 0);
            point3D vert = new point3D(coords[0].x, coords[0].y, 0);
            int index = 1;
            double distMin = getDist(pt, vert, true);
            for (int i = 2; i <= coords.Length; i++)
            {
                vert = new point3D(coords[i - 1].x, coords[i - 1].y, 0);
                double Eps = getDist(pt, vert, true);
                if (Eps < distMin)
                {
                    distMin = Eps;
                    index = i;
                }
            }

            return index;
        }
        /// <summary>
        /// Restituisce l'indice del vertice più vicino al punto
        /// </summary>
        /// <param name="mode">vista</param>
        /// <param name="x">ascissa del punto</param>
        /// <param name="y">ordinata del punto</param>
        /// <param name="bLocal">sigogie di coordinate locali</param>
        /// <returns></returns>
        public static int getNearestVertex(zenlelixProduct elem, zenlelixDrawMode mode, double x, double y, bool bLocal)
        {
            if (bLocal)
                return getNearestVertex(elem, x, y);
            else
            {
                return getNearestVertex(elem, x, y);
            }

        }

        /// <summary>
        /// Restituisce l'indice del vertice nuovo che viene aggiunto data la progressiva
        /// </summary>
        /// <param name="mode">vista</param>
        /// <param name="prog">progressiva che identifica il nuovo vertice</param>
        /// <param name="b3D">true se progressiva 3D</param>
        /// <param name="elem">oggetto madre</param>
        /// <returns>l'indice del vertice aggiunto, 0 se nessuno aggiunto</returns>
        public static int addVertexByProg(zenlelixProduct elem, zenlelixDrawMode mode, double prog, bool b3D)
        {
            List<point3D> list = new List<point3D>();
            int index = 0;
            bool bAdded = false;
            double dLen = 0;

            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();

            //Il punto iniziale
            point3D pt1 = elem.coords[0];
            list.Add(pt1);

            for (int i = 2; i <= elem.coords.Length; i++)
            {
                point3D pt2 = elem.coords[i - 1];
                double len = getDist(pt1, pt2, !b3D);

                if (!bAdded && dLen + len > prog)
                {
                    //pt prog
                    double dprog = prog - dLen;
                    double ang = calcAngle(pt1.x, pt1.y, pt2.x, pt2.y);
                    point3D ptprog = new point3D(pt1.x + dprog * Math.Cos(ang), pt1.y + dprog * Math.Sin(ang));

                    list.Add(ptprog);
                    bAdded = true;
                    index = i;
                }

                dLen += len;
                list.Add(pt2);

                pt1 = pt2;

            }

            if (list.Count == elem.coords.Length + 1)
            {
                //salvo le nuove coordinate
                elem.saveCoords(list.ToArray());
                return index;
            }

            return 0;
        }
        /// <summary>
        /// Restituisce la progressiva del punto data la vista
        /// </summary>
        /// <param name="mode">vista in cui si ipotizza il punto (deprecato...inutilizzato)</param>
        /// <param name="x">ascissa del punto</param>
        /// <param name="y">ordinata del punto</param>
        /// <param name="elem">oggetto madre</param>
        /// <param name="bLocal">true se sistema di coordinate locali</param>
        /// <returns></returns>
        public static double getProgByPoint(zenlelixProduct elem, zenlelixDrawMode mode, double x, double y, bool bLocal)
        {
            double progv = -100; 
            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();
          
            //trovo vertice più vicino
            int index = getNearestVertex(elem, mode, x, y, bLocal);
            if (index == 0) return progv;

            //calcolo la distanza dal vertice
            double dPar = getDist(x, y, elem.coords[index - 1].x, elem.coords[index - 1].y);

            //caso primo vertice
            if (index == 1)
            {
                retta r = new retta(elem.coords[index - 1].x, elem.coords[index - 1].y, elem.coords[index].x, elem.coords[index].y, true);

                retta t = new retta(false);
                t.rettaPerp(x, y, r);

                point3D pt = t.interseca2(r);
                
                if (pt != null)
                {
                    dPar = getDist(pt.x, pt.y, elem.coords[index - 1].x, elem.coords[index - 1].y);
                    progv = getProg(elem, index, false) + dPar;
                }
            }
            //caso ultimo vertice
            else if (index == getNumVertex(elem))
            {
                retta r = new retta(elem.coords[index - 2].x, elem.coords[index - 2].y, elem.coords[index - 1].x, elem.coords[index - 1].y, true);

                retta t = new retta(false);
                t.rettaPerp(x, y, r);

                point3D pt = t.interseca2(r);
                if (pt != null)
                {
                    dPar = getDist(pt.x, pt.y, elem.coords[index - 1].x, elem.coords[index - 1].y);
                    progv = getProg(elem, index, false) - dPar;
                }
            }
            else
            {
                retta r1 = new retta(elem.coords[index - 1].x, elem.coords[index - 1].y, elem.coords[index - 2].x, elem.coords[index - 2].y, true);
                retta r2 = new retta(elem.coords[index - 1].x, elem.coords[index - 1].y, elem.coords[index].x, elem.coords[index].y, true);

                double d1 = r1.getDistPunto(x, y);
                double d2 = r2.getDistPunto(x, y);

                if (Math.Abs(d2) < Math.Abs(d1))
                {
                    retta t = new retta(false);
                    t.rettaPerp(x, y, r2);

                    point3D pt = t.interseca2(r2);
                    if (pt != null)
                    {
                        dPar = getDist(pt.x, pt.y, elem.coords[index - 1].x, elem.coords[index - 1].y);
                        progv = getProg(elem, index, false) + dPar;
                    }
                }
                else
                {

                    retta t = new retta(false);
                    t.rettaPerp(x, y, r1);

                    point3D pt = t.interseca2(r1);
                    if (pt != null)
                    {
                        dPar = getDist(pt.x, pt.y, elem.coords[index - 1].x, elem.coords[index - 1].y);
                        progv = getProg(elem, index, false) - dPar;
                    }
                }

            }

            return progv;
        }
        /// <summary>
        /// Divide la linea nel punto di accostamento più vicino
        /// </summary>
        /// <param name="i">inizio del nuovo percorso</param>
        /// <param name="mode"></param>
        /// <param name="elem">oggetto madre</param>
        /// <returns>il nuovo oggetto</returns>
        public static zenlelixProduct splitByVertex(zenlelixProduct elem, zenlelixDrawMode mode, int i)
        {
            zenlelixProduct child = elem.clone() as zenlelixProduct;
            if (!Equals(child, null))
            {
                child.setDefault();

                child.copyFrom(elem);
                elem.coords = elem.loadCoords();

                List<point3D> arrPts = new List<point3D>();
                for (int k = i; k <= elem.coords.Length; k++)
                    arrPts.Add(new point3D(elem.coords[k - 1]));

                child.saveCoords(arrPts.ToArray());

                elem.component.addNewObject(child);

                arrPts.Clear();
                for (int k = 1; k <= i; k++)
                    arrPts.Add(new point3D(elem.coords[k - 1]));

                elem.saveCoords(arrPts.ToArray());
                return child;
            }
            else
                return null;
        }
        /// <summary>
        /// Divide la linea nel punto indicato dalla progressiva passata come parametro
        /// </summary>
        /// <param name="prog">progressiva dove farla dividere (valore nichilistico, eseguito nella geometria)</param>
        /// <param name="mode"></param>
        /// <param name="elem">oggetto madre</param>
        /// <param name="PREC">valore per nichilismo</param>
        /// <returns>il nuovo oggetto</returns>
        public static zenlelixProduct splitByProg(zenlelixProduct elem, zenlelixDrawMode mode, double prog, double PREC)
        {
            //non devo spezzare agli estremi
            if (prog < PREC || prog > elem.getLunghezza() - PREC) return null;

            int i = getVertexByProg(elem, prog, true, PREC);

            if (i == 0)
            {
                i = addVertexByProg(elem, mode, prog, true) + 1;
                if (i > 1)
                {
                    elem.recalcQuote();
                    return splitByVertex(elem, mode, i - 1);
                }
                else
                    return null;
            }
            else
                return splitByVertex(elem, mode, i);
        }
        /// <summary>
        /// True se il punto passato è il vertice iniziale
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <param name="x">ascissa</param>
        /// <param name="y">ordinata</param>
        /// <returns></returns>
        public static bool isStartVertex(zenlelixProduct elem,double x, double y)
        {
            double eps = 0.01; //precisione inferiore ad 1 cm non ne capisco il motivo
            elem.coords = elem.loadCoords();
            if (Equals(elem.coords, null) || elem.coords.Length == 0) return false;

            if (Math.Abs(elem.coords[0].x - x) > eps || Math.Abs(elem.coords[0].y - y) > eps)
                return false;
            else
                return true;
            
        }
        /// <summary>
        /// True se il punto passato è il vertice finale
        /// </summary>
        /// <param name="x">ascissa</param>
        /// <param name="y">ordinata</param>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static bool isEndVertex(zenlelixProduct elem, double x, double y)
        {
            double eps = 0.01; //precisione inferiore ad 1 cm non ne capisco il motivo
            elem.coords = elem.loadCoords();
            if (Equals(elem.coords, null) || elem.coords.Length == 0) return false;

            if (Math.Abs(elem.coords[elem.coords.Length - 1].x - x) > eps || Math.Abs(elem.coords[elem.coords.Length - 1].y - y) > eps)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Restituisce l'angolo della tangente in X del vertice indicato. Se esistono due tangenti e sono convergenti viene restituita la prima trovata
        /// </summary>
        /// <param name="i">indice del vertice</param>
        /// <param name="pos">tipo di angolo da restituire:
        /// <br/> -0 se un solo angolo: tangente in i - 1
        /// <br/> -1 se so la tangente in i - 1
        /// <br/> -2 se so la tangente in i
        /// <br/> -3 se la tangente in i - tangente in i - 1
        /// </param>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static double getRotZVertex(zenlelixProduct elem, int i, int pos)
        {
            double alfa1= 0;
            double alfa2 = 0;
            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();

            if (i > 1 && elem.coords.Length >= i)
                alfa1 = Math.Atan2(elem.coords[i - 1].y - elem.coords[i - 2].y, elem.coords[i - 1].x - elem.coords[i - 2].x) * 180 / Math.PI;

            if (i < elem.coords.Length)
                alfa2 = Math.Atan2(elem.coords[i].y - elem.coords[i - 1].y, elem.coords[i].x - elem.coords[i - 1].x) * 180 / Math.PI;

            if (pos == 0)
            {
                if (alfa1 != 0)
                    return alfa1;
                else if (alfa2 != 0)
                    return alfa2;
                else
                    return 0;
            }
            else if (pos == 1)
                return alfa1;
            else if (pos == 2)
                return alfa2;
            else if(pos == 3)
                return alfa2 - alfa1;

            return 0;
        }
        /// <summary>
        /// Restituisce il punto del primo vertice certifica se necessario
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static point3D getFirstVertex(zenlelixProduct elem)
        {
            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();

            if(Equals(elem.coords,null)) return null;

            return elem.coords[0];
           
        }
        /// <summary>
        /// Restituisce il punto dall'ultimo vertice
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static point3D getLastVertex(zenlelixProduct elem)
        {
            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();

            if (Equals(elem.coords, null)) return null;

            return elem.coords[elem.coords.Length - 1];

        }
        /// <summary>
        /// Restituisce il punto del vertice indicato
        /// </summary>
        /// <param name="i">indice</param>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static point3D getVertex(zenlelixProduct elem, int i)
        {
            point3D[] coords = elem.loadCoords();
            if (Equals(coords, null))
                return null;
            
            return coords[i - 1];
        }
        /// <summary>
        /// Restituisce l'indice del vertici
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static int getNumVertex(zenlelixProduct elem)
        {
            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();

            if (Equals(elem.coords, null)) return 0;
            
            return elem.coords.Length;
        }
        /// <summary>
        /// Divide tutti i tratti di congiunzione aggiungendo un nodo nel mezzo
        /// </summary>
        /// <param name="elem">oggetto madre</param>
        public static  void expandVertex(zenlelixProduct elem)
        {
            List<point3D> newPts = new List<point3D>();
            elem.coords = elem.loadCoords();

            int n = elem.coords.Length;
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                //calcolo il nuovo punto a metà e lo aggiungo
                if (i < elem.coords.Length)
                {
                    point3D pt1 = elem.coords[i - 1];
                    point3D pt2 = elem.coords[i];
                    point3D ptN = new point3D((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, (pt1.z + pt2.z) / 2);
                    newPts.Add(pt1);
                    newPts.Add(ptN);
                }
                else
                    newPts.Add(elem.coords[i - 1]);
            }
            elem.saveCoords(newPts.ToArray());
        }
        /// <summary>
        /// Restituisce la progressiva dato l'indice del vertice
        /// </summary>
        /// <param name="v">indice vertice</param>
        /// <param name="b3D">true se passo 3D</param>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static double getProg(zenlelixProduct elem, int v, bool b3D)
        {
            double progv = 0;
            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();

           
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                    progv += getDist(elem.coords[i - 1], elem.coords[i-2], !b3D);

                if (i == v)
                    break;

            }

            return Math.Round(progv,2);
        }
        /// <summary>
        /// Restituisce l'indice del vertice data la progressiva
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <param name="b3D">true se 3D</param>
        /// <param name="elem">oggetto madre</param>
        /// <param name="PREC">valore per nichilismo</param>
        /// <returns></returns>
        public static int getVertexByProg(zenlelixProduct elem, double prog, bool b3D, double PREC)
        {
            double progv = 0;
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                    progv += getDist(elem.coords[i - 1], elem.coords[i - 2], !b3D);

                if (Math.Abs(prog - progv) <= PREC)
                    return i;

            }

            return 0;
        }
        /// <summary>
        /// Restituisce l'indice del vertice precedente dato la progressiva
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <param name="b3D">true se 3D</param>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static int getPreviousVertexByProg(zenlelixProduct elem, double prog, bool b3D)
        {
            int iPrev = 0;
            double progv = 0;
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                    progv += getDist(elem.coords[i - 1], elem.coords[i - 2], !b3D);

                if (prog < progv)
                    return i - 1;

            }

            return iPrev;
        }
        /// <summary>
        /// Restituisce la retta tangente in un punto dato
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <param name="b3D">true se 3D</param>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static retta getTangenteByProg(zenlelixProduct elem, double prog, bool b3D)
        {
            double d0 = 0;
            double d1 = getDist(elem.coords[0], elem.coords[1], !b3D);

            for (int i = 2; i <= elem.coords.Length; i++)
            {
                if (prog >= d0 && prog <= d1)
                {
                    retta r = new retta(elem.coords[i - 2], elem.coords[i - 1], !b3D);
                    return r;
                }
                else if (i == elem.coords.Length)
                    break;

                d0 = d1;
                d1 += getDist(elem.coords[i - 1], elem.coords[i], !b3D);
            }

            return null;
        }
        /// <summary>
        /// Restituisce  Punto  data  la  progressiva
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <param name="b3D">true se 3D</param>
        /// <param name="elem">oggetto madre</param>
        /// <returns></returns>
        public static point3D getPointByProg(zenlelixProduct elem, double prog, bool b3D)
        {
            double progv = 0;
            if (Equals(elem.coords, null))
                elem.coords = elem.loadCoords();
            
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                    progv += getDist(elem.coords[i - 1], elem.coords[i - 2], !b3D);

                if (progv - prog > 0)
                {
                    double progleft = prog - getProg(elem, i - 1, b3D);

                    point3D retPt = new point3D(0, 0);
                    double ang = Math.Atan2(elem.coords[i - 1].y - elem.coords[i - 2].y, elem.coords[i - 1].x - elem.coords[i - 2].x);
                    retPt.x = elem.coords[i - 2].x + progleft * Math.Cos(ang);
                    retPt.y = elem.coords[i - 2].y + progleft * Math.Sin(ang);
                    retPt.z = elem.coords[i - 2].z;
                    return retPt;
                }

            }

            return new point3D(elem.coords[elem.coords.Length - 1].x, elem.coords[elem.coords.Length - 1].y, elem.coords[elem.coords.Length - 1].z);
        }
        
        public static double getZByProg(zenlelixProduct elem, double prog, bool b3D)
        {
            double dz = 0;
            int n = getNumVertex(elem);
            int i = getPreviousVertexByProg(elem, prog, b3D);
            int i1 = 0;
            if (i != 0)
            {
                elem.coords = elem.loadCoords();

                if (i == n)
                {
                    i1 = i;
                    i = i1 - 1;
                }
                else
                    i1 = i + 1;

                double len = selneNor.core.geometry.calcDist(elem.coords[i - 1], elem.coords[i1 - 1]);
                double deltaz = elem.coords[i1 - 1].z - elem.coords[i - 1].z;
                double progi = getProg(elem, i, b3D);
                double prog1 = prog - progi;
                if (prog1 >= 0)
                    dz = elem.coords[i - 1].z + deltaz / len * prog1;

            }

            return dz;
        }


        #region Virtuali
        /// <summary>
        /// Inserisce le coordinate per il tipo di disegno dato l'inizio e la fine
        /// </summary>
        /// <param name="mode">tipo di disegno</param>
        /// <param name="pt1">inizio</param>
        /// <param name="pt2">fine</param>
        public void setLine(zenlelixDrawMode mode, zenlelixObject obj, point3D pt1, point3D pt2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(mode, coords);

        }
        /// <summary>
        /// Cambia il punto base da cui vengono espresse le coordinate salvate
        /// </summary>
        /// <param name="pto"></param>
        public override void changePuntoBase(point3D pto)
        {

        }
        
        /// <summary>
        /// Verifica se il comando di editing di una poliline è applicabile (da implementare nel figlio)
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public virtual string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
        {
            return "";
        }
        /// <summary>
        /// Restituisce l'etichetta sui vertici
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static string getLabelCoordsExtra(zenlelixProduct elem, zenlelixDrawMode mode, double x, double y)
        {
            //restituisce l'indice del vertice
            zenlelixObject obj = elem.component.getDrawObject(mode.cadView);
            zenlelixRifInfo rif = elem.getRif(obj);
            int i = getIndexVertex(elem, x - rif.x, y - rif.y, 5);
            if (i > 0)
                return i.ToString();
            else
                return "";
        }
        #endregion

        /// <summary>
        /// Restituisce la tabella con i dati di geometria (angolo, distanza dal precedente,....)
        /// </summary>
        /// <param name="points">vertici</param>
        /// <returns></returns>
        public static double[] calcGeometry(point3D[] points)
        {
            if (Equals(points, null)) return null;

            double[] xs = new double[points.Length];
            double[] ys = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                xs[i - 1] = points[i - 1].x;
                ys[i - 1] = points[i - 1].y;
            }

            return geometry.calcGeometriaPolilinea(xs, ys);
        }
        /// <summary>
        /// Restituisce gli eventuali figli convergenti nel punto convergente identificati dal tipo di convergenza "E" o "I" con .name
        /// </summary>
        /// <param name="elements">polilinee figli specifiche</param>
        /// <param name="pt">punto di convergenza</param>
        /// <param name="prec">precisione</param>
        /// <param name="excludeName">nome dell'oggetto da escludere</param>
        /// <returns></returns>
        public static string[] getConvergentElements(zenlelixObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> sts = new List<string>();

            if (!Equals(elements, null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    zenlelixProduct obj = elements[i - 1] as zenlelixProduct;
                    if (obj.Nome.Equals(excludeName)) continue;
                    obj.coords = obj.loadCoords();

                    if (obj.coords[0].Equal2D(pt, prec))
                        sts.Add("I." + obj.getName());
                    else if (obj.coords[obj.coords.Length - 1].Equal2D(pt, prec))
                        sts.Add("E." + obj.getName());

                }
            }

            return sts.ToArray();
        }

        /// <summary>
        /// Calcola i limiti per disegnare una polilinea
        /// </summary>
        /// <param name="mode">vista</param>
        /// <returns>x0,y0,x1,y1</returns>
        public virtual double[] getBounds(zenlelixDrawMode mode)
        {
            double[] limits = { 10000000000, 10000000000, -10000000000, -10000000000 };
            coords = loadCoords(mode);
            foreach (point3D pt in coords)
            {
                if (pt.x < limits[0]) limits[0] = pt.x;
                if (pt.x > limits[2]) limits[2] = pt.x;
                if (pt.y < limits[1]) limits[1] = pt.y;
                if (pt.y > limits[3]) limits[3] = pt.y;
            }

            return limits;

        }
        

        /// <summary>
        /// Evento esterno al cambiamento del puntbase
        /// </summary>
        /// <param name="mode">vista</param>
        /// <param name="fromPt">coordinate locali del vecchio puntobase</param>
        /// <param name="toPt">coordinate locali del nuovo puntobase</param>
        public virtual void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
        }
        /// <summary>
        /// Evento esterno al cambiamento del puntbase
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
        }
    }


}
