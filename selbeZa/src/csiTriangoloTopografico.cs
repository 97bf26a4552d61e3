/*
 * Stores one triangle of a terrain triangulation as three vertex strings plus a style name. add
 * formats each point as semicolon-separated x;y;z text and registers the new object with the
 * component, and getVertici parses the strings back into points.
 */
using System;
using System.ComponentModel;
using selbeZa.core;

namespace selbeZa
{
    /// <summary>
    /// triangolo della triangolazione del terreno (TIN): tre vertici e lo stile di disegno
    /// </summary>
    public class csiTriangoloTopografico : csiObject
    {
        public const string catGenerale = "A) Generale";

        #region Object Properties
        [Description("Stile"), Category(catGenerale)]
        public string Stile
        {
            get { return getVarS("Stile"); }
            set { setVar("Stile", value); }
        }
        [Description("Vertice 1"), Category(catGenerale)]
        public string P1
        {
            get { return getVarS("P1"); }
            set { setVar("P1", value); }
        }
        [Description("Vertice 2"), Category(catGenerale)]
        public string P2
        {
            get { return getVarS("P2"); }
            set { setVar("P2", value); }
        }
        [Description("Vertice 3"), Category(catGenerale)]
        public string P3
        {
            get { return getVarS("P3"); }
            set { setVar("P3", value); }
        }
        #endregion

        #region Constructors
        public csiTriangoloTopografico(csiComponent component) : base(component, 0) { }
        public csiTriangoloTopografico(csiComponent component, int index) : base(component, index) { }
        #endregion

        public override string objectName() { return "TriangoloTopografico"; }
        public override string objectListName() { return "TriangoliTopografici"; }
        /// <summary>
        /// Type number 500 identifies these triangles.
        /// </summary>
        public override int csiType() { return 500; }
        /// <summary>
        /// Every triangle passes the check, whatever its vertices.
        /// </summary>
        public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }

        /// <summary>
        /// vertici del triangolo
        /// </summary>
        public point3D[] getVertici()
        {
            // Vertices come back in the order P1, P2, P3, and a missing or malformed one becomes
            // the origin.
            return new point3D[] { toPoint(P1), toPoint(P2), toPoint(P3) };
        }

        private static string toString(point3D p)
        {
            // Fields are joined with semicolons, each number formatted by ExtConvert.ToString, and
            // toPoint splits on the same character.
            return ExtConvert.ToString(p.x) + ";" + ExtConvert.ToString(p.y) + ";" + ExtConvert.ToString(p.z);
        }

        private static point3D toPoint(string s)
        {
            // A null string is treated as empty, which splits into one part. Fewer than three
            // parts yield the origin, and parts beyond the third are ignored.
            string[] v = (s ?? "").Split(';');
            if (v.Length < 3) return new point3D(0, 0, 0);
            return new point3D(ExtConvert.ToDouble(v[0]), ExtConvert.ToDouble(v[1]), ExtConvert.ToDouble(v[2]));
        }

        /// <summary>
        /// aggiunge al modello il triangolo di vertici a, b, c
        /// </summary>
        public static csiTriangoloTopografico add(csiComponent component, point3D a, point3D b, point3D c, string stile)
        {
            csiTriangoloTopografico t = new csiTriangoloTopografico(component);
            t.createDataRow();
            // Defaults are applied before the fields are set, so the values written afterwards
            // take precedence.
            t.setDefault();
            t.Stile = stile;
            t.P1 = toString(a);
            t.P2 = toString(b);
            t.P3 = toString(c);
            // The triangle is registered with the component only after all its fields are filled.
            component.addNewObject(t);
            return t;
        }
    }
}
