/*
 * Checks uniform free-surface flow in a channel whose cross-section is a free polyline of
 * user-edited points, not a fixed shape. The points are kept in two places: the "Punti" variable
 * holds them as one flat "x;y;z;x;y;z…" string, and the public coords field caches them as an
 * array. loadCoords returns the cache whenever it is set and only parses "Punti" otherwise;
 * saveCoords writes the string and replaces the cache. setLocation and moveVertex both go through
 * saveCoords, so the two stay in step. createSez builds the hydraulic section from the typology's
 * 2D shape when it has points, and from Punti otherwise.
 */
using selviRen;using selneNor.Properties;using EDSDB;using selneNor.Components;
using selneNor.Geom;using selneNor.SOL3;using selneNor.Parameters;using selneNor.LabelInfo;
using System;using System.Collections.Generic;using System.ComponentModel;using csiFileIo;
using System.Diagnostics;using System.Drawing;using System.Drawing.Drawing2D;using System.Drawing.Design;
using System.IO;using System.Linq;using System.Runtime.InteropServices;
using System.Data;using System.Globalization;using selneNor;using selneNor.core;using System.Text;using selneNor.Gis;
namespace selneNor
{
    public class csiVerIdrUniformePeloLiberoGen : csiVerIdrUniformePeloLibero, ICsiPolyline
    {
        #region vars

        /// <summary>
        /// Cached vertex list. Once it is set, loadCoords returns it without rereading "Punti", so
        /// a change made straight to the variable is not seen until saveCoords or setLocation
        /// replaces the cache.
        /// </summary>
        public point3D[] coords;
        #endregion

        #region costruttori

        public csiVerIdrUniformePeloLiberoGen(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoGen(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
            // Overrides the starting flow depth chosen by base.setDefault, so it must come after
            // that call.
            h = 0.5;
        }
        #endregion

        #region Object

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoGen";
        }

        public override int csiType()
        {
            return (int)DefType.dfIdrUniformPelLibGenerico;
        }

        public override int getIcon(int mode)
        {
            return 1209;
        }
        #endregion

        #region class attributes

        [Editor(typeof(edsCoords2DEditor), typeof(UITypeEditor))]
        [Description("Punti")]
        [Category("B) Sezione")]
        public point2D[] Punti
        {
            get
            {
                string s = getVarS("Punti");
                // An unset list, stored as either an empty string or "0", is seeded with a 200 ×
                // 100 rectangle: (0,0), (200,0), (200,100), (0,100). It is saved at once, so the
                // first read of an unset object also writes "Punti" and fills the cache.
                if (s.Equals("") || s.Equals("0"))
                {
                    point2D[] p = new point2D[4];
                    p[0] = new point2D(0, 0);
                    p[1] = new point2D(200, 0);
                    p[2] = new point2D(200, 100);
                    p[3] = new point2D(0, 100);
                    saveCoords(point3D.getList3D(p));
                }
                return point2D.getList2D(loadCoords(), 1, 1);
            }
            set { saveCoords(point3D.getList3D(value)); }
        }

        [DisplayName("Scabrezza")]
        [Description("Coefficiente di scabrezza")]
        [Category("B) Sezione")]
        public double K
        {
            get { return getVarD("K"); }
            set
            {
                // checkScabrezza returns an empty string when the value is accepted for the
                // current Formula. Otherwise it returns a message, which is shown, and K keeps its
                // old value.
                string s = DefNet.checkScabrezza(Formula, value);
                if (!s.Equals(""))
                    csiActionCommand.ShowMessage(component, this, s);
                else
                    setVar("K", value);
            }
        }
        #endregion

        #region Methods

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }

        public static DataTable _data = null;
        public void removeVertex(int index)
        {
            throw new NotImplementedException();
        }

        public point3D getVertex(int index)
        {
            throw new NotImplementedException();
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw new NotImplementedException();
        }

        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotImplementedException();
        }

        public void invertVertex()
        {
            throw new NotImplementedException();
        }

        public double getProg(int v, bool b3D)
        {
            throw new NotImplementedException();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For the table-edit command, modes 0 and 1 get the name, slope and Qmax columns, and
            // mode 2 adds the "Q,h" column. Any other command is returned unchanged.
            if (ac.cmd == csiCommands.cmdEditNameDate)
            {
                if (ac.mode == 0 || ac.mode == 1)
                    ac.columns = "Nome;Pendenza;Qmax";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Pendenza;Qmax;Q,h";
            }
            return ac;
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiRifInfo ri = getRif();
            // Each point is stored relative to the reference returned by getRif, with z forced to
            // 0. For example, X = 105 with ri.x = 100 is saved as x = 5. The method always reports
            // success.
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - ri.x, Y[i - 1] - ri.y, 0);
            saveCoords(coords);
            return true;
        }
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
        }
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords();
            if ((coords == null) || (index > coords.Length))
                return;
            // The index is 1-based, so index 1 moves coords[0]. An index past the last vertex
            // makes the method return without changing anything.
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            saveCoords(coords);
            // The view is refreshed only after the move has been saved, so it redraws from the
            // updated coordinates.
            if (mode.associateView != null)
                mode.associateView.RefreshView(this);
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            return 0;
        }
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }
        public double getLunghezza(bool b3D)
        {
            return 0;
        }
        public override point3D[] loadCoords()
        {
            if (!Equals(coords, null))
                return coords;
            string s = getVarS("Punti");
            if (Equals(s, null)) return null;
            if (s.Equals("")) return null;
            string[] tmp = s.Split(';');
            // At least nine tokens are needed, meaning three points, before a list is parsed.
            // Shorter strings yield null, and so does the seeded default until it is read through
            // Punti.
            if (tmp.Length < 9) return null;
            coords = new point3D[tmp.Length / 3];
            // Tokens are read in triples as x, y, z. For example, "0;0;0;2;0;0;2;1;0" gives the
            // three points (0,0,0), (2,0,0) and (2,1,0).
            for (int i = 1, j = 1; i <= tmp.Length; i += 3, j++)
                coords[j - 1] = new point3D(ToDouble(tmp[i - 1]), ToDouble(tmp[i]), ToDouble(tmp[i + 1]));
            return coords;
        }

        public override void saveCoords(point3D[] coords)
        {
            // With no data row behind the object, nothing is written and the cache is not updated
            // either.
            if (Equals(row, null)) return;
            string s = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    s += ";";
                // Values are written with plain ToString, which uses the current culture, and
                // points are joined with the same ";" separator as their components. loadCoords
                // therefore relies on counting tokens in threes.
                s += coords[i - 1].x.ToString() + ";" + coords[i - 1].y.ToString() + ";" + coords[i - 1].z.ToString();
            }
            setVar("Punti", s);
            this.coords = coords;
        }
        public static DataTable createData()
        {
            // Returns an empty, unattached table named "Generica". Its X, Y and K columns are
            // created by name only, so they have the default string type.
            DataTable dt = new DataTable();
            dt.TableName = "Generica";
            dt.Columns.Clear();
            dt.Columns.Add(new DataColumn("X"));
            dt.Columns.Add(new DataColumn("Y"));
            dt.Columns.Add(new DataColumn("K"));
            return dt;
        }
        public override void createSez()
        {
            sez = new sezGen("Sez", DefNet.getTipoFormula(Formula), K);
            csiTipologia tp = component.getTipologia(Tipologia, true);
            // Points from the typology's 2D shape take precedence. The object's own Punti are used
            // only when the typology is missing or has no points. Both paths pass the same 0.01 to
            // setCoords.
            if ((tp != null) && (tp.Forma2D.Punti != null))
                ((sezGen)sez).setCoords(tp.Forma2D.Punti, 0.01);
            else
                ((sezGen)sez).setCoords(point3D.getList3D(Punti), 0.01);
        }
        public override void onChangeTipologia()
        {
            csiTipologia tp = component.getTipologia(Tipologia, true);
            if (!Equals(tp, null))
            {
            }
        }
        public override void onChangeScabrezza()
        {
            // Resets K to the default for the current Formula through setVar, so the
            // checkScabrezza test in the K setter is not applied.
            setVar("K", DefNet.getDefaultScabrezza(Formula));
        }
        public override bool recalc(string name)
        {
            return base.recalc(name);
        }
        #endregion

    }
}
