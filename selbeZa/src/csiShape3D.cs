/*
 * Builds a 3D shape for a CAD view and then draws it. The shape holds a point list with quad faces
 * that index into it by 1-based number, plus pipes, extruded solids, queued transforms and child
 * shapes. The make* methods fill the points and faces from simple inputs such as a box size, a
 * radius or a polyline with a height. drawSolid sends everything to an IEdsCADView. It applies
 * optional colour filtering from the linked csiObject, passes the transforms in the order they
 * were queued, and then draws each child shape recursively. face3D also has a second mode that
 * keeps its own points and draws itself as a block or polyline.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiShape3D
    {


        /// <summary>
        /// Vertex list for the polyface. Faces refer to it by 1-based position, so removing or
        /// reordering points changes which vertices every face uses.
        /// </summary>
        List<point3D> points;
        /// <summary>
        /// Quad faces whose p1..p4 are 1-based indices into points. A triangle repeats its first
        /// index as the fourth.
        /// </summary>
        List<face3D> faces;
        List<pipe3D> pipes;
        List<solidoEstruso> solidiEstrusi;
        /// <summary>
        /// Queued transform operations. drawSolid converts them to strings in insertion order, so
        /// the order of rotate/translate/scale calls is kept.
        /// </summary>
        List<trasformShape> trasforms;
        /// <summary>
        /// Child shapes. Each is drawn after this shape's own geometry, once the view colour has
        /// been restored.
        /// </summary>
        List<csiShape3D> shapes;
        
        public csiColor color = csiColor.foreground;
        public string link;
        public string tooltip;
        public int ot_type;
        public int objID;
        public double trasparency = 1;
        public bool bShowEdge = true;
        public string layer = "";

        /// <summary>
        /// Linked object read by checkFilterColor. It stays null when the parameterless constructor
        /// is used.
        /// </summary>
        csiObject csiObj;


        public csiShape3D()
        {
            setDefault();
        }
        public csiShape3D(csiObject csiObj)
        {
            setDefault();
            this.csiObj = csiObj;
        }
        /// <summary>
        /// Replaces every geometry list with a new empty one and resets transparency. Colour, link,
        /// tooltip and layer are left as they are.
        /// </summary>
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
        public void addFace(int p1, int p2, int p3, int p4, csiColor color)
        {
            faces.Add(new face3D(p1, p2, p3, p4, color, bShowEdge));
        }
        public void addFace(int p1, int p2, int p3, int p4)
        {
            // Uses the shape's current color and bShowEdge fields. They are read at call time, so
            // a later setColor does not change faces already added.
            addFace(p1,p2,p3,p4, color, bShowEdge);
        }
        public void addShape(csiShape3D shape)
        {
            shapes.Add(shape);
        }

        public void rotateX(double angle)
        {
            // Only queues the operation. Nothing moves until drawSolid passes the queue to the
            // view.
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
        public void translate(double x,double y, double z)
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
        public void removeFace(int i)
        {
            // Takes the same 1-based position that faces use for points: removeFace(1) removes the
            // first face.
            faces.RemoveAt(i-1);
        }
        public void clearPoints()
        {
            points.Clear();
        }
        public void removePoint(int i)
        {
            points.RemoveAt(i-1);
        }

        public void setLink(int ot_type,int objID)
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
        /// comes from the argument rather than from point.z, so callers can choose between the base
        /// ring and the raised ring. On an empty list, or when every point is 1e9 or more away, it
        /// returns 1. On ties the earlier point wins, because only a strictly smaller distance
        /// replaces the best one.
        /// </summary>
        public int getPointIndex(point3D point,double z)
        {
            int k = 1, k_min = 1;
            double d, d_min = 1e+9;
            for(k=1;k<=points.Count;k++)
            {
                d = Math.Sqrt(Math.Pow(point.x - points[k-1].x, 2) + Math.Pow(point.y - points[k-1].y, 2) + Math.Pow(z - points[k-1].z, 2));
                if(d<d_min)
                {
                    d_min = d;
                    k_min = k;
                }
            }
            return k_min;
        }







        /// <summary>
        /// Replaces the geometry with an axis-aligned box from the origin. Points 1-4 form the z=0
        /// rectangle and points 5-8 the z=Lz rectangle in the same order. That is why side faces
        /// such as 1,5,6,2 pair each bottom corner k with top corner k+4.
        /// </summary>
        public void makeBoxXY(double Lx,double Ly,double Lz)
        {
            points.Clear();faces.Clear();
            addPoint(0, 0, 0);
            addPoint(Lx, 0, 0);
            addPoint(Lx, Ly, 0);
            addPoint(0, Ly, 0);
            addPoint(0, 0, Lz);
            addPoint(Lx, 0, Lz);
            addPoint(Lx, Ly, Lz);
            addPoint(0, Ly, Lz);
            addFace(1, 2, 3, 4);
            addFace(5, 6, 7, 8);
            addFace(1, 5, 6, 2);
            addFace(2, 6, 7, 3);
            addFace(3, 7, 8, 4);
            addFace(4, 8, 5, 1);
        }
        /// <summary>
        /// Builds only the lateral surface of a cylinder, with no caps. Each ring has n+1 points
        /// because the last point repeats the first at angle 2π. Face k can then use k and k+1
        /// without wrapping. With n=20 the upper ring starts at index 22, so face 1 is 1,2,23,22.
        /// </summary>
        public void makeCircleXY(double R,double Lz)
        {
            points.Clear();faces.Clear();
            double x, y;
            double z1 = Lz;
            int n = 20;
            double da = 2 * Math.PI / n;
            for (int k = 1; k <= n+1; k++)
            {
                x = R * Math.Cos((k - 1) * da);
                y = R * Math.Sin((k - 1) * da);
                points.Add(new point3D(x, y, 0));
            }
            for (int k = 1; k <= n+ 1; k++)
            {
                x = R * Math.Cos((k - 1) * da);
                y = R * Math.Sin((k - 1) * da);
                points.Add(new point3D(x, y, z1));
            }
            for (int k = 1; k <= n; k++) faces.Add(new face3D(k, k + 1, n + 1 + k + 1, n + 1 + k, color, bShowEdge));
        }
        /// <summary>
        /// Appends to the existing points and faces without clearing, one open tube per polyline
        /// segment. Each end ring is a circle in the XY plane, centred at the segment endpoint and
        /// set at that endpoint's z.
        /// </summary>
        public void makeCylind(point3D[] polyline, double R)
        {
            double x, y, z;
            double x1, y1, z1;
            double px, py, pz;
            int n = 20;
            double da = 2 * Math.PI / n;
            for (int j = 1; j < polyline.Length; j++)
            {
                x=polyline[j - 1].x;y=polyline[j - 1].y;z=polyline[j - 1].z;
                x1 = polyline[j].x; y1 = polyline[j].y; z1 = polyline[j].z;
                for (int k = 1; k <= n + 1; k++)
                {
                    px = x + R * Math.Cos((k - 1) * da);
                    py = y + R * Math.Sin((k - 1) * da);
                    pz = z;
                    points.Add(new point3D(px, py, pz));
                }
                for (int k = 1; k <= n + 1; k++)
                {
                    px = x1 + R * Math.Cos((k - 1) * da);
                    py = y1 + R * Math.Sin((k - 1) * da);
                    pz = z1;
                    points.Add(new point3D(px, py, pz));
                }
                // o is the count of points before this segment's two rings, so the face indices
                // are offset past earlier segments. With empty lists, for the second segment the
                // count is 84 and o is 42, so the first face is 43,44,65,64.
                int o = points.Count - 2 * (n + 1);
                for (int k = 1; k <= n; k++) faces.Add(new face3D(o + k, o + k + 1, o + n + 1 + k + 1, o + n + 1 + k, color, bShowEdge));
            }
        }

        /// <summary>
        /// Extrudes a polyline upward by Lz. Points 1..n are the input points and n+1..2n are the
        /// same points raised by Lz. Side face k joins k, k+1 and their raised copies. bClose adds
        /// the face from the last point back to the first.
        /// </summary>
        public void makePolylineXY(point3D[] polyline, double Lz, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            List<Polygon> p = null;
            points.Clear(); faces.Clear();
            int n = polyline.Length;
            for (int k=1; k <= n; k++) addPoint(new point3D(polyline[k-1].x, polyline[k-1].y, polyline[k-1].z));
            for (int k = 1; k <= n; k++) addPoint(new point3D(polyline[k-1].x, polyline[k-1].y, polyline[k-1].z+Lz));
            for (int k = 1; k < n; k++) addFace(k, k + 1, n + k + 1, n + k, color);
            if (bClose) addFace(n, 2 * n, n + 1, 1, color);

            // Triangulation is computed only for more than four points. Three or four points are
            // capped directly with one face, and with fewer than three nothing is capped.
            if ((bFaceTop | bFaceBottom) && n > 4) p = Polygon.makeTriangoli(new Polygon(polyline));
                    
            if (bFaceTop)
            {       
                if (n == 3) addFace(1, 2, 3,1, color); else if(n == 4) addFace(1, 2, 3, 4, color);
                else if (p != null)
                {
                    if (p != null)
                    {
                        foreach (Polygon q in p)
                        {
                            if (!q.isTriangle()) continue;
                            // Triangle corners come back as coordinates, so each one is matched to
                            // the nearest stored vertex at height Lz to get a face index.
                            int i0 = getPointIndex(q.vertici[0], Lz), i1 = getPointIndex(q.vertici[1], Lz), i2 = getPointIndex(q.vertici[2], Lz);
                            addFace(i0, i1, i2, i0, color);
                        }
                    }

                }

            }
            if (bFaceBottom)
            {
                // With three points, indices 4-6 are the raised copies. With four points, indices
                // 5-8 are the raised copies.
                if (n == 3) addFace(4, 5, 6, 4, color); else if (n == 4) addFace(5, 6, 7, 8, color);
                else if (p != null)
                {
                    if (p != null)
                    {
                        foreach (Polygon q in p)
                        {
                            if (!q.isTriangle()) continue;
                            // Matches the triangle corners at height 0 to find the vertex indices
                            // for this cap.
                            int i0 = getPointIndex(q.vertici[0], 0), i1 = getPointIndex(q.vertici[1], 0), i2 = getPointIndex(q.vertici[2], 0);
                            addFace(i0, i1, i2, i0, color);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Same extrusion layout as makePolylineXY, but the caps are hard-coded instead of
        /// triangulated. Caps exist only for 3 to 6 points, and with 7 or more points no cap is
        /// added.
        /// </summary>
        public void makePolyline3DXY(point3D[] polyline, double Lz, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            points.Clear(); faces.Clear();
            int n = polyline.Length;
            for (int k = 1; k <= n; k++) points.Add(new point3D(polyline[k - 1].x, polyline[k - 1].y, polyline[k - 1].z));
            for (int k = 1; k <= n; k++) points.Add(new point3D(polyline[k - 1].x, polyline[k - 1].y, polyline[k - 1].z + Lz));
            for (int k = 1; k < n; k++) faces.Add(new face3D(k, k + 1, n + k + 1, n + k, color,bShowEdge));
            if (bClose) faces.Add(new face3D(n, 2 * n, n + 1, 1, color, bShowEdge));

            if (bFaceTop)
            {
                if (n == 3) faces.Add(new face3D(1, 2, 3,1, color, bShowEdge));
                else if (n == 4) faces.Add(new face3D(1, 2, 3, 4, color, bShowEdge));
                else if (n == 5)
                {
                    // Five points are split into quad 1-4 and triangle 1,4,5. The edges are hidden
                    // so the shared diagonal is not drawn.
                    faces.Add(new face3D(1, 2, 3, 4, color, false));
                    faces.Add(new face3D(1, 4, 5,1, color, false));
                }
                else if (n == 6)
                {
                    faces.Add(new face3D(1, 2, 3, 4, color, false));
                    faces.Add(new face3D(1, 4, 5, 6, color, false));
                }

            }
            if (bFaceBottom)
            {
                if (n == 3) faces.Add(new face3D(4, 5, 6,4, color, bShowEdge));
                else if (n == 4) faces.Add(new face3D(5, 6, 7, 8, color, bShowEdge));
                else if (n == 5)
                {
                    // Same split as the five-point top cap, shifted by n=5 onto indices 6-10.
                    faces.Add(new face3D(6, 7, 8, 9, color, false));
                    faces.Add(new face3D(6, 9, 10,6, color, false));
                }
                else if (n == 6)
                {
                    faces.Add(new face3D(7, 8, 9, 10, color, false));
                    faces.Add(new face3D(7, 10, 11, 12, color, false));
                }
            }
        }



        /// <summary>
        /// Variable-height extrusion: vertex k is raised by Lzi[k-1], so Lzi needs at least n
        /// entries. The side faces and closing face use the same layout as the single-height
        /// version.
        /// </summary>
        public void makePolylineXY(point3D[] polyline, double[] Lzi, bool bClose, bool bFaceTop, bool bFaceBottom)
        {
            List<Polygon> p = null;
            points.Clear(); faces.Clear();
            int n = polyline.Length;
            for (int k = 1; k <= n; k++) points.Add(new point3D(polyline[k - 1].x, polyline[k - 1].y, polyline[k - 1].z));
            for (int k = 1; k <= n; k++) points.Add(new point3D(polyline[k - 1].x, polyline[k - 1].y, polyline[k - 1].z + Lzi[k - 1]));
            for (int k = 1; k < n; k++) faces.Add(new face3D(k, k + 1, n + k + 1, n + k, color, bShowEdge));
            if (bClose) faces.Add(new face3D(n, 2 * n, n + 1, 1, color, bShowEdge));

            if ((bFaceTop | bFaceBottom) && n > 4) p = Polygon.makeTriangoli(new Polygon(polyline));

            if (bFaceTop)
            {
                if (n == 3) faces.Add(new face3D(1, 2, 3, 1, color, bShowEdge));
                else if (n == 4) faces.Add(new face3D(1, 2, 3, 4, color, bShowEdge));
                else
                {
                    if (p != null)
                    {
                        foreach (Polygon q in p)
                        {
                            if (!q.isTriangle()) continue;
                            // Each corner is first matched at height 0. Taking (index-1)%n gives
                            // its 0-based position in the polyline, even if the match landed on a
                            // raised point. For example, index 3 gives position 2, so the top
                            // lookup uses height Lzi[2].
                            int b0 = (getPointIndex(q.vertici[0], 0) - 1) % n, b1 = (getPointIndex(q.vertici[1], 0) - 1) % n, b2 = (getPointIndex(q.vertici[2], 0) - 1) % n;
                            int i0 = getPointIndex(q.vertici[0], Lzi[b0]), i1 = getPointIndex(q.vertici[1], Lzi[b1]), i2 = getPointIndex(q.vertici[2], Lzi[b2]);
                            faces.Add(new face3D(i0, i1, i2, i0, color, bShowEdge));
                        }
                    }

                }

            }
            if (bFaceBottom)
            {
                if (n == 3) faces.Add(new face3D(4, 5, 6, 4, color, bShowEdge));
                else if (n == 4) faces.Add(new face3D(5, 6, 7, 8, color, bShowEdge));
                else
                {
                    if (p != null)
                    {
                        foreach (Polygon q in p)
                        {
                            if (!q.isTriangle()) continue;
                            // Matches the bottom cap at height 0, as in the single-height version.
                            int i0 = getPointIndex(q.vertici[0], 0), i1 = getPointIndex(q.vertici[1], 0), i2 = getPointIndex(q.vertici[2], 0);
                            faces.Add(new face3D(i0, i1, i2, i0, color, bShowEdge));
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Stores the pipe for drawSolid instead of adding faces. Its layer is applied in the view
        /// when the pipe is drawn.
        /// </summary>
        public void makePipeXY(point3D[] polyline, double radius,string layer)
        {
            pipe3D pipe = new pipe3D(polyline, radius);
            pipe.layer = layer;
            pipes.Add(pipe);
        }



        /// <summary>
        /// Stores a path plus cross-section for the view to extrude in drawSolid. No points or
        /// faces are created here.
        /// </summary>
        public void makeSolidoEstruso(point3D[] path, point2D[] sez,string layer)
        {
            solidoEstruso g = new solidoEstruso(path, sez);
            g.layer = layer;
            solidiEstrusi.Add(g);

        }



        /// <summary>
        /// Colour filtering runs only when the view enables it. A shape with no linked object, or
        /// whose linked object type differs from the filter, gets the "not filtered" colour. A
        /// matching object takes its colour from the numeric value of the chosen property and adds
        /// that value to the tooltip. A non-numeric value leaves both unchanged. The colour change
        /// is kept on the shape after drawing.
        /// </summary>
        void checkFilterColor(IEdsCADView cadView)
        {
            if (!cadView.checkFilterColor()) return;
            if (Object.Equals(this.csiObj, null))
            {
                color = cadView.getNotFilterColor();
            }
            else
            {
                if (cadView.getFilterColorObject() != csiObj.csiType())
                {
                    color = cadView.getNotFilterColor();
                }
                else
                {
                    string par_name = cadView.getFilterColorParameter();
                    string val = csiObj.getPropertyValue(par_name);
                    double dval = 0;
                    if (double.TryParse(val, out dval))
                    {
                        color = cadView.getFilterColor(dval);
                        tooltip = this.tooltip + " [" + val + "]";
                    }


                }
            }
        }

        /// <summary>
        /// Draws this shape and then its children. The view colour is saved first and restored
        /// before the children are drawn. The tooltip is also restored, so repeated draws do not
        /// keep adding the filter value to it.
        /// </summary>
        public void drawSolid(IEdsCADView cadView)
        {
            string tt0 = tooltip;
            checkFilterColor(cadView);

            csiColor cc0 = cadView.getColor();
            cadView.setColor(color);
            csiColor cc = cadView.getColor();

               
            // Each row holds the four 1-based point indices and the face colour index, which is
            // the layout add3DPolyface receives.
            int[,] faceCoord = new int[faces.Count, 5];
            for (int i = 1; i <= faces.Count; i++)
            {
                faceCoord[i - 1, 0] = faces[i - 1].p1;
                faceCoord[i - 1, 1] = faces[i - 1].p2;
                faceCoord[i - 1, 2] = faces[i - 1].p3;
                faceCoord[i - 1, 3] = faces[i - 1].p4;
                faceCoord[i - 1, 4] = faces[i - 1].color.ColorIndex;
            }

            cadView.setTooltip(tooltip);
            tooltip = tt0;
            cadView.setLink(ot_type, objID);


            // tras stays null when no transform is queued. The queued transforms go only to the
            // polyface, not to the pipes, extruded solids or child shapes.
            string[] tras=null;
            if (trasforms.Count>0)
            {
                tras = new string[trasforms.Count];
                for(int k=1;k<=trasforms.Count;k++) tras[k - 1] = trasforms[k - 1].ToString();
            }


            // The polyface is skipped when there are no points, so a shape holding only pipes or
            // extrusions still draws them.
            if(points.Count>0)cadView.add3DPolyface(points.ToArray(), faceCoord,tras,color);

            foreach(pipe3D p in pipes)
            {
                // Changes the view layer only when a layer is set. It is not reset afterwards, so
                // later items drawn without a layer go on the last layer set.
                if (!p.layer.Equals("")) cadView.changeLayer(p.layer);
                cadView.add3DPipe(p.getPoints(), p.radius);
             }
            foreach (solidoEstruso p in solidiEstrusi)
            {
                if (!p.layer.Equals("")) cadView.changeLayer(p.layer);
                // The path and section are converted to matrix form, and the 1,1,1 arguments are
                // passed to toMatrix3D with the path.
                cadView.addSolidoEstruso(point3D.toMatrix3D(p.path.ToArray(),1,1,1), point3D.toMatrix2D(point3D.getList3D(p.sez.ToArray())));
            }


            cadView.setColor(cc0);

            foreach (csiShape3D sh in shapes) sh.drawSolid(cadView);

        }

        

        /// <summary>
        /// Polyline with a radius that the view draws as a pipe. Its points are held by reference
        /// from the array passed in.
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
            public pipe3D(point3D[] points, double radius)
            {
                this.radius = radius; this.points = new List<point3D>();    

                set(points);
            }
            public void set(point3D[] points)
            {
                this.points.AddRange(points);
            }
            /// <summary>
            /// Returns one row per point with columns x, y, z, the array shape add3DPipe takes.
            /// </summary>
            public double[,] getPoints()
            {
                double[,] c = new double[points.Count, 3];
                for (int k = 1; k <= points.Count; k++)
                {
                    c[k - 1, 0] = points[k - 1].x;
                    c[k - 1, 1] = points[k - 1].y;
                    c[k - 1, 2] = points[k - 1].z;
                }
                return c;
            }

        }
        /// <summary>
        /// Copies the path and section arrays into lists. The point objects themselves are shared
        /// with the caller's arrays.
        /// </summary>
        public class solidoEstruso
        {
            public List<point3D> path;
            public List<point2D> sez;
            public csiColor color;
            public string layer = "";

            public solidoEstruso(point3D[] path, point2D[] sez)
            {
                this.path = new List<point3D>();  this.sez = new List<point2D>();    
                this.path.AddRange(path);
                this.sez.AddRange(sez);
            }

        }
        /// <summary>
        /// Used in two ways. It can hold p1..p4 indices into the owning shape's points, or its own
        /// points for drawing as a block or polyline. The index constructor leaves points and fill
        /// unset, so the point-based methods need one of the other constructors.
        /// </summary>
        public class face3D
        {
            public int p1;
            public int p2;
            public int p3;
            public int p4;
            public List<point3D> points;
            public string fill;
            public csiColor color;
            public string hatchBlock = "";
            public double hatchScale = 1, hatchAngle = 0;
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
                this.set(points);
            }
            /// <summary>
            /// Always holds exactly four points, in the order given.
            /// </summary>
            public face3D(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4)
            {
                fill = "";
                points = new List<point3D>();
                points.Add(new point3D(x1, y1, z1));
                points.Add(new point3D(x2, y2, z2));
                points.Add(new point3D(x3, y3, z3));
                points.Add(new point3D(x4, y4, z4));
            }

            public face3D(int p1, int p2, int p3, int p4, csiColor color, bool bEdgeVisible)
            {
                this.p1 = p1;
                this.p2 = p2;
                this.p3 = p3;
                this.p4 = p4;
                this.color = color;
                this.bEdgeVisible = bEdgeVisible;
            }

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
            /// Rotates (x,y) by alfa radians about the origin, then offsets by (Ox,Oy). For
            /// example, (1,0) at 90° with offset (5,5) gives x≈5; convY gives y=6.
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
            /// Angle in radians of the XY direction from point i to point j. Indices are 1-based
            /// and z is ignored.
            /// </summary>
            private double getAngle(int i,int j)
            {
                return Math.Atan2(points[j - 1].y - points[i - 1].y, points[j - 1].x - points[i - 1].x);
            }
            /// <summary>
            /// XY-plane distance between points i and j, with 1-based indices and z ignored.
            /// </summary>
            private double getDist(int i, int j)
            {
                return Math.Sqrt(Math.Pow(points[j - 1].x - points[i - 1].x, 2) + Math.Pow(points[j - 1].y - points[i - 1].y, 2));
            }
            /// <summary>
            /// Needs at least one point, because it starts from points[0].
            /// </summary>
            private double getXDim()
            {
                double min=points[0].x,max=points[0].x;
                foreach(point3D p in points)
                {
                    if (p.x < min) min = p.x;
                    if (p.x > max) max = p.x;
                }
                return max - min;
            }
            private double getYDim()
            {
                double min = points[0].y, max = points[0].y;
                foreach (point3D p in points)
                {
                    if (p.y < min) min = p.y;
                    if (p.y > max) max = p.y;
                }
                return max - min;
            }
            public double getArea()
            {
                return 0;
            }

            /// <summary>
            /// Appends four corners: the local rectangle (0,0),(B,0),(B,H),(0,H) rotated by angle
            /// degrees about (x,y), all at height z. Existing points are kept, so calling it twice
            /// gives eight points.
            /// </summary>
            public void setRectangleXY(double x, double y, double z, double B, double H, double angle)
            {
                double px, py, pz;
                double rad = angle / 180 * Math.PI;
                px = convX(0, 0, x, y, rad); py = convY(0, 0, x, y, rad); pz = z;
                points.Add(new point3D(px, py, pz));
                px = convX(B, 0, x, y, rad); py = convY(B, 0, x, y, rad); pz = z;
                points.Add(new point3D(px, py, pz));
                px = convX(B, H, x, y, rad); py = convY(B, H, x, y, rad); pz = z;
                points.Add(new point3D(px, py, pz));
                px = convX(0, H, x, y, rad); py = convY(0, H, x, y, rad); pz = z;
                points.Add(new point3D(px, py, pz));

                position = ViewMode.planeXY;
            }

            /// <summary>
            /// Like setRectangleXY, but corners 1 and 4 sit at z1 and corners 2 and 3 at z2, so the
            /// rectangle slopes along its B side.
            /// </summary>
            public void setRectangleXYincl(double x, double y, double z1, double z2, double B, double H, double angle)
            {
                double px, py, pz;
                double rad = angle / 180 * Math.PI;

                px = convX(0, 0, x, y, rad); py = convY(0, 0, x, y, rad); pz = z1;
                points.Add(new point3D(px, py, pz));
                px = convX(B, 0, x, y, rad); py = convY(B, 0, x, y, rad); pz = z2;
                points.Add(new point3D(px, py, pz));
                px = convX(B, H, x, y, rad); py = convY(B, H, x, y, rad); pz = z2;
                points.Add(new point3D(px, py, pz));
                px = convX(0, H, x, y, rad); py = convY(0, H, x, y, rad); pz = z1;
                points.Add(new point3D(px, py, pz));
                position = ViewMode.planeXY;
            }
            /// <summary>
            /// Reuses the XY rotation on the Y-Z plane. The first parameter becomes y and the
            /// second becomes z, while the z argument sets the fixed x of all four corners.
            /// </summary>
            public void setRectangleYZ(double x, double y, double z, double B, double H, double angle)
            {
                double px, py, pz;
                double rad = angle / 180 * Math.PI;

                py = convX(0, 0, x, y, rad); pz = convY(0, 0, x, y, rad); px = z;
                points.Add(new point3D(px, py, pz));
                py = convX(B, 0, x, y, rad); pz = convY(B, 0, x, y, rad); px = z;
                points.Add(new point3D(px, py, pz));
                py = convX(B, H, x, y, rad); pz = convY(B, H, x, y, rad); px = z;
                points.Add(new point3D(px, py, pz));
                py = convX(0, H, x, y, rad); pz = convY(0, H, x, y, rad); px = z;
                points.Add(new point3D(px, py, pz));

                position = ViewMode.planeYZ;
            }
            /// <summary>
            /// Appends 20 points around the circle with no repeated closing point, unlike
            /// makeCircleXY. Closing the outline is left to the drawing call.
            /// </summary>
            public void setCircleXY(double x, double y, double z, double R)
            {
                double px, py, pz;
                pz = z;
                int n = 20;
                double da = 2 * Math.PI / n;
                for (int k = 1; k <= n; k++)
                {
                    px = x + R * Math.Cos((k - 1) * da);
                    py = y + R * Math.Sin((k - 1) * da);
                    points.Add(new point3D(px,py,pz));
                }
                position = ViewMode.planeXY;
            }

            /// <summary>
            /// Moves the point objects in place. Point objects passed in through the array
            /// constructor or set are shared by reference, so the caller's points move as well.
            /// </summary>
            public void translate(double dx, double dy,double dz)
            {
                foreach(point3D p in points)
                {
                    p.x = p.x + dx;
                    p.y = p.y + dy;
                    p.z = p.z + dz;
                }
            }

            /// <summary>
            /// Inserts the fill block at the first point. Width is the 1-2 distance, height the 2-3
            /// distance and rotation the 1-2 angle in radians, so at least three points are needed.
            /// </summary>
            public void drawAsBlock(IEdsCADView objdraw)
            {
                objdraw.addBlock3d(points[0].x, points[0].y, points[0].z, fill, getDist(1, 2), getDist(2, 3), getAngle(1, 2), "", false);
            }
            public void drawAsPolyline(IEdsCADView objdraw, bool bClose)
            {
                // The hatch is set before the polyline starts so it applies to this outline.
                // Points are then streamed in stored order, and bClose decides whether the end
                // joins back to the start.
                objdraw.setHatch(hatchBlock, hatchScale, hatchAngle);

                objdraw.polyline3DStart(fillcolor, fill, points.Count);
                foreach (point3D p in points) objdraw.polyline3DAdd(p.x, p.y, p.z);
                objdraw.polyline3DEnd(bClose);
            }
        }

        /// <summary>
        /// Holds a single coordinate triple.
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
            /// <summary>
            /// Returns a new array each call, so changing it does not change the stored x, y and z.
            /// </summary>
            public double[] get()
            {
                double[] p = new double[3];
                p[0] = x;
                p[1] = y;
                p[2] = z;
                return p;
            }
            public void set(double x, double y, double z)
            {
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }
    }
}
