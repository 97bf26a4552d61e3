// Stand-in for the outside CAD engine (not the engine itself): the figures of VectorDraw.Professional.vdFigures
// that OpenVDF builds (polylines, arcs, ellipses, texts, block inserts, images, poly-hatches).
// Each keeps its defining data; Transformby moves its points through the matrix.
using System.Collections.Generic;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdFigures
{
    public interface IvdHatchFigure
    {
        vdHatchProperties HatchProperties { get; set; }
    }

    public class Vertex : gPoint
    {
        public Vertex(double x, double y, double z, double bulge) : base(x, y, z) { Bulge = bulge; }

        public double Bulge;

        public gPoint AsgPoint() { return new gPoint(x, y, z); }
    }

    public class Vertexes : vdArray<Vertex>
    {
        public void Add(double x, double y, double z, double bulge) { Add(new Vertex(x, y, z, bulge)); }
        public void Add(gPoint p) { Add(new Vertex(p.x, p.y, p.z, 0.0)); }
        public void AddRange(gPoints points) { foreach (gPoint p in points) Add(p); }
        public Vertex Last() { return Count > 0 ? this[Count - 1] : null; }

        /// <summary>True when the last vertex lies on the first.</summary>
        public bool IsClosed()
        {
            if (Count < 2) return false;
            Vertex a = this[0], b = this[Count - 1];
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        internal void Transformby(Matrix m)
        {
            for (int i = 0; i < Count; i++)
            {
                gPoint p = m.Transform(this[i]);
                this[i] = new Vertex(p.x, p.y, p.z, this[i].Bulge);
            }
        }
    }

    public abstract class vdCurve : vdFigure
    {
        protected vdCurve() { }
        protected vdCurve(vdDocument document) : base(document) { }

        public vdHatchProperties HatchProperties { get; set; }
    }

    public class vdPolyline : vdCurve, IvdHatchFigure
    {
        public vdPolyline(vdDocument document) : base(document) { }

        public Vertexes VertexList = new Vertexes();
        public VdConstPlineFlag Flag;

        public override void Transformby(Matrix m) { VertexList.Transformby(m); }

        public override object Clone(vdDocument document)
        {
            vdPolyline p = (vdPolyline)base.Clone(document);
            p.VertexList = new Vertexes();
            foreach (Vertex v in VertexList) p.VertexList.Add(v.x, v.y, v.z, v.Bulge);
            return p;
        }
    }

    public class vdArc : vdCurve, IvdHatchFigure
    {
        public vdArc(vdDocument document) : base(document) { }

        public gPoint Center = new gPoint();
        public double Radius;
        public double StartAngle;
        public double EndAngle;

        /// <summary>
        /// Only the centre moves and the radius scales by the length of the matrix's x axis; start
        /// and end angles stay as they were, so a rotating or mirroring matrix does not turn the
        /// arc here, unlike VectorDraw's own transform, which does.
        /// </summary>
        public override void Transformby(Matrix m)
        {
            Center = m.Transform(Center);
            Radius *= m.Xdir.Length;
        }
    }

    public class vdEllipse : vdCurve, IvdHatchFigure
    {
        public vdEllipse(vdDocument document) : base(document) { }

        public gPoint Center = new gPoint();
        public double MajorLength;
        public double MinorLength;
        public double MajorAngle;
        public double StartAngle;
        public double EndAngle;

        /// <summary>
        /// MajorAngle and the start and end angles are not turned by the matrix in this stub, while
        /// VectorDraw's transform rotates the ellipse as well.
        /// </summary>
        public override void Transformby(Matrix m)
        {
            Center = m.Transform(Center);
            MajorLength *= m.Xdir.Length;
            MinorLength *= m.Ydir.Length;
        }
    }

    public class vdText : vdFigure
    {
        public vdText(vdDocument document) : base(document) { }

        public string TextString;
        public gPoint InsertionPoint = new gPoint();
        public double Height;
        public double Rotation;
        public VdConstHorJust HorJustify;
        public VdConstVerJust VerJustify;
        public vdTextstyle Style;
        public Vector ExtrusionVector = new Vector(0.0, 0.0, 1.0);

        /// <summary>
        /// Only the insertion point moves: height, rotation and extrusion keep their values here,
        /// whereas VectorDraw's transform also scales and turns the text.
        /// </summary>
        public override void Transformby(Matrix m) { InsertionPoint = m.Transform(InsertionPoint); }
    }

    public class vdInsert : vdFigure
    {
        public vdInsert(vdDocument document) : base(document) { }

        public vdBlock Block;
        /// <summary>Where the block's entities are placed.</summary>
        public Matrix Transform = new Matrix();

        public override void Transformby(Matrix m) { Transform = Transform * m; }
    }

    public class vdImage : vdFigure
    {
        public vdImage(vdDocument document) : base(document) { }

        public vdImageDef ImageDefinition;
        public gPoint InsertionPoint = new gPoint();
        public double Width;
        public double Height;
        public bool KeepAspect = true;
        public VdConstImg Display;

        public override void Transformby(Matrix m) { InsertionPoint = m.Transform(InsertionPoint); }
    }

    /// <summary>One boundary made of curves, and how it combines with the boundaries before it.</summary>
    public class vdCurves : List<vdCurve>
    {
        public vdCurves() { }
        public vdCurves(vdCurve[] curves) : base(curves) { }

        public GpcWrapper.ClippingOperation Operation = GpcWrapper.ClippingOperation.Xor;

        public vdCurves Clone()
        {
            vdCurves c = new vdCurves() { Operation = Operation };
            foreach (vdCurve curve in this) c.Add((vdCurve)curve.Clone(curve.Document));
            return c;
        }
    }

    public class vdPolyhatch : vdFigure, IvdHatchFigure
    {
        public vdPolyhatch(vdDocument document) : base(document) { }

        public vdPolyCurves PolyCurves = new vdPolyCurves();
        public vdHatchProperties HatchProperties { get; set; }

        public override void Transformby(Matrix m)
        {
            foreach (vdCurves c in PolyCurves)
                foreach (vdCurve curve in c) curve.Transformby(m);
        }

        public override object Clone(vdDocument document)
        {
            vdPolyhatch h = (vdPolyhatch)base.Clone(document);
            h.PolyCurves = new vdPolyCurves();
            foreach (vdCurves c in PolyCurves) h.PolyCurves.AddItem(c.Clone());
            return h;
        }
    }
}
