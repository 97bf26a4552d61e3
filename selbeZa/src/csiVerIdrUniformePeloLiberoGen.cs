/*
 * Checks a free-polygon open-channel section whose vertices are kept in the object variable
 * "Punti" as one semicolon-separated string of x;y;z triples, with the coords field caching the
 * parsed array. Points arrive through setLocation (drawn positions shifted relative to the
 * reference point), moveVertex or the Punti property. Every write goes through saveCoords, which
 * updates both the string and the cache. createSez then builds a sezGen section from the formula
 * type and K, taking the outline from the selected tipologia when it has one and from Punti
 * otherwise.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;

#endregion

namespace selbeZa
{
    /// <summary>
    /// VerIdrUniformePeloLiberoGen class definition
    /// </summary>
    public partial class csiVerIdrUniformePeloLiberoGen : csiVerIdrUniformePeloLibero, ICsiPolyline, ICsiObject
    {
        #region constructors

        public csiVerIdrUniformePeloLiberoGen(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrUniformePeloLiberoGen(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVerIdrUniformePeloLiberoGen(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        #endregion constructors

        #region default

        /// <summary>
        /// set default parameters
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Assigned after base.setDefault so this value is kept over whatever the base assigns
            // to h.
            h = 0.5;
        }

        #endregion default

        #region Attributes

        /// <summary>
        /// Static, so one table is shared by every instance of this class.
        /// </summary>
        public static DataTable _data;
        /// <summary>
        /// Cache of the parsed vertices: once it is non-null, loadCoords returns it without
        /// rereading "Punti", so the string and this array should only change together through
        /// saveCoords.
        /// </summary>
        public point3D[] coords;

        #endregion Attributes

        #region public methods

        /// <summary>
        /// return the name of the object
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoGen";
        }

        /// <summary>
        /// return the type of the object
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return (int)csiTypes.VerIdrUniformePeloLiberoGen;
        }

        /// <summary>
        /// return the icon of the object
        /// </summary>
        /// <param name="mode">mode</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return csiIcons.TerChimMin;
        }

        /// <summary>
        /// check the action selected
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiActionCommand.Menu.List)
            {
                // Data and Results lists show the same three columns, and DataResults appends
                // "Q,h" as a further entry.
                if (ac.mode == (int)csiActionCommand.List.Data ||
                    ac.mode == (int)csiActionCommand.List.Results)
                    ac.columns = "Nome;Pendenza;Qmax";
                else if (ac.mode == (int)csiActionCommand.List.DataResults)
                    ac.columns = "Nome;Pendenza;Qmax;Q,h";
            }
            return ac;
        }

        #region ICsiPolyline Members

        /// <summary>
        /// set position
        /// </summary>
        /// <param name="mode">drawmode</param>
        /// <param name="X">array of x coordinate</param>
        /// <param name="Y">array of y coordinate</param>
        /// <param name="Z">array of z coordinate</param>
        /// <param name="req">object request</param>
        /// <param name="index">index vertex</param>
        /// /// <returns></returns>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // Vertices are stored relative to the reference point: a drawn point (105, 52) with
            // rif at (100, 50) is saved as (5, 2, 0). Any Z input is dropped and replaced by 0.
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++) coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0.0);
            // Persists the new array and replaces the cache. This method reports success in every
            // case.
            saveCoords(mode.drawmode, coords);
            return true;
        }

        /// <summary>
        /// set first point vertex
        /// </summary>
        /// <param name="mode">drawmode</param>
        /// <param name="index">vertex index</param>
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
        }

        /// <summary>
        /// move a vertex increment x and y
        /// </summary>
        /// <param name="mode">drawmode</param>
        /// <param name="index">vertex index</param>
        /// <param name="dx">x coord</param>
        /// <param name="dy">y coord</param>
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            // index is 1-based, so index 1 moves coords[0]. Only x and y of that vertex shift, the
            // result is saved back, and the linked view, if any, is redrawn.
            coords = loadCoords(mode.drawmode);
            if (coords != null)
            {
                if (index <= coords.Length)
                {
                    coords[index - 1].x += dx;
                    coords[index - 1].y += dy;
                    saveCoords(mode.drawmode, coords);
                    if (mode.associateView != null) mode.associateView.RefreshView(this);
                }
            }
        }

        public void removeVertex(int index)
        {
            List<point3D> l = new List<point3D>(loadCoords(0));
            if (index < 1 || index > l.Count) return;
            l.RemoveAt(index - 1);
            saveCoords(0, l.ToArray());
        }

        public point3D getVertex(int index)
        {
            coords = loadCoords(0);
            if (coords == null || index < 1 || index > coords.Length) return null;
            return coords[index - 1];
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            List<point3D> l = new List<point3D>(loadCoords(mode.drawmode));
            l.Insert(Math.Min(Math.Max(index, 0), l.Count), new point3D(x, y, 0.0));
            saveCoords(mode.drawmode, l.ToArray());
        }

        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            point3D p = getVertex(index);
            if (p != null) insertVertex(mode, index, p.x + dx, p.y + dy);
        }

        public void invertVertex()
        {
            List<point3D> l = new List<point3D>(loadCoords(0));
            l.Reverse();
            saveCoords(0, l.ToArray());
        }

        // progressiva del vertice v (base 1) lungo la poligonale
        public double getProg(int v, bool b3D)
        {
            coords = loadCoords(0);
            double prog = 0;
            for (int i = 2; i <= v && i <= coords.Length; i++)
            {
                double dx = coords[i - 1].x - coords[i - 2].x, dy = coords[i - 1].y - coords[i - 2].y, dz = b3D ? coords[i - 1].z - coords[i - 2].z : 0;
                prog += Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
            return prog;
        }

        /// <summary>
        /// get the vertex nearest x,y point
        /// </summary>
        /// <param name="mode">drawmode</param>
        /// <param name="coords">array coords</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="bLocal">local</param>
        /// <returns>index</returns>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            return 0;
        }

        /// <summary>
        /// get string with result operation
        /// </summary>
        /// <param name="mode">drawmode</param>
        /// <param name="op">operation selected</param>
        /// <returns></returns>
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

        /// <summary>
        /// return the lenght of the polyline
        /// </summary>
        /// <param name="b3D"></param>
        /// <returns></returns>
        public double getLunghezza(bool b3D)
        {
            return 0.0;
        }

        /// <summary>
        /// return the coords array
        /// </summary>
        /// <param name="drawmode">drawmode</param>
        /// <returns>array </returns>
        public override point3D[] loadCoords(int drawmode)
        {
            // A non-null cache wins, so after the first parse the stored string is not read again
            // until the cache is replaced.
            if (!object.Equals(coords, null)) return coords;
            string v = getVarS("Punti");
            // A missing or empty "Punti" variable yields null rather than an empty array.
            if (object.Equals(v, null)) return null;
            if (v.Equals("")) return null;
            string[] coo = v.Split(';');
            // Fewer than nine values, meaning fewer than three points, counts as no polygon and
            // also returns null.
            if (coo.Length < 3 * 3) return null;
            coords = new point3D[coo.Length / 3];
            // Reads the values three at a time as x, y, z: "0;0;0;200;0;0;200;100;0" gives
            // (0,0,0), (200,0,0), (200,100,0).
            for (int i = 1, k = 1; i <= coo.Length; i += 3, k++) coords[k - 1] = new point3D(ToDouble(coo[i - 1]), ToDouble(coo[i]), ToDouble(coo[i + 1]));
            return coords;
        }

        /// <summary>
        /// save coords in variable
        /// </summary>
        /// <param name="drawmode">drawmode</param>
        /// <param name="coords">array coord</param>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // Without a backing row nothing is stored, and the coords cache is left as it was.
            if (object.Equals(row, null)) return;
            string v = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) v += ";";
                // Each vertex is written as x;y;z, and vertices are joined by the same separator,
                // giving the flat list that loadCoords parses.
                v += coords[i - 1].x.ToString() + ";" + coords[i - 1].y.ToString() +";" + coords[i - 1].z.ToString(); ;
            }
            setVar("Punti", v);
            // The cache is updated last so that loadCoords returns exactly what was just written.
            this.coords = coords;
        }
        #endregion ICsiPolyline Members

        /// <summary>
        /// create table
        /// </summary>
        /// <returns></returns>
        public static DataTable createData()
        {
            // Builds a fresh X, Y, K table on every call; the local variable hides the static
            // _data field, which is therefore not assigned here.
            DataTable _data = new DataTable();
            _data.TableName = "Generica";
            _data.Columns.Clear();
            _data.Columns.Add(new DataColumn("X"));
            _data.Columns.Add(new DataColumn("Y"));
            _data.Columns.Add(new DataColumn("K"));
            return _data;
        }

        #endregion public methods

        #region public funcion

        /// <summary>
        /// crea oggettosezione
        /// </summary>
        public override void createSez()
        {
            // The section takes the formula type derived from Formula and the current K. The
            // outline is supplied in the next step.
            sez = new sezGen("Sez", DefNet.getTipoFormula(Formula), K);
            csiTipologia tip = component.getTipologia(Tipologia, true);
            // A tipologia with its own 2D outline takes precedence over this object's Punti. Both
            // branches pass the same 0.01 argument to setCoords.
            if (tip != null && tip.Forma2D.Punti != null)
                ((sezGen)sez).setCoords(tip.Forma2D.Punti, 0.01);
            else 
                ((sezGen)sez).setCoords(point3D.getList3D(Punti), 0.01);
        }

        /// <summary>
        /// pre change tipologia
        /// </summary>
        public override void onChangeTipologia()
        {
            csiTipologia tip = component.getTipologia(Tipologia, true);
            if (!object.Equals(tip, null))
            {
            }
        }

        /// <summary>
        /// post change scabrezza
        /// </summary>
        public override void onChangeScabrezza()
        {
            // Resets K to the default roughness of the current formula through setVar, so the
            // check in the K setter does not run.
            setVar("K", DefNet.getDefaultScabrezza(Formula));
        }

        /// <summary>
        /// recalculate variables
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
           return base.recalc(name); 
        }
        #endregion public funcion

        #region properties

        /// <summary>
        /// punti della sezione
        /// </summary>
        [Editor(typeof(edsCoords2DEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Punti")]
        [Category("B) Sezione")]
        public point2D[] Punti
        {
            // When nothing or "0" is stored, a default rectangle (0,0), (200,0), (200,100),
            // (0,100) is saved first. Reading Punti can therefore write to the object.
            get {
                string v = getVarS("Punti");
                if (v.Equals("") || v.Equals("0"))
                {
                    point2D[] pt = new point2D[4];
                    pt[0] = new point2D(0, 0);
                    pt[1] = new point2D(200, 0);
                    pt[2] = new point2D(200, 100);
                    pt[3] = new point2D(0, 100);
                    saveCoords(0, point3D.getList3D(pt));
                }
                // Reads through loadCoords, so the cached array is returned whenever it is
                // present.
                return point2D.getList2D(loadCoords(0), 1, 1); 
            }
            // Assigning replaces the whole vertex list and the cache at once through saveCoords.
            set { saveCoords(0, point3D.getList3D(value)); }
        }

        /// <summary>
        /// coefficiente di scabrezza
        /// </summary>
        [DisplayName("Scabrezza")]
        [Description("Coefficiente di scabrezza")]
        [Category("B) Sezione")]
        public double K
        {
            get { return getVarD("K"); }
            set
            {
                        // DefNet.checkScabrezza returns an empty string when the value is accepted
                        // for the current formula. Any other text is shown to the user, and the
                        // previous K is kept.
                        string ret = DefNet.checkScabrezza(Formula, value);
                        if (!ret.Equals(""))
                            csiActionCommand.ShowMessage(component, this, ret);
                        else setVar("K", value);
                    }
        }

        #endregion properties

        #region Zenlelix Members

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }

        #endregion
    }
}
