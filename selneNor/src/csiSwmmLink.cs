using System;
using System.Collections.Generic;
using System.ComponentModel;

using selneNor;
using selneNor.Lang;
using selneNor.Project;
using selneNor.Forms;
using XmlAttributes.Library;
using selneNor.Geometry;
using selneNor.SOL;
using selneNor.Topology;
using selneNor.SIME;
using selneNor.Components;

namespace selneNor
{
    /// <summary>
    ///  swmmLink
    /// </summary>
    public class csiSwmmLink : csiObject, ICsiPolyline
    {
        /// <summary>
        ///  Categoria Generale 
        /// </summary>
        public const string catGeneral = "A) General";
        public core.point3D[] coords;
        private csiTerritorio map = null;

        #region gestione stato

        /// <summary>
        ///  Costruttore 
        /// </summary>
        /// <param name="component">Componente di progetto</param>
        public csiSwmmLink(csiComponent component)
            : base(component)
        {
        }

        /// <summary>
        ///  creo dalla riga del database
        /// </summary>
        /// <param name="component">Componente di progetto</param>
        /// <param name="index">Numero di riga</param>
        public csiSwmmLink(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Name = component.getNextName(csiType(), "Name", "");
            Length = 100;
        }

        /// <summary>
        /// Inizializza l'oggetto, in genere recupera i riferimenti
        /// </summary>
        public override void init()
        {
            base.init();
            map = (csiTerritorio)component.getObject(113, 1);
        }

        /// <summary>
        /// Lingua di riferimento
        /// </summary>
        /// <returns>Stringa con valore di lingua</returns>
        public override string language()
        {
            return "US-en";
        }
        #endregion

        #region informazioni su oggetto

        /// <summary>
        /// Ritorna il tipo di oggetto padre
        /// </summary>
        /// <returns>Oggetto padre</returns>
        public override int csiParent()
        {
            return 113;
        }

        /// <summary>
        /// Ritorna il valore di rapporto con il padre
        /// </summary>
        /// <returns>Rapporto con padre</returns>
        public override string[] csiParentRelation()
        {
            return (new string[] { "$ID", "1" });
        }

        /// <summary>
        /// Ritorna il nome dell'oggetto
        /// </summary>
        /// <returns>Stringa con il nome dell'oggetto</returns>
        public override string getName()
        {
            return Name;
        }

        /// <summary>
        /// Ritorna il nome del campo da usare come chiave
        /// </summary>
        /// <returns>Stringa con nome della chiave</returns>
        public override string getPropKeyName()
        {
            return "Name";
        }

        /// <summary>
        /// Setta le coordinate della polilinea
        /// </summary>
        /// <param name="pt1">Prima coordinata</param>
        /// <param name="pt2">Seconda coordinata</param>
        public void setLine(core.point3D pt1, core.point3D pt2)
        {
            coords = new core.point3D[2];
            coords[0] = new core.point3D(pt1);
            coords[1] = new core.point3D(pt2);

            saveCoords(coords);
        }

        #endregion

        #region relazioni e trasformazioni

        /// <summary>
        /// Cambia il punto base
        /// </summary>
        /// <param name="pto">Dimensioni di spostamento</param>
        public virtual void changePuntoBase(core.point3D pto)
        {
            X += pto.x;
            Y += pto.y;
            Z += pto.z;
        }

        /// <summary>
        /// Muovi l'oggetto
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="dx">Dimensione X</param>
        /// <param name="dy">Dimensione Y</param>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            syncronize(false);
            X += dx;
            Y += dy;
            syncronize(true);
        }

        /// <summary>
        /// Muovi il vertice
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="index">Indice del vertice da muovere</param>
        /// <param name="dx">Dimensione X</param>
        /// <param name="dy">Dimensione Y</param>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords();
            if (object.Equals(coords, null)) return;

            coords[index - 1].x += dx;
            coords[index - 1].y += dy;

            saveCoords(coords);
        }

        /// <summary>
        /// Cancella un vertice
        /// </summary>
        /// <param name="index">Indice del vertice da cancellare</param>
        public virtual void removeVertex(int index)
        {
            coords = loadCoords();
            if (object.Equals(coords, null)) return;

            coords = core.Polygon.removeVertex(coords, index);
            coords = core.Polygon.trasform2Standard(coords);

            saveCoords(coords);
        }

        /// <summary>
        /// Aggiungi un vertice
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="index">Indice del vertice da aggiungere</param>
        /// <param name="x">Posizione X</param>
        /// <param name="y">Posizione Y</param>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords();
            if (object.Equals(coords, null)) return;

            core.csiRifInfo rif = getRif();
            coords = core.Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = core.Polygon.trasform2Standard(coords);

            saveCoords(coords);
        }

        /// <summary>
        /// Inserisci vertice relativo
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="index">indice del vertice da inserire</param>
        /// <param name="dx">Spostamento X</param>
        /// <param name="dy">Spostamento Y</param>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords();
            if (object.Equals(coords, null)) return;

            if (index < 1 || index > coords.Length) return;

            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;

            coords = core.Polygon.insertVertex(coords, index, x, y);

            saveCoords(coords);
        }

        /// <summary>
        /// Inverti direzione dei vertici
        /// </summary>
        public virtual void invertVertex()
        {
            coords = loadCoords();
            if (object.Equals(coords, null)) return;
            Array.Reverse(coords);

            saveCoords(coords);
        }

        /// <summary>
        /// Setta primo vertice
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="index">Indice del vertice impostato</param>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords();
            if (object.Equals(coords, null)) return;

            List<core.point3D> p = new List<core.point3D>();
            for (int i = index; i <= coords.Length; i++)
                p.Add(new core.point3D(coords[i - 1]));

            for (int i = 1; i < index; i++)
                p.Add(new core.point3D(coords[i - 1]));

            saveCoords(p.ToArray());
        }

        /// <summary>
        /// Controlla operazione su vertice
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="op">Operazione da controllare</param>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

        #endregion

        #region getter and setter

        /// <summary>
        /// Recupera ndo iniziale
        /// </summary>
        /// <returns>Nodo iniziale del link</returns>
        public csiObject getNode1()
        {
            csiObject obj = component.getObject(1001, "Name", this.Inlet);
            if (object.Equals(obj, null)) obj = component.getObject(1007, "Name", this.Inlet);
            if (object.Equals(obj, null)) obj = component.getObject(1009, "Name", this.Inlet);
            return obj;
        }

        /// <summary>
        /// Recupera nodo finale
        /// </summary>
        /// <returns>Nodo finale del link</returns>
        public csiObject getNode2()
        {
            csiObject obj = component.getObject(1001, "Name", Outlet);
            if (object.Equals(obj, null)) obj = component.getObject(1007, "Name", Outlet);
            if (object.Equals(obj, null)) obj = component.getObject(1009, "Name", Outlet);
            return obj;
        }

        /// <summary>
        /// Creo oggetto shape2D
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="rif">Oggetto riferimento</param>
        /// <returns>Il shape che viene creato sulla base dei comandi di disegno</returns>
        public override csiShape2D getShape2D(csiDrawMode mode, core.csiRifInfo rif)
        {
            csiShape2D shp = new csiShape2D(this);
            shp.setLink(csiType(), ID);
            shp.setTooltip(getTooltip(mode));

            coords = loadCoords();
            if (coords != null)
            {
                shp.setPolyline("", core.csiColor.foreground, coords, false, 0, "");

                if (csiType() == 1010)
                {
                    double r = 2000;
                    core.point3D p = getPointByProg(getLunghezza() / 2, false);
                    if (p != null)
                        shp.addCircle(p.x, p.y, r, PenStyle.solid, "", core.csiColor.blue);
                }
            }
            else return null;
            return shp;
        }
        #endregion

        #region gestione comandi
        /// <summary>
        /// Creo nuovo oggetto grafico
        /// </summary>
        /// <param name="req">Parametri di richiesta</param>
        /// <returns>Vero se l'oggetto è stato creato</returns>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand act = new csiActionCommand();
            act.cmd = 16;
            act.target = req.cadview;
            act.csiObj = component.getObject(csiType(), 0);
            act.csiObj.createDataRow();
            act.csiObj.setDefault();
            act.ot_type = csiType();
            act.component = component;
            if (!object.Equals(component.handleCommand(act), null)) return false;
            else return true;
        }

        /// <summary>
        /// Setta la posizione dell'oggetto
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="X">Array coordinate X</param>
        /// <param name="Y">Array coordinate Y</param>
        /// <param name="Z">Array coordinate Z</param>
        /// <returns>Ritorna sempre vero</returns>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            double eps = 1;
            core.csiRifInfo rif = new core.csiRifInfo(0, 0, 0, 1, 0);
            coords = new core.point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new core.point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);

            saveCoords(coords);

            if (!object.Equals(coords, null) && coords.Length >= 2)
            {
                csiObject obj = null;
                obj = csiSwmmNode.find(component, 1001, coords[0].toScale(0.01, 1), eps); if (!object.Equals(obj, null)) this.Inlet = obj.getVarS("Name"); else { }
                obj = csiSwmmNode.find(component, 1001, coords[X.Length - 1].toScale(0.01, 1), eps); if (!object.Equals(obj, null)) this.Outlet = obj.getVarS("Name"); else { }
            }

            return true;
        }

        /// <summary>
        /// Carica le coordinate dell'oggetto
        /// </summary>
        /// <returns>Coordiante dell'oggetto</returns>
        public override core.point3D[] loadCoords()
        {

            List<core.point3D> l = new List<core.point3D>();
            csiObject node1 = getNode1();
            csiObject node2 = getNode2();

            if (object.Equals(node1, null) || (object.Equals(node2, null))) return null;
            l.Add(new core.point3D(node1.getVarD("X") * 100, node1.getVarD("Y") * 100));

            string s = getVarS("Coordinate");
            if ((!object.Equals(s, null)) && (!s.Equals("")))
            {
                string[] args = s.Split(';');

                if (args.Length >= 3)
                {
                    for (int i = 1, j = 1; i <= args.Length; i += 3, j++)
                    {
                        double x = core.ExtConvert.ToDouble(args[i - 1]) * 100;
                        double y = core.ExtConvert.ToDouble(args[i + 0]) * 100;
                        double z = core.ExtConvert.ToDouble(args[i + 1]) * 100;

                        l.Add(new core.point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6)));
                    }
                }
            }

            l.Add(new core.point3D(node2.getVarD("X") * 100, node2.getVarD("Y") * 100));
            return l.ToArray();
        }

        /// <summary>
        /// Salva le coordinate dell'oggetto
        /// </summary>
        /// <param name="coords">Array delle coordiante</param>
        public override void saveCoords(core.point3D[] coords)
        {
            if (object.Equals(row, null)) return;

            string s = "";
            for (int z = 2; z < coords.Length; z++)
            {
                if (z > 2) s += ";";
                s += (coords[z - 1].x / 100).ToString() + ";";
                s += (coords[z - 1].y / 100).ToString() + ";";
                s += (coords[z - 1].z / 100).ToString();

            }
            setVar("Coordinate", s);
            this.coords = coords;
        }

        /// <summary>
        /// Copia coordinate
        /// </summary>
        /// <param name="csiObj">Oggeto sorgente</param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiSwmmLink obj = (csiSwmmLink)csiObj;
            setVar("X", obj.X);
            setVar("Y", obj.Y);
            setVar("Z", obj.Z);
            coords = obj.loadCoords();
            if (!object.Equals(coords, null))
                saveCoords(coords);
            else
            {
                syncronize(false);
                setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords();
                syncronize(true);
            }
        }

        /// <summary>
        /// Etichetta coordinate estese
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="x">Coordinata X</param>
        /// <param name="y">Coordinata Y</param>
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            csiObject map = component.getDrawObject(mode.cadView);
            core.csiRifInfo rif = getRif(map);

            int i = getIndexVertex(this.coords, x - rif.x, y - rif.y, 5);
            if (i > 0)
                return i.ToString();
            else
                return "";
        }

        /// <summary>
        /// Ritorna il riferimento
        /// </summary>
        /// <returns>riferimento a map</returns>
        public override core.csiRifInfo getRif()
        {
            return map.getChildRif();
        }

        /// <summary>
        /// Ritorna il riferimento
        /// </summary>
        /// <returns>riferimento a map</returns>
        public override core.csiRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }

        /// <summary>
        /// Controlla oggetto
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <returns>Vero se il controllo ha avuto successo</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if ((mode == csiObject.checkMode.insert) && (component.getDataCount(csiType(), "Name", Name) > 0))
                return csiCheck.getFalse("Name already present");
            else if (Name.Equals(""))
                return csiCheck.getFalse("Name missing");

            return csiCheck.getTrue();
        }

        /// <summary>
        /// Ritorna la lista dei commandi da aggiungere a quelli di default
        /// </summary>
        /// <returns>Dizionario dei comandi</returns>
        public override Dictionary<string, selneNor.Project.csiActionCommand> getCommands()
        {
            Dictionary<string, selneNor.Project.csiActionCommand> list = base.getCommands();
            if (object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();
            csiActionCommand act;

            act = new csiActionCommand(component, this);
            act.cmd = 6;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Properties";
            act.icon = 14;
            act.bCADView = true;
            act.bDataListView = true;
            list.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 17;
            act.cmd_cad = 6;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Update";
            act.icon = 1087;
            act.bCADView = true;
            act.bDataEditView = true;
            act.drawmode = 1;
            list.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 17;
            act.cmd_cad = 15;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Localize";
            act.icon = 10;
            act.bDataEditView = true;
            act.bDataListView = true;
            list.Add(act.title, act);

            if (!csiConfig.getValue("View2D.Disable", false))
            {
                act = new csiActionCommand(component, this);
                act.cmd = 17;
                act.cmd_cad = 7;
                act.action = -1;
                act.bMultipleAction = false;
                act.ot_type = csiType();
                act.objID = ID;
                act.title = "Modify shape from polyline";
                list.Add(act.title, act);

                act = new csiActionCommand(component, this);
                act.bSend2obj = true;
                act.cmd = -2;
                act.ot_type = csiType();
                act.objID = ID;
                act.title = "Grow vertices";
                act.bRefreshView = false;
                list.Add(act.title, act);

                act = new csiActionCommand(component, this);
                act.bSend2obj = true;
                act.cmd = -3;
                act.bRefreshView = false;
                act.ot_type = csiType();
                act.objID = ID;
                act.title = "Invert direction";
                act.bRefreshView = false;
                list.Add(act.title, act);

                act = new csiActionCommand(component, this);
                act.cmd = 17;
                act.cmd_cad = 5;
                act.action = list.Count + 1;
                act.ot_type = csiType();
                act.objID = ID;
                act.title = "Divide";
                list.Add(act.title, act);
            }

            act = new csiActionCommand(component, this);
            act.cmd = 26;
            act.ot_type = csiType();
            act.objID = ID;
            act.icon = 264;
            act.title = "Modify from coordinates";
            act.scala = 100;
            act.scala2 = 1;
            act.text = "metri";
            act.bMultipleAction = false;
            list.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            act.cmd = -4;
            act.icon = 264;
            act.bMultipleAction = false;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Viewer coordinates";
            act.bRefreshView = false;
            list.Add(act.title, act);

            return list;
        }

        #endregion

        #region geometria e punti oggetto
        /// <summary>
        /// Recupera la lunghezza dell'oggetto
        /// </summary>
        /// <returns>lunghezza dell'oggetto</returns>
        public virtual double getLunghezza() { return getLunghezza(true); }

        /// <summary>
        /// Recupera la lunghezza dell'oggetto
        /// </summary>
        /// <param name="b3D">Vero se 3D</param>
        /// <returns>Lunghezza dell'oggetto</returns>
        public virtual double getLunghezza(bool b3D)
        {
            double len = 0;
            if (object.Equals(coords, null)) coords = loadCoords();
            if (object.Equals(coords, null)) return len;

            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                    len += Math.Sqrt(
                        Math.Pow(coords[i].y - coords[i - 1].y, 2) +
                        Math.Pow(coords[i].x - coords[i - 1].x, 2) +
                        Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    len += Math.Sqrt(
                       Math.Pow(coords[i].y - coords[i - 1].y, 2) +
                       Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }
            return len;
        }

        /// <summary>
        /// Ritorna la geometria data l'array dei punti
        /// </summary>
        /// <param name="points">Punti</param>
        /// <returns>Geometria della polilinea</returns>
        public double[] calcGeometry(core.point3D[] points)
        {
            if (object.Equals(points, null)) return null;

            double[] X = new double[points.Length];
            double[] Y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                X[i - 1] = points[i - 1].x;
                Y[i - 1] = points[i - 1].y;
            }

            return core.geometry.calcGeometriaPolilinea(X, Y);
        }

        /// <summary>
        /// Ritorna l'indice del vertice se lo trova
        /// </summary>
        /// <param name="coords">Coordinate</param>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="eps">Epsilon</param>
        /// <returns>Indice del vertice se lo trova oppure 0</returns>
        public int getIndexVertex(core.point3D[] coords, double x, double y, double eps)
        {
            if (object.Equals(coords, null) || coords.Length == 0) return 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                double dx = System.Math.Abs(coords[i - 1].x - x);
                double dy = System.Math.Abs(coords[i - 1].y - y);
                if (dx <= eps && dy <= eps) return i;
            }
            return 0;
        }

        /// <summary>
        /// Ritorna l'indice del vertice più vicino
        /// </summary>
        /// <param name="coords">Coordinate</param>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <returns>Indice del vertice più vicino oppure 0</returns>
        public int getNearestVertex(core.point3D[] coords, double x, double y)
        {
            if (object.Equals(coords, null) || coords.Length == 0) return 0;

            core.point3D pt = new core.point3D(x, y, 0);
            int min = 1; double dist = core.geometry.getDist(pt, coords[0], true);

            for (int i = 2; i <= coords.Length; i++)
            {
                double dist1 = core.geometry.getDist(pt, coords[i - 1], true);
                if (dist1 < dist)
                {
                    dist = dist1;
                    min = i;
                }
            }
            return min;
        }

        /// <summary>
        /// Ritorna l'indice del vertice più vicino
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="coords">Coordinate</param>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="bLocal">Coordinate locali</param>
        /// <returns>Indice del vertice più vicino oppure 0</returns>
        public int getNearestVertex(csiDrawMode mode, core.point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal)
                return getNearestVertex(coords, x, y);

            csiObject map = component.getDrawObject(mode.cadView);
            core.csiRifInfo rif = getRif(map);
            return getNearestVertex(coords, x - rif.x, y - rif.y);
        }

        /// <summary>
        /// Recupera la progressiva dato un punto
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="bLocal">Vero se locale</param>
        /// <returns>Progressiva</returns>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double prog = 0;
            coords = loadCoords();
            int i = getNearestVertex(mode, coords, x, y, bLocal);
            if (i == 0) return prog;

            double len = core.geometry.getDist(x, y, coords[i - 1].x, coords[i - 1].y);
            double ang = 0;

            if (i == 1)
            {
                ang = core.geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 0].x, coords[i - 0].y);
                prog = getProg(i, false) + len * Math.Cos(ang);
            }
            else if (i == getNumVertex())
            {
                ang = core.geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 2].x, coords[i - 2].y);
                prog = getProg(i, false) + len * Math.Cos(ang);
            }
            else
            {
                double len1 = core.geometry.getDist(x, y, coords[i - 2].x, coords[i - 2].y);
                double len2 = core.geometry.getDist(x, y, coords[i - 0].x, coords[i - 0].y);

                if (len2 < len1)
                    ang = core.geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 0].x, coords[i - 0].y);
                else
                    ang = core.geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 2].x, coords[i - 2].y);

                prog = getProg(i, false) + len * Math.Cos(ang);
            }

            return prog;
        }

        /// <summary>
        /// Dividi dal vertice i
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="i">Indice del vertice da dividere</param>
        public void splitByVertex(csiDrawMode mode, int i)
        {
            csiSwmmLink obj = (csiSwmmLink)clone();
            if (!object.Equals(obj, null))
            {
                obj.setDefault();
                obj.copyFrom(this);

                obj.coords = loadCoords();
                List<core.point3D> p = new List<core.point3D>();
                for (int k = i; k <= obj.coords.Length; k++)
                    p.Add(new core.point3D(obj.coords[k - 1]));
                obj.saveCoords(p.ToArray());

                component.addNewObject(obj);

                p.Clear();
                for (int k = 1; k <= i; k++)
                    p.Add(new core.point3D(coords[k - 1]));
                this.saveCoords(p.ToArray());
            }
        }

        /// <summary>
        /// Controlla se primo
        /// </summary>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <returns>Vero se le coordinate corrispondono con l'inizio dell'oggetto</returns>
        public bool isStartVertex(double x, double y)
        {
            double eps = 0.01;

            coords = loadCoords();

            if (object.Equals(coords, null) || coords.Length == 0) return false;
            if (System.Math.Abs(coords[0].x - x) > eps || System.Math.Abs(coords[0].y - y) > eps) return false;

            return true;
        }

        /// <summary>
        /// Ritorna vero se ad x,y corrisponde l'ultimo punto dell'oggetto
        /// </summary>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <returns>Vero se le coordinate corrispondono con l'ultimo vertice dell'oggetto</returns>
        public bool isEndVertex(double x, double y)
        {
            double eps = 0.01;

            coords = loadCoords();

            if (object.Equals(coords, null) || coords.Length == 0) return false;
            if (System.Math.Abs(coords[coords.Length - 1].x - x) > eps || System.Math.Abs(coords[coords.Length - 1].y - y) > eps) return false;

            return true;
        }

        /// <summary>
        /// Ritorna l'angolo di rotazione di un vertice
        /// </summary>
        /// <param name="i">Indice del vertice</param>
        /// <param name="pos">posizione</param>
        /// <returns>Il rotazione del vertice</returns>
        public double getRotZVertex(int i, int pos)
        {
            double b1 = 0, b2 = 0;

            if (object.Equals(coords, null)) coords = loadCoords();

            if ((i > 1) && (coords.Length >= i))
                b1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;

            if (i < coords.Length)
                b2 = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;

            if (pos == 0)
            {
                if (b1 != 0) return b1;
                else if (b2 != 0) return b2;
                else return 0;
            }
            else if (pos == 1)
                return b1;
            else if (pos == 2)
                return b2;
            else if (pos == 3)
                return (b2) - (b1);
            else
                return 0;
        }

        /// <summary>
        /// Recupera il primo vertice
        /// </summary>
        /// <returns>Il primo vertice</returns>
        public core.point3D getFirstVertex()
        {
            if (object.Equals(coords, null)) coords = loadCoords();
            if (object.Equals(coords, null)) return null;
            return coords[0];
        }

        /// <summary>
        /// Recupera l'ultimo vertice
        /// </summary>
        /// <returns>L'ultimo vertice</returns>
        public core.point3D getLastVertex()
        {
            if (object.Equals(coords, null)) coords = loadCoords();
            if (object.Equals(coords, null)) return null;
            return coords[coords.Length - 1];
        }

        /// <summary>
        /// Recupera un vertice
        /// </summary>
        /// <param name="i">Indice del vertice</param>
        /// <returns>Il vertice</returns>
        public core.point3D getVertex(int i)
        {
            if (object.Equals(coords, null)) coords = loadCoords();
            if (object.Equals(coords, null)) return null;
            return coords[i - 1];
        }

        /// <summary>
        /// Recupera il numero di vertici
        /// </summary>
        /// <returns>Numero di vertici</returns>
        public int getNumVertex()
        {
            if (object.Equals(coords, null)) coords = loadCoords();
            if (object.Equals(coords, null)) return 0;
            return coords.Length;
        }

        /// <summary>
        /// Eventi sull'espansione vertici
        /// </summary>
        /// <param name="numVertexBefore">Numero vertici prima dell'espansione</param>
        public virtual void onExpandVertex(int numVertexBefore) { }

        /// <summary>
        /// Espandi vertie
        /// </summary>
        public void expandVertex()
        {
            List<core.point3D> points = new List<core.point3D>();
            coords = loadCoords();
            int numVertexBefore = coords.Length;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    core.point3D p1 = coords[i - 1];
                    core.point3D p2 = coords[i];
                    core.point3D p3 = new core.point3D((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);

                    points.Add(p1);
                    points.Add(p3);
                }
                else points.Add(coords[i - 1]);
            }

            saveCoords(points.ToArray());
            onExpandVertex(numVertexBefore);
        }

        /// <summary>
        /// Recuper progressiva del vertice
        /// </summary>
        /// <param name="v">Numero vertice</param>
        /// <param name="b3D">Se vero 3D</param>
        /// <returns>Progressiva del vertice</returns>
        public double getProg(int v, bool b3D)
        {
            double prog = 0;

            if (object.Equals(coords, null))
                coords = loadCoords();

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) prog += core.geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (i == v) break;
            }

            return prog;
        }

        /// <summary>
        /// Recupero vertice dalla progressiva
        /// </summary>
        /// <param name="prog">Progressiva</param>
        /// <param name="b3D">Se vero 3D</param>
        /// <returns>Vertice corrispondente alla progressiva</returns>
        public int getVertexByProg(double prog, bool b3D)
        {
            double prog1 = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) prog1 += core.geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (System.Math.Abs(prog - prog1) < core.geometry.PREC) return i;
            }
            return 0;
        }

        /// <summary>
        /// Recupero coordinate del punto dalla progressiva
        /// </summary>
        /// <param name="prog">Progressiva</param>
        /// <param name="b3D">Se vero 3D</param>
        /// <returns>Punto corrispondente alla progressiva</returns>
        public core.point3D getPointByProg(double prog, bool b3D)
        {
            double prog1 = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) prog1 += core.geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (prog1 - prog > 0)
                {
                    double Lt = prog - getProg(i - 1, b3D);

                    core.point3D pn = new core.point3D(0, 0);
                    double c = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
                    pn.x = (coords[i - 2].x + Lt * Math.Cos(c));
                    pn.y = (coords[i - 2].y + Lt * Math.Sin(c));
                    return pn;
                }
            }
            return new core.point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y, 0);
        }

        /// <summary>
        /// Recupero elementi convergenti sul punto
        /// </summary>
        /// <param name="elements">Elementi da analizzare</param>
        /// <param name="pt">Punto di convergenza</param>
        /// <param name="prec">Precisione</param>
        /// <param name="excludeName">Nome da escludere</param>
        /// <returns>Lista di elementi che convergono in pt</returns>
        public static string[] getConvergentElements(csiObject[] elements, core.point3D pt, double prec, string excludeName)
        {
            List<string> list = new List<string>();
            if (!object.Equals(elements, null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement el = (csiElement)elements[i - 1];
                    if (el.Nome.Equals(excludeName)) continue;

                    el.coords = el.loadCoords();
                    if (el.coords[0].Equal2D(pt, prec))
                        list.Add("I." + el.getName());
                    else if (el.coords[el.coords.Length - 1].Equal2D(pt, prec))
                        list.Add("E." + el.getName());
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Ritorna il tipo del vertice
        /// </summary>
        /// <returns>Il tipo del vertice</returns>
        public virtual int getTypeVertex()
        {
            return 154;
        }

        /// <summary>
        /// Crea una copia dei vertici dell'oggetto
        /// </summary>
        public virtual void makeVertex()
        {
            core.csiRifInfo rif = getRif();

            coords = loadCoords();                       

            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice v = new csiVertice(component);
                v.createDataRow();
                v.setDefault();                
                v.Tipologia = component.getDefaultTipologia(v.csiType()).Nome;                
                v.Link = this.getLink();
                v.LinkPos = i.ToString();
                v.Nome = Name + "." + i.ToString();
                v.X = (rif.x + coords[i - 1].x) / 100;
                v.Y = (rif.y + coords[i - 1].y) / 100;
                component.addNewObject(v);
            }
        }

        /// <summary>
        /// Mostra i vertici dell'oggetto nella lista
        /// </summary>
        public virtual void showVertex()
        {
            csiActionCommand act = new csiActionCommand(component, this);
            act.cmd = 1;
            act.ot_type = getTypeVertex();
            act.title = "Vertici di " + objectName() + "." + Name;
            component.handleCommand(act);
        }

        /// <summary>
        /// Disegna i vertici dell'oggetto
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <param name="bOnlyInternal">Se vero disegna solo quelli interni</param>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            int i1 = component.getDataCount(getTypeVertex());
            if (i1 <= 1) return;

            int i = 1, j = i1;
            if (bOnlyInternal) { i = 2; j = i1 - 1; }

            for (int i2 = i; i2 <= j; i2++)
                ((csiVertice)component.getObject(getTypeVertex(), i2)).draw(mode);
        }

        /// <summary>
        /// Ritorna le coordinate assolute del punto base
        /// </summary>
        /// <returns>X,Y,Z</returns>
        public override core.point3D getBasePoint()
        {
            return new core.point3D(X, Y, Z);
        }

        /// <summary>
        /// Eventi on change base point
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            UpdateDraw = true;
        }

        /// <summary>
        ///  Get bounds of object
        /// </summary>
        /// <returns>A,B,C,D</returns>
        public double[] getBounds()
        {
            double[] xy = { 1E+10, 1E+10, -1E+10, -1E+10 };

            coords = loadCoords();
            foreach (core.point3D pt in coords)
            {
                if (pt.x < xy[0]) xy[0] = pt.x;
                if (pt.x > xy[2]) xy[2] = pt.x;

                if (pt.y < xy[1]) xy[1] = pt.y;
                if (pt.y > xy[3]) xy[3] = pt.y;
            }
            return xy;
        }

        /// <summary>
        /// Fire on change base point
        /// </summary>
        /// <param name="mode">Modalità di diseno</param>
        /// <param name="fromPt">Da</param>
        /// <param name="toPt">A</param>
        public virtual void OnChangeBasePoint(csiDrawMode mode, core.point3D fromPt, core.point3D toPt)
        {
            UpdateDraw = true;
        }
        #endregion

        #region proprietà

        /// <summary>
        /// Nome dell'oggetto
        /// </summary>
        [Description("Name"), Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get { return getVarS("Name"); }
            set { if (checkPrimaryKey("Name", value)) setVar("Name", value); else showPrimaryKey("Name"); }
        }

        /// <summary>
        /// Node on inlet
        /// </summary>
        [Description("Name of the node on the inlet end of conduit"), Category(catGeneral)]
        public string Inlet
        {
            get { return getVarS("Inlet"); }
            set { setVar("Inlet", value); }
        }

        /// <summary>
        /// Node on outlet
        /// </summary>
        [Description("Name of the node on the outlet end of conduit"), Category(catGeneral)]
        public string Outlet
        {
            get { return getVarS("Outlet"); }
            set { setVar("Outlet", value); }
        }

        /// <summary>
        /// Length
        /// </summary>
        [SdMAttribute(core.uSdM.m, core.uSdM.ft)]
        [DisplayName("Length")]
        [Description("Length of the conduit"), Category(catGeneral)]
        public double Length
        {
            get { return getVarD("Length"); }
            set { setVar("Length", value); }
        }

        /// <summary>
        /// Coordinata relativa X del punto base
        /// </summary>
        [SdMAttribute(core.uSdM.cm, core.uSdM.inch)]
        [Decimal(2), TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Coordinata relativa X del punto base"), Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double X
        {
            get
            {
                if (object.Equals(coords, null)) coords = loadCoords();
                if (object.Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].x;
            }
            set
            {
                if (object.Equals(coords, null)) coords = loadCoords();
                if (object.Equals(coords, null)) return;
                if (coords.Length == 0) return;

                double diff = value - coords[0].x;
                foreach (core.point3D p in coords) p.x += diff;
                saveCoords(coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Coordinata relativa Y del punto base
        /// </summary>
        [SdMAttribute(core.uSdM.cm, core.uSdM.inch)]
        [Decimal(2), TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Coordinata relativa Y del punto base"), Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Y
        {
            get
            {
                if (object.Equals(coords, null)) coords = loadCoords();
                if (object.Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;

                return coords[0].y;
            }
            set
            {
                if (object.Equals(coords, null)) coords = loadCoords();
                if (object.Equals(coords, null)) return;
                if (coords.Length == 0) return;

                double diff = (value - coords[0].y);
                foreach (core.point3D p in coords) p.y += diff;
                saveCoords(coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Coordinata relativa Z del punto base
        /// </summary>
        [Description("Coordinata relativa Z del punto base"), Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Z
        {
            get
            {
                if (object.Equals(coords, null)) coords = loadCoords();
                if (object.Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].z;
            }
            set
            {
                if (object.Equals(coords, null)) coords = loadCoords();
                if (object.Equals(coords, null)) return;
                if (coords.Length == 0) return;

                double diff = (value - coords[0].z);
                foreach (core.point3D p in coords) p.z += diff;
                saveCoords(coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Coordinate assolute del punto base
        /// </summary>
        [SdMAttribute(core.uSdM.cm, core.uSdM.inch)]
        [Description("Coordinate assolute del punto base"), Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        [Browsable(false)]
        public string PuntoBase
        {
            get
            {
                core.csiRifInfo rif = getRif();
                core.csiRifInfo rif1 = getRif(rif.x + X, rif.y + Y);

                double pX = rif1.x + X;
                double pY = rif1.y + Y;
                double pZ = rif1.z + Z;

                string p = "(" + pX.ToString("0.00") + "," + pY.ToString("0.00") + "," + pZ.ToString("0.00") + ")";
                return p;
            }
        }

        /// <summary>
        /// Coordinate
        /// </summary>
        [SdMAttribute(core.uSdM.cm, core.uSdM.inch)]
        [Description("Coordinate"), Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Json(true)]
        public core.point3D[] Coordinate
        {
            get
            {
                return loadCoords();
            }
        }
        #endregion

        #region Action e disegno

        /// <summary>
        /// Apro oggetto da csiComponent
        /// </summary>
        /// <param name="sender">Oggetto del comando</param>
        /// <param name="action">Azione</param>
        /// <param name="param1">Parametro 1</param>
        /// <param name="param2">Parametro 2</param>
        /// <param name="param3">Parametro 3</param>
        /// <returns>Torna vero se l'azione è stata eseguita</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            string cmd = component.getCommandKey(getCommands(), action);

            #region AZIONI

            if (cmd.Equals("Divide"))
            {
                if (getNumVertex() < 3)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }
                if (!param3.Equals(""))
                {
                    string[] p = param3.Split(';');
                    if (p.Length == 2)
                    {
                        int i = getNearestVertex(coords, Convert.ToDouble(p[0]), Convert.ToDouble(p[1]));
                        if (i >= 1)
                        {
                            splitByVertex(((selneNor.GUI.IEdsCADView)sender).getCsiDrawMode(), i);
                            return true;
                        }
                    }
                    return true;
                }
            }
            else
            {
                #region comandi polyline e vertex

                if (action == 99)
                    return false;

                else if (action == -1)
                {
                    setVar("Coordinate", param3);
                    return true;
                }
                else if (action == -2)
                {
                    expandVertex();
                    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                    return true;
                }
                else if (action == -3)
                {
                    invertVertex();
                    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                    return true;
                }
                else if (action == -4)
                {
                    component.clearData(getTypeVertex());
                    makeVertex();
                    showVertex();
                    return true;
                }
                #endregion
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Disegna l'elemento
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        public override void draw(csiDrawMode mode)
        {
            csiObject map = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), core.csiColor.foreground, 0, true);

            string layer = mode.cadView.changeLayer(getLayerName(mode));

            component.drawReferences(mode, getLink());

            if (mode.drawmode == 0)
            {
                core.csiRifInfo rif = getRif(map);
                csiShape2D shp = getShape2D(mode, rif);
                if (!object.Equals(shp, null)) shp.draw(mode.cadView);
            }

            mode.cadView.changeLayer(layer);
        }
        #endregion

        class objStringConverter : StringConverter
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
                return null;
            }
        }
    }
}
