/*
 * Models a 3D solid as a shared list of points plus quadrilateral faces that refer to those points
 * by 1-based index, and draws it through an IEdsCADView. The make* builders clear or extend the
 * point and face lists to produce boxes, circular and polyline prisms, and open cylinders. Pipes
 * and extruded solids are kept in separate lists and passed straight to the view. Rotate,
 * translate and scale calls are only queued as operations and are never applied to the points.
 * drawSolid applies the optional colour filter, sends the polyface, pipes and extrusions, and then
 * draws any child shapes recursively.
 */
namespace selneNor
{
    using System;
    using System.Collections.Generic;
    using selneNor.core;

    public class csiShape3D
    {
        /// <summary>
        /// Holds a polyline path and a radius; drawSolid hands these to the view as a pipe, with
        /// the points flattened to a matrix by getPoints.
        /// </summary>
        public class pipe3D
        {
            public List<point3D> points;
            public double radius;
            public csiColor color = csiColor.foreground;
            public string layer = "";

            public pipe3D()
            {
                points = new List<point3D>();
            }

            /// <summary>
            /// The points are appended to a fresh list, so the caller's array can be reused
            /// afterwards, but the point3D objects inside it are shared with the caller.
            /// </summary>
            public pipe3D(point3D[] points, double radius)
            {
                this.radius = radius;
                this.points = new List<point3D>();
                set(points);
            }

            public void set(point3D[] points)
            {
                this.points.AddRange(points);
            }

            /// <summary>
            /// Builds a Count×3 matrix with one row per point holding x, y and z, which is the
            /// layout the view's add3DPipe receives; an empty path gives a 0×3 array.
            /// </summary>
            public double[,] getPoints()
            {
                var r = new double[points.Count, 3];
                for (var i = 1; i <= points.Count; i++)
                {
                    r[i - 1, 0] = points[i - 1].x;
                    r[i - 1, 1] = points[i - 1].y;
                    r[i - 1, 2] = points[i - 1].z;
                }

                return r;
            }
        }

        /// <summary>
        /// Pairs a 3D path with a 2D cross-section; drawSolid converts both to matrices for the
        /// view's extrusion call, and the colour field is not read there.
        /// </summary>
        public class solidoEstruso
        {
            public List<point3D> path;
            public List<point2D> sez;
            public csiColor color;
            public string layer = "";

            public solidoEstruso(point3D[] path, point2D[] sez)
            {
                this.path = new List<point3D>();
                this.sez = new List<point2D>();
                this.path.AddRange(path);
                this.sez.AddRange(sez);
            }
        }

        /// <summary>
        /// Used in two ways: as an index face (p1..p4 refer to the owning shape's 1-based point
        /// list) or as a standalone polygon carrying its own points, built by the set* helpers and
        /// drawn by drawAsBlock or drawAsPolyline.
        /// </summary>
        public class face3D
        {
            public int p1;
            public int p2;
            public int p3;
            public int p4;
            /// <summary>
            /// Only filled by the point-based constructors and the set* helpers; the index
            /// constructor leaves this list unset.
            /// </summary>
            public List<point3D> points;
            public string fill;
            public csiColor color;
            public string hatchBlock = "";
            public double hatchScale = 1;
            public double hatchAngle = 0;
            public csiColor fillcolor = csiColor.foreground;
            public bool bEdgeVisible = true;
            public ViewMode position = ViewMode.view3D;
            public string layer = "";

            public face3D()
            {
                fill = "";
                points = new List<point3D>();
            }

            public face3D(point3D[] points)
            {
                fill = "";
                this.points = new List<point3D>();
                set(points);
            }

            public face3D(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3,
                double z3, double x4, double y4, double z4)
            {
                fill = "";
                points = new List<point3D>();
                points.Add(new point3D(x1, y1, z1));
                points.Add(new point3D(x2, y2, z2));
                points.Add(new point3D(x3, y3, z3));
                points.Add(new point3D(x4, y4, z4));
            }

            /// <summary>
            /// Index-only face used by csiShape3D; a triangle is stored by repeating its first
            /// index in p4, e.g. (1, 2, 3, 1).
            /// </summary>
            public face3D(int p1, int p2, int p3, int p4, csiColor color, bool bEdgeVisible)
            {
                this.p1 = p1;
                this.p2 = p2;
                this.p3 = p3;
                this.p4 = p4;
                this.color = color;
                this.bEdgeVisible = bEdgeVisible;
            }

            /// <summary>
            /// Appends rather than replaces, so calling set twice or after a set* helper adds more
            /// vertices.
            /// </summary>
            public void set(point3D[] points)
            {
                this.points.AddRange(points);
            }

            public int getCount()
            {
                return points.Count;
            }

            public point3D getPoint(int i)
            {
                return points[i];
            }

            /// <summary>
            /// Rotates the local point (x, y) by alfa radians and then shifts it to the origin Ox;
            /// convY gives the matching Y, and together they form a standard 2D
            /// rotate-then-translate.
            /// </summary>
            private double convX(double x, double y, double Ox, double Oy, double alfa)
            {
                return Ox + x * Math.Cos(alfa) - y * Math.Sin(alfa);
            }

            private double convY(double x, double y, double Ox, double Oy, double alfa)
            {
                return Oy + x * Math.Sin(alfa) + y * Math.Cos(alfa);
            }

            /// <summary>
            /// Indices are 1-based, and the angle is taken in the XY plane only, ignoring z.
            /// </summary>
            private double getAngle(int i, int j)
            {
                return Math.Atan2(points[j - 1].y - points[i - 1].y, points[j - 1].x - points[i - 1].x);
            }

            /// <summary>
            /// Planar distance in XY between 1-based points i and j; z differences are ignored, so
            /// edges of a tilted face come out shorter than their true 3D length.
            /// </summary>
            private double getDist(int i, int j)
            {
                return Math.Sqrt(Math.Pow(points[j - 1].x - points[i - 1].x, 2) +
                                 Math.Pow(points[j - 1].y - points[i - 1].y, 2));
            }

            /// <summary>
            /// Width of the XY bounding box of the points; it reads points[0], so it needs at least
            /// one point.
            /// </summary>
            private double getXDim()
            {
                var xmin = points[0].x;
                var xmax = points[0].x;
                foreach (var p in points)
                {
                    if (p.x < xmin)
                        xmin = p.x;
                    if (p.x > xmax)
                        xmax = p.x;
                }

                return xmax - xmin;
            }

            private double getYDim()
            {
                var ymin = points[0].y;
                var ymax = points[0].y;
                foreach (var p in points)
                {
                    if (p.y < ymin)
                        ymin = p.y;
                    if (p.y > ymax)
                        ymax = p.y;
                }

                return ymax - ymin;
            }

            public double getArea()
            {
                return 0;
            }

            /// <summary>
            /// Appends four corners of a B×H rectangle rotated by angle degrees about (x, y) at
            /// height z. For example, x=10, y=5, B=4, H=2, angle=90 gives the corner (B,0) at (10,
            /// 9) and the corner (B,H) at (8, 9).
            /// </summary>
            public void setRectangleXY(double x, double y, double z, double B, double H, double angle)
            {
                double newX;
                double newY;
                double newZ;
                // The angle arrives in degrees and is converted to radians for Math.Cos and
                // Math.Sin.
                var alfa = angle / 180 * Math.PI;

                newX = convX(0, 0, x, y, alfa);
                newY = convY(0, 0, x, y, alfa);
                newZ = z;
                points.Add(new point3D(newX, newY, newZ));

                newX = convX(B, 0, x, y, alfa);
                newY = convY(B, 0, x, y, alfa);
                newZ = z;
                points.Add(new point3D(newX, newY, newZ));

                newX = convX(B, H, x, y, alfa);
                newY = convY(B, H, x, y, alfa);
                newZ = z;
                points.Add(new point3D(newX, newY, newZ));

                newX = convX(0, H, x, y, alfa);
                newY = convY(0, H, x, y, alfa);
                newZ = z;
                points.Add(new point3D(newX, newY, newZ));

                position = ViewMode.planeXY;
            }

            /// <summary>
            /// Same corner layout as setRectangleXY, but the edge from the origin corner to the
            /// (0,H) corner stays at z1 while the opposite edge rises to z2, giving a plane sloped
            /// along the local B direction.
            /// </summary>
            public void setRectangleXYincl(double x, double y, double z1, double z2, double B, double H, double angle)
            {
                double newX;
                double newY;
                double newZ;
                var alfa = angle / 180 * Math.PI;

                newX = convX(0, 0, x, y, alfa);
                newY = convY(0, 0, x, y, alfa);
                newZ = z1;
                points.Add(new point3D(newX, newY, newZ));

                newX = convX(B, 0, x, y, alfa);
                newY = convY(B, 0, x, y, alfa);
                newZ = z2;
                points.Add(new point3D(newX, newY, newZ));

                newX = convX(B, H, x, y, alfa);
                newY = convY(B, H, x, y, alfa);
                newZ = z2;
                points.Add(new point3D(newX, newY, newZ));

                newX = convX(0, H, x, y, alfa);
                newY = convY(0, H, x, y, alfa);
                newZ = z1;
                points.Add(new point3D(newX, newY, newZ));

                position = ViewMode.planeXY;
            }

            /// <summary>
            /// Reuses the XY rotation but writes the rotated pair into (y, z) and places the whole
            /// rectangle at x equal to the z argument, so x and y act as the origin inside the YZ
            /// plane.
            /// </summary>
            public void setRectangleYZ(double x, double y, double z, double B, double H, double angle)
            {
                double newX;
                double newY;
                double newZ;
                var alfa = angle / 180 * Math.PI;

                newY = convX(0, 0, x, y, alfa);
                newZ = convY(0, 0, x, y, alfa);
                newX = z;
                points.Add(new point3D(newX, newY, newZ));

                newY = convX(B, 0, x, y, alfa);
                newZ = convY(B, 0, x, y, alfa);
                newX = z;
                points.Add(new point3D(newX, newY, newZ));

                newY = convX(B, H, x, y, alfa);
                newZ = convY(B, H, x, y, alfa);
                newX = z;
                points.Add(new point3D(newX, newY, newZ));

                newY = convX(0, H, x, y, alfa);
                newZ = convY(0, H, x, y, alfa);
                newX = z;
                points.Add(new point3D(newX, newY, newZ));

                position = ViewMode.planeYZ;
            }

            /// <summary>
            /// Approximates a circle with 20 vertices spaced 18 degrees apart, starting on the +X
            /// axis; unlike makeCircleXY, the first vertex is not repeated at the end.
            /// </summary>
            public void setCircleXY(double x, double y, double z, double R)
            {
                double newX;
                double newY;
                var newZ = z;
                var maxVertex = 20;
                var deltaAng = 2 * Math.PI / maxVertex;
                for (var i = 1; i <= maxVertex; i++)
                {
                    newX = x + R * Math.Cos((i - 1) * deltaAng);
                    newY = y + R * Math.Sin((i - 1) * deltaAng);
                    points.Add(new point3D(newX, newY, newZ));
                }

                position = ViewMode.planeXY;
            }

            /// <summary>
            /// Moves the point objects in place; because set shares the objects it receives, the
            /// caller's instances move as well.
            /// </summary>
            public void translate(double dx, double dy, double dz)
            {
                foreach (var p in points)
                {
                    p.x += dx;
                    p.y += dy;
                    p.z += dz;
                }
            }

            /// <summary>
            /// Inserts a block named by fill at the first vertex, scaled by edge lengths 1→2 and
            /// 2→3 and rotated by edge 1→2, so it needs at least three points in rectangle order,
            /// such as those made by setRectangleXY.
            /// </summary>
            public void drawAsBlock(IEdsCADView objdraw)
            {
                objdraw.addBlock3d(points[0].x, points[0].y, points[0].z, fill, getDist(1, 2), getDist(2, 3),
                    getAngle(1, 2), "", false);
            }

            /// <summary>
            /// Sets the hatch before starting the polyline, then streams every vertex; bClose
            /// decides whether the view closes the loop.
            /// </summary>
            public void drawAsPolyline(IEdsCADView objdraw, bool bClose)
            {
                objdraw.setHatch(hatchBlock, hatchScale, hatchAngle);
                objdraw.polyline3DStart(fillcolor, fill, this.points.Count);
                foreach (var p in points)
                    objdraw.polyline3DAdd(p.x, p.y, p.z);
                objdraw.polyline3DEnd(bClose);
            }
        }

        /// <summary>
        /// Stores a single x, y, z triple, with get and set copying it to and from a three-element
        /// array.
        /// </summary>
        public class line3D
        {
            public double x;
            public double y;
            public double z;

            public line3D()
            {
            }

            public line3D(double x, double y, double z)
            {
                set(x, y, z);
            }

            public double[] get()
            {
                var r = new double[3];
                r[0] = x;
                r[1] = y;
                r[2] = z;
                return r;
            }

            public void set(double x, double y, double z)
            {
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }


        /// <summary>
        /// Vertex list shared by all index faces; face indices are 1-based, so face value k means
        /// points[k - 1].
        /// </summary>
        private List<point3D> points;
        /// <summary>
        /// Faces are only drawn when points is non-empty, and the indices are not checked against
        /// points.Count here.
        /// </summary>
        private List<face3D> faces;
        public string link;
        public string tooltip;
        public int ot_type;

        public int objID;

        private List<pipe3D> pipes;

        private List<solidoEstruso> solidiEstrusi;

        /// <summary>
        /// Queued transforms, sent to the view as strings in the order they were added; the stored
        /// points are never modified by them.
        /// </summary>
        private List<trasformShape> trasforms;
        public csiColor color = csiColor.foreground;
        public double trasparency = 1;
        public bool bShowEdge = true;
        public string layer = "";

        /// <summary>
        /// Child shapes drawn after this shape, each with its own colour, transforms and filter.
        /// </summary>
        private List<csiShape3D> shapes;
        /// <summary>
        /// The linked object used by checkFilterColor; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private csiObject csiObj;

        public csiShape3D()
        {
            setDefault();
        }

        public csiShape3D(csiObject csiObj)
        {
            setDefault();
            this.csiObj = csiObj;
        }

        public void setDefault()
        {
            points = new List<point3D>();
            faces = new List<face3D>();
            pipes = new List<pipe3D>();
            solidiEstrusi = new List<solidoEstruso>();
            trasforms = new List<trasformShape>();
            shapes = new List<csiShape3D>();
            trasparency = 1;
        }

        public void addPoint(point3D pt)
        {
            points.Add(pt);
        }

        public void addPoint(double x1, double y1, double z1)
        {
            points.Add(new point3D(x1, y1, z1));
        }

        public void addFace(int p1, int p2, int p3, int p4, csiColor color, bool bShowEdge)
        {
            faces.Add(new face3D(p1, p2, p3, p4, color, bShowEdge));
        }

        /// <summary>
        /// Edge visibility comes from the shape's current bShowEdge, so changing bShowEdge later
        /// does not affect faces that already exist.
        /// </summary>
        public void addFace(int p1, int p2, int p3, int p4, csiColor color)
        {
            faces.Add(new face3D(p1, p2, p3, p4, color, bShowEdge));
        }

        /// <summary>
        /// Takes both colour and edge visibility from the shape's current fields.
        /// </summary>
        public void addFace(int p1, int p2, int p3, int p4)
        {
            addFace(p1, p2, p3, p4, color, bShowEdge);
        }

        public void addShape(csiShape3D shape)
        {
            shapes.Add(shape);
        }

        /// <summary>
        /// Only records the operation; the view receives it when drawSolid runs.
        /// </summary>
        public void rotateX(double angle)
        {
            trasforms.Add(new trasformShape(trasformOp.rotateX, angle));
        }

        public void rotateY(double angle)
        {
            trasforms.Add(new trasformShape(trasformOp.rotateY, angle));
        }

        public void rotateZ(double angle)
        {
            trasforms.Add(new trasformShape(trasformOp.rotateZ, angle));
        }

        public void translate(double x, double y, double z)
        {
            trasforms.Add(new trasformShape(trasformOp.translate, x, y, z));
        }

        public void scale(double x, double y, double z)
        {
            trasforms.Add(new trasformShape(trasformOp.scale, x, y, z));
        }

        public void clearOp()
        {
            trasforms.Clear();
        }

        public void clearFaces()
        {
            faces.Clear();
        }

        /// <summary>
        /// Takes a 1-based index to match face numbering.
        /// </summary>
        public void removeFace(int i)
        {
            faces.RemoveAt(i - 1);
        }

        public void clearPoints()
        {
            points.Clear();
        }

        /// <summary>
        /// Takes a 1-based index; existing faces are not renumbered, so faces pointing past the
        /// removed point then refer to a different vertex.
        /// </summary>
        public void removePoint(int i)
        {
            points.RemoveAt(i - 1);
        }

        public void setLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }

        public void setTooltip(string tooltip)
        {
            this.tooltip = tooltip;
        }

        public void setTrasparency(double trasparency)
        {
            this.trasparency = trasparency;
        }

        public void setColor(byte red, byte green, byte blue)
        {
            color.Red = red;
            color.Green = green;
            color.Blue = blue;
        }

        /// <summary>
        /// Returns the 1-based index of the stored point nearest to (point.x, point.y, z). The z
        /// comes from the argument, not from point, so callers can pick the top or bottom ring.
        /// With an empty list, or when nothing is within 1e9, it returns 1.
        /// </summary>
        public int getPointIndex(point3D point, double z)
        {
            var index = 1;
            // Only a strictly smaller distance replaces the best match, so among equally distant
            // points the first one wins.
            double minDist = 1e9;
            for (var i = 1; i <= points.Count; i++)
            {
                var d = Math.Sqrt(Math.Pow(point.x - points[i - 1].x, 2) + Math.Pow(point.y - points[i - 1].y, 2) +
                                  Math.Pow(z - points[i - 1].z, 2));
                if (d < minDist)
                {
                    minDist = d;
                    index = i;
                }
            }

            return index;
        }

        /// <summary>
        /// Builds an axis-aligned box from the origin: points 1–4 form the bottom at z=0
        /// counter-clockwise and points 5–8 the top at Lz directly above them.
        /// </summary>
        public void makeBoxXY(double Lx, double Ly, double Lz)
        {
            points.Clear();
            faces.Clear();
            addPoint(0, 0, 0);
            addPoint(Lx, 0, 0);
            addPoint(Lx, Ly, 0);
            addPoint(0, Ly, 0);
            addPoint(0, 0, Lz);
            addPoint(Lx, 0, Lz);
            addPoint(Lx, Ly, Lz);
            addPoint(0, Ly, Lz);
            // Bottom and top come first, then the four sides, each joining bottom edge i→i+1 to
            // the matching top edge 4+i.
            addFace(1, 2, 3, 4);
            addFace(5, 6, 7, 8);
            addFace(1, 5, 6, 2);
            addFace(2, 6, 7, 3);
            addFace(3, 7, 8, 4);
            addFace(4, 8, 5, 1);
        }

        /// <summary>
        /// Builds an open cylinder wall with no end caps, with a bottom ring at z=0 and a top ring
        /// at Lz.
        /// </summary>
        public void makeCircleXY(double R, double Lz)
        {
            points.Clear();
            faces.Clear();
            double x;
            double y;
            var z = Lz;
            var maxVertex = 20;
            var deltaAng = 2 * Math.PI / maxVertex;
            // Each ring has 21 points: the 21st repeats the first at 360 degrees, so the last side
            // face needs no wrap-around. The bottom ring is points 1–21 and the top ring 22–42.
            for (var i = 1; i <= maxVertex + 1; i++)
            {
                x = R * Math.Cos((i - 1) * deltaAng);
                y = R * Math.Sin((i - 1) * deltaAng);
                points.Add(new point3D(x, y, 0));
            }

            for (var i = 1; i <= maxVertex + 1; i++)
            {
                x = R * Math.Cos((i - 1) * deltaAng);
                y = R * Math.Sin((i - 1) * deltaAng);
                points.Add(new point3D(x, y, z));
            }

            // Face i joins bottom i, i+1 to top 21+i+1, 21+i. For example, i=1 gives (1, 2, 23,
            // 22) and i=20 gives (20, 21, 42, 41).
            for (var i = 1; i <= maxVertex; i++)
                faces.Add(new face3D(i, i + 1, maxVertex + 1 + i + 1, maxVertex + 1 + i, color, bShowEdge));
        }

        /// <summary>
        /// Adds one open cylinder wall per polyline segment, with 21-point circles drawn in the XY
        /// plane around each endpoint whatever the segment's direction. Unlike the other builders
        /// it does not clear points or faces.
        /// </summary>
        public void makeCylind(point3D[] polyline, double R)
        {
            double x0;
            double y0;
            double z0;
            double x1;
            double y1;
            double z1;
            double x;
            double y;
            double z;
            var maxVertex = 20;
            var deltaAng = 2 * Math.PI / maxVertex;
            for (var j = 1; j < polyline.Length; j++)
            {
                x0 = polyline[j - 1].x;
                y0 = polyline[j - 1].y;
                z0 = polyline[j - 1].z;
                x1 = polyline[j].x;
                y1 = polyline[j].y;
                z1 = polyline[j].z;
                for (var i = 1; i <= maxVertex + 1; i++)
                {
                    x = x0 + R * Math.Cos((i - 1) * deltaAng);
                    y = y0 + R * Math.Sin((i - 1) * deltaAng);
                    z = z0;
                    points.Add(new point3D(x, y, z));
                }

                for (var i = 1; i <= maxVertex + 1; i++)
                {
                    x = x1 + R * Math.Cos((i - 1) * deltaAng);
                    y = y1 + R * Math.Sin((i - 1) * deltaAng);
                    z = z1;
                    points.Add(new point3D(x, y, z));
                }

                // Each segment adds 42 points, so segment j starts at 42·(j-1). The offset starts
                // at zero, so the face indices match the new points only when the point list was
                // empty before the call.
                var offset = (j - 1) * 2 * (maxVertex + 1);
                for (var i = 1; i <= maxVertex; i++)
                    faces.Add(new face3D(offset + i, offset + i + 1, offset + maxVertex + 1 + i + 1, offset + maxVertex + 1 + i, color, bShowEdge));
            }
        }

        /// <summary>
        /// Extrudes the polyline upward by Lz. Points 1..n hold the original vertices and n+1..2n
        /// the same vertices raised by Lz. Side faces join them, and optional caps use a direct
        /// face for 3 or 4 vertices or a triangulation for more.
        /// </summary>
        public void makePolylineXY(point3D[] polyline, double Lz, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            List<Polygon> triangles = null;
            points.Clear();
            faces.Clear();
            var n = polyline.Length;
            for (var i = 1; i <= n; i++)
                addPoint(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z));
            for (var i = 1; i <= n; i++)
                addPoint(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z + Lz));
            // Side face i joins bottom edge i→i+1 to top edge n+i+1→n+i. For n=4, i=1 gives (1, 2,
            // 6, 5).
            for (var i = 1; i < n; i++)
                addFace(i, i + 1, n + i + 1, n + i, color);
            // The closing side face joins the last vertex back to the first.
            if (bClose)
                addFace(n, 2 * n, n + 1, 1, color);
            // Triangulation runs only when a cap is wanted and n > 4; the 3- and 4-vertex caps
            // below use fixed indices instead.
            if ((bFaceTop | bFaceBottom) && n > 4)
                triangles = Polygon.makeTriangoli(new Polygon(polyline));
            if (bFaceTop)
            {
                // Fixed-index caps follow; for n=3 the triangle repeats its first index to fill
                // the fourth slot.
                if (n == 3)
                    addFace(1, 2, 3, 1, color);
                else if (n == 4)
                    addFace(1, 2, 3, 4, color);
                else
                {
                    //draw top
                    foreach (var d in triangles)
                    {
                        if (!d.isTriangle())
                            continue;
                        // Each triangle corner is mapped back to a stored vertex by nearest-point
                        // search, using Lz as the z of the search point.
                        var p1 = getPointIndex(d.vertici[0], Lz);
                        var p2 = getPointIndex(d.vertici[1], Lz);
                        var p3 = getPointIndex(d.vertici[2], Lz);
                        addFace(p1, p2, p3, p1, color);
                    }
                }
            }

            if (bFaceBottom)
            {
                // Fixed indices are used here: (4, 5, 6) for n=3 and (5..8) for n=4. With n=3 the
                // raised copies are points 4–6, and with n=4 they are points 5–8.
                if (n == 3)
                    addFace(4, 5, 6, 4, color);
                else if (n == 4)
                    addFace(5, 6, 7, 8, color);
                else
                {
                    //draw bottom
                    foreach (var d in triangles)
                    {
                        if (!d.isTriangle())
                            continue;
                        var p1 = getPointIndex(d.vertici[0], 0);
                        var p2 = getPointIndex(d.vertici[1], 0);
                        var p3 = getPointIndex(d.vertici[2], 0);
                        addFace(p1, p2, p3, p1, color);
                    }
                }
            }
        }

        /// <summary>
        /// Same point and side layout as makePolylineXY, but caps are built from fixed index
        /// patterns for 3 to 6 vertices only. No triangulation is done, so larger polylines get no
        /// caps.
        /// </summary>
        public void makePolyline3DXY(point3D[] polyline, double Lz, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            points.Clear();
            faces.Clear();
            var n = polyline.Length;
            for (var i = 1; i <= n; i++)
                points.Add(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z));
            for (var i = 1; i <= n; i++)
                points.Add(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z + Lz));
            for (var i = 1; i < n; i++)
                faces.Add(new face3D(i, i + 1, n + i + 1, n + i, color, bShowEdge));
            if (bClose)
                faces.Add(new face3D(n, 2 * n, n + 1, 1, color, bShowEdge));
            if (bFaceTop)
            {
                if (n == 3)
                    faces.Add(new face3D(1, 2, 3, 1, color, bShowEdge));
                else if (n == 4)
                    faces.Add(new face3D(1, 2, 3, 4, color, bShowEdge));
                else if (n == 5)
                {
                    // Five vertices are split into the quad 1-2-3-4 and the triangle 1-4-5, with
                    // edges hidden so the split line is not drawn.
                    faces.Add(new face3D(1, 2, 3, 4, color, false));
                    faces.Add(new face3D(1, 4, 5, 1, color, false));
                }
                else if (n == 6)
                {
                    faces.Add(new face3D(1, 2, 3, 4, color, false));
                    faces.Add(new face3D(1, 4, 5, 6, color, false));
                }
            }

            if (bFaceBottom)
            {
                if (n == 3)
                    faces.Add(new face3D(4, 5, 6, 4, color, bShowEdge));
                else if (n == 4)
                    faces.Add(new face3D(5, 6, 7, 8, color, bShowEdge));
                else if (n == 5)
                {
                    // Same split as the first cap, shifted by n=5 to the second ring (6..10).
                    faces.Add(new face3D(6, 7, 8, 9, color, false));
                    faces.Add(new face3D(6, 9, 10, 6, color, false));
                }
                else if (n == 6)
                {
                    faces.Add(new face3D(7, 8, 9, 10, color, false));
                    faces.Add(new face3D(7, 10, 11, 12, color, false));
                }
                else
                    return;
            }
        }

        /// <summary>
        /// Per-vertex extrusion: vertex i is raised by Lzi[i-1], so Lzi needs at least n entries.
        /// Caps use the same rules as the constant-height overload.
        /// </summary>
        public void makePolylineXY(point3D[] polyline, double[] Lzi, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            List<Polygon> triangles = null;
            points.Clear();
            faces.Clear();
            var n = polyline.Length;
            for (var i = 1; i <= n; i++)
                points.Add(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z));
            for (var i = 1; i <= n; i++)
                points.Add(new point3D(polyline[i - 1].x, polyline[i - 1].y, polyline[i - 1].z + Lzi[i - 1]));
            for (var i = 1; i < n; i++)
                faces.Add(new face3D(i, i + 1, n + i + 1, n + i, color, bShowEdge));
            if (bClose)
                faces.Add(new face3D(n, 2 * n, n + 1, 1, color, bShowEdge));
            if ((bFaceTop | bFaceBottom) && n > 4)
                triangles = Polygon.makeTriangoli(new Polygon(polyline));
            if (bFaceTop)
            {
                if (n == 3)
                    faces.Add(new face3D(1, 2, 3, 1, color, bShowEdge));
                else if (n == 4)
                    faces.Add(new face3D(1, 2, 3, 4, color, bShowEdge));
                else
                {
                    //draw top
                    foreach (var d in triangles)
                    {
                        if (!d.isTriangle())
                            continue;
                        // The search height for the three corners of every triangle comes from
                        // Lzi[0], Lzi[1] and Lzi[2], whichever vertex each corner actually is.
                        var p1 = getPointIndex(d.vertici[0], Lzi[0]);
                        var p2 = getPointIndex(d.vertici[1], Lzi[1]);
                        var p3 = getPointIndex(d.vertici[2], Lzi[2]);
                        faces.Add(new face3D(p1, p2, p3, p1, color, bShowEdge));
                    }
                }
            }

            if (bFaceBottom)
            {
                if (n == 3)
                    faces.Add(new face3D(4, 5, 6, 4, color, bShowEdge));
                else if (n == 4)
                    faces.Add(new face3D(5, 6, 7, 8, color, bShowEdge));
                else
                {
                    //draw bottom
                    foreach (var d in triangles)
                    {
                        if (!d.isTriangle())
                            continue;
                        var p1 = getPointIndex(d.vertici[0], 0);
                        var p2 = getPointIndex(d.vertici[1], 0);
                        var p3 = getPointIndex(d.vertici[2], 0);
                        faces.Add(new face3D(p1, p2, p3, p1, color, bShowEdge));
                    }
                }
            }
        }

        /// <summary>
        /// The pipe keeps the polyline and radius as given and is drawn on the supplied layer.
        /// </summary>
        public void makePipeXY(point3D[] polyline, double radius, string layer)
        {
            var pi = new pipe3D(polyline, radius);
            pi.layer = layer;
            pipes.Add(pi);
        }

        public void makeSolidoEstruso(point3D[] path, point2D[] sez, string layer)
        {
            var se = new solidoEstruso(path, sez);
            se.layer = layer;
            solidiEstrusi.Add(se);
        }

        /// <summary>
        /// When the view has colour filtering on, this replaces the shape's colour. Shapes with no
        /// linked object, or linked to a different type, get the view's not-filter colour.
        /// Otherwise the chosen property value, if numeric, picks a colour from the view's filter
        /// and is appended to the tooltip.
        /// </summary>
        private void checkFilterColor(IEdsCADView cadView)
        {
            if (!cadView.checkFilterColor())
                return;
            // Sets the shape's own color field, which keeps the filtered colour after drawing;
            // drawSolid only restores the view's colour.
            if (Equals(csiObj, null))
                color = cadView.getNotFilterColor();
            else if (!(cadView.getFilterColorObject() == csiObj.csiType()))
                color = cadView.getNotFilterColor();
            else
            {
                var parameter = cadView.getFilterColorParameter();
                var value = csiObj.getPropertyValue(parameter);
                double dummy = 0;
                // A non-numeric property value leaves both the colour and the tooltip unchanged.
                if (double.TryParse(value, out dummy))
                {
                    color = cadView.getFilterColor(dummy);
                    tooltip = tooltip + " [" + value + "]";
                }
            }
        }

        /// <summary>
        /// Order matters: the filter may change the colour and tooltip first, the view's colour is
        /// swapped in, everything is sent, and the view's previous colour is restored before
        /// children draw.
        /// </summary>
        public void drawSolid(IEdsCADView cadView)
        {
            var oldTooltip = tooltip;
            checkFilterColor(cadView);
            var oldColor = cadView.getColor();
            cadView.setColor(color);
            var c = cadView.getColor();
            // Each face row holds the four 1-based point indices followed by the face's colour
            // index.
            var facesArray = new int[faces.Count, 5];
            for (var i = 1; i <= faces.Count; i++)
            {
                facesArray[i - 1, 0] = faces[i - 1].p1;
                facesArray[i - 1, 1] = faces[i - 1].p2;
                facesArray[i - 1, 2] = faces[i - 1].p3;
                facesArray[i - 1, 3] = faces[i - 1].p4;
                facesArray[i - 1, 4] = faces[i - 1].color.ColorIndex;
            }

            // The tooltip is restored right after being sent, so the filter suffix is not repeated
            // on the next draw.
            cadView.setTooltip(tooltip);
            tooltip = oldTooltip;
            cadView.setLink(ot_type, objID);

            // Stays null when no transforms were queued, which is what add3DPolyface then
            // receives.
            string[] trasfString = null;
            if (trasforms.Count > 0)
            {
                trasfString = new string[trasforms.Count];
                for (var i = 1; i <= trasforms.Count; i++)
                    trasfString[i - 1] = trasforms[i - 1].ToString();
            }

            // With no points the polyface is skipped entirely, even if faces exist.
            if (points.Count > 0)
                cadView.add3DPolyface(points.ToArray(), facesArray, trasfString, color);

            foreach (var p in pipes)
            {
                // An empty layer keeps whatever layer the view currently has, and a layer set here
                // is not reset afterwards, so later items inherit it.
                if (!p.layer.Equals(""))
                    cadView.changeLayer(p.layer);
                cadView.add3DPipe(p.getPoints(), p.radius);
            }

            foreach (var se in solidiEstrusi)
            {
                if (!se.layer.Equals(""))
                    cadView.changeLayer(se.layer);
                cadView.addSolidoEstruso(point3D.toMatrix3D(se.path.ToArray(), 1, 1, 1),
                    point3D.toMatrix2D(point3D.getList3D(se.sez.ToArray())));
            }

            // Restored before the children draw, so each child starts from the caller's colour.
            cadView.setColor(oldColor);

            foreach (var s in shapes)
                s.drawSolid(cadView);
        }
    }
}
