/*
 * Describes one 2D drawing item and renders it on an IEdsCADView. The main geometry is one of
 * three things: a block insertion (single, clipped, or repeated as a multiblock), or a polyline
 * built from `points`. Around it sit lists of secondary primitives and child auxiliary shapes. The
 * set* and add* builders fill this state, and each add* maps its coordinates through `auxRif` at
 * the moment it is called. `draw` then runs in a fixed order: filter colour, main geometry,
 * auxiliary blocks, then each primitive list. Around each list it sets `localRif` to the shape's
 * origin and angle, maps every element through convX/convY, and resets the frame's position and
 * angle to zero. The view's colour, pen, link and layer are saved and restored per element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using selneNor.SharedObjects;
using selneNor.core;

namespace selneNor
{
    public class csiShape2D
    {
        public string link;
        public string tooltip;

        /// <summary>
        /// ot_type and objID always travel together: every draw path passes them to
        /// cadView.setLink, and addAuxiliaryBlock copies them into each child when the child is
        /// created.
        /// </summary>
        public int ot_type;
        public int objID;

        /// <summary>
        /// bBlock chooses block insertion over polyline drawing in draw, translate and rotate;
        /// bMultiBlock is read only when bBlock is true and switches drawing to drawAsMultiBlock.
        /// </summary>
        public bool bBlock = false;
        public bool bMultiBlock = false;
        public string blockName = "";
        /// <summary>
        /// Attribute names are unique keys: addAttribute uses Dictionary.Add, so a repeated name
        /// throws ArgumentException. They are emitted only for an unclipped single block whose name
        /// is not "VDDIM_DEFAULT".
        /// </summary>
        public Dictionary<string,string> Attributes;
        /// <summary>
        /// Child shapes drawn after the main geometry. Before each child is drawn, the parent
        /// places it in the parent's own frame by setting the child's localRif.
        /// </summary>
        public List<csiShape2D> AuxiliaryBlocks;

        /// <summary>
        /// fillmode and fillcolor go to polyline3DStart. fillcolor is also reused as the fill for
        /// hatched circles and arcs and for every rectangle in draw.
        /// </summary>
        public string fillmode = "";
        public csiColor fillcolor = csiColor.foreground;

        public string layer = "";

        /// <summary>
        /// hatchAngle is in degrees and is converted to radians in drawAsPolyline.
        /// </summary>
        public string hatchBlock = "";
        public double hatchScale = 1;
        public double hatchAngle = 0;

        public List<line2D>   Lines;
        public List<circle2D> Circles;
        public List<arc2D>    Arcs;
        public List<text2D>   Texts;
        public List<mtext2D>  MTexts;
        public List<leader2D> Leaders;
        public List<rect2D>   Rectangles;
        public List<misure2D> Misures;
        public List<pline2D> Plines;

        /// <summary>
        /// During draw, checkFilterColor may overwrite this field, and the new value is kept after
        /// draw returns.
        /// </summary>
        public csiColor color = csiColor.foreground;

        public bool bClose = true;

        /// <summary>
        /// Passed unchanged as the second argument of polyline3DEnd in drawAsPolyline.
        /// </summary>
        public int SplineFlag = 0;

        /// <summary>
        /// Holds the vertices in polyline mode and the segment endpoints of a multiblock built from
        /// points. For a non-block shape, the first point is also the origin of the frame in which
        /// draw places the primitive lists.
        /// </summary>
        public List<point3D> points = new List<point3D>();

        /// <summary>
        /// Insertion point of a single block, and start point of the equidistant and grid
        /// multiblocks. In points mode, drawAsMultiBlock overwrites X, Y, angle and Lx with the
        /// last segment's values.
        /// </summary>
        public double X = 0, Y = 0, Z = 0;
        /// <summary>
        /// Lx and Ly are block scale factors. Ly also serves as the pen width in drawAsPolyline,
        /// and setPolyline stores its width argument here.
        /// </summary>
        public double Lx = 1, Ly = 1;
        /// <summary>
        /// Grid multiblock: nx columns spaced dx and ny rows spaced dy. Used only when points is
        /// empty and ne is 0.
        /// </summary>
        public int nx = 0, ny = 0;
        public double dx = 0, dy = 0;

        /// <summary>
        /// Equidistant multiblock: ne copies spaced de along the direction of angle.
        /// </summary>
        public int ne = 0;
        public double de = 0;

        public double angle = 0;// in gradi

        /// <summary>
        /// localRif is the frame used by convX/convY. draw sets it around each primitive list and
        /// resets it afterwards. A parent sets it on each auxiliary child before drawing the child,
        /// which is how the child's drawAsBlock lands at the parent's position and rotation.
        /// </summary>
        csiRifInfo localRif;
        /// <summary>
        /// auxRif is the frame applied by the add* builders when an element is added. Changing it
        /// later does not move elements already stored.
        /// </summary>
        csiRifInfo auxRif;

        public csiObject csiObj;

        /// <summary>
        /// Clip polygon. A non-null value switches drawAsBlock to addBlockClipped. It is set only
        /// by setBlockClipped and kept by reference, so translate moves the caller's point objects
        /// in place.
        /// </summary>
        point3D[] boundary = null;
        public PenStyle ps = PenStyle.solid;

        public csiShape2D()
        {
            setDefault();
        }

        public csiShape2D(csiObject csiObj)
        {
            setDefault();
            this.csiObj = csiObj;
        }

        /// <summary>
        /// Replaces every list, the attribute dictionary and both frames, and clears boundary.
        /// Scalar fields such as X, Y, bBlock, layer and points keep their current values.
        /// </summary>
        public void setDefault()
        {
            Attributes = new Dictionary<string, string>();
            AuxiliaryBlocks = new List<csiShape2D>();
            Lines = new List<line2D>();
            Circles = new List<circle2D>();
            Arcs = new List<arc2D>();
            Rectangles = new List<rect2D>();
            Misures = new List<misure2D>();
            Texts = new List<text2D>();
            MTexts = new List<mtext2D>();
            Leaders = new List<leader2D>();
            Plines = new List<pline2D>();
            localRif = new csiRifInfo(0, 0, 0, 1, 0);
            auxRif = new csiRifInfo(0, 0, 0, 1, 0);
            boundary = null;
        }

        public void drawAsBlock(IEdsCADView cadView)
        {
            // File.Exists returns false for the default empty blockName, so a block drawn with no
            // name set produces nothing.
            if (!File.Exists(blockName) && !blockName.Equals("VDDIM_DEFAULT"))
                return;

            // The insertion point goes through localRif. For an auxiliary child, that frame holds
            // the parent's origin and angle at this moment.
            double insx, insy;
            insx = this.convX(X, Y);
            insy = this.convY(X, Y);

            // Unclipped case: passes Z and the angle converted from degrees to radians. Attributes
            // are added immediately after the block insertion.
            if (object.Equals(boundary, null))
            {
                //disegno default
                string block_name = cadView.addBlock3d(insx, insy, Z, blockName, Lx, Ly, angle * Math.PI / 180, "", false);
                //disegno attribute
                if (!blockName.Equals("VDDIM_DEFAULT"))
                {
                    foreach (KeyValuePair<string, string> pv in Attributes)
                        cadView.addAttrib(pv.Key, pv.Value);
                }
            }
            else
            {
                // The clipped insertion takes no Z and no attributes.
                cadView.addBlockClipped(insx, insy, blockName, Lx, Ly, angle * Math.PI / 180, boundary);
            }
        }

        public void drawAsMultiBlock(IEdsCADView cadView)
        {
            // The three modes are tried in order: a non-empty points list wins over ne, and ne
            // wins over the grid counts.
            if (points.Count > 0)
            {
                //Multiblock da punti
                for (int i = 1; i < points.Count; i++)
                {
                    point3D p1 = points[i - 1];
                    point3D p2 = points[i];

                    X = p1.x;
                    Y = p1.y;

                    // Each block is rotated to the segment direction and stretched to its length.
                    // Example: p1=(0,0), p2=(3,4) gives angle ≈53.13° and Lx=5.
                    angle = Math.Atan2(p2.y - p1.y, p2.x - p1.x) * 180 / Math.PI;
                    Lx = Math.Sqrt(Math.Pow(p2.y - p1.y, 2) + Math.Pow(p2.x - p1.x, 2));

                    // X and Y are passed as-is here, not through localRif.
                    cadView.addBlock3d(X, Y, Z, blockName, Lx, Ly, angle * Math.PI / 180, "", false);

                }
            }
            else if (ne > 0)
            {
                //Multiblock equidistante
                double Xi, Yi;

                Xi = X;
                Yi = Y;

                // Example: ne=3, de=2, angle=90 places blocks at (X,Y), (X,Y+2) and (X,Y+4).
                double angleRad = angle * Math.PI / 180;
                for (int ie = 1; ie <= ne; ie++)
                {
                    cadView.addBlock3d(Xi, Yi, Z, blockName, Lx, Ly, angleRad, "", false);

                    Xi = Xi + de * Math.Cos(angleRad);
                    Yi = Yi + de * Math.Sin(angleRad);
                }
            }
            else if (nx > 0 || ny > 0)
            {
                //Multiblock da matrice di punti
                double Xi, Yi;

                Xi = X;
                Yi = Y;

                double angleRad = angle * Math.PI / 180;

                // dx and dy step along the unrotated x and y axes even though each block receives
                // angleRad. Example: nx=2, ny=3 gives 6 blocks. If either count is 0, the loops
                // place nothing.
                for (int iy = 1; iy <= ny; iy++)
                {
                    // Each row restarts at the base X. Yi keeps advancing from row to row.
                    Xi = X;

                    for (int ix = 1; ix <= nx; ix++)
                    {

                        cadView.addBlock3d(Xi, Yi, Z, blockName, Lx, Ly, angleRad, "", false);

                        Xi = Xi + dx;

                    }

                    Yi = Yi + dy;
                }


            }

        }

        public void drawAsPolyline(IEdsCADView cadView, bool bClose)
        {
            // With fewer than two points, nothing is drawn and no view state is changed.
            if (points.Count < 2)
                return;

            string oldLayer = layer;
            double oldWidth = cadView.getPenWidth();
            // Ly doubles as the polyline pen width. The previous width is restored at the end.
            cadView.setPenWidth(Ly);

            // setPenStyle returns the style it replaced, which is restored after the polyline.
            PenStyle oldPs = cadView.setPenStyle(ps);

            cadView.setHatch(hatchBlock, hatchScale, hatchAngle * Math.PI / 180);
            cadView.setTooltip(tooltip);
            cadView.setLink(ot_type, objID);

            // The layer is switched only when one is set. changeLayer returns the previous layer,
            // and that value is used to switch back.
            if (!layer.Equals(""))
                oldLayer = cadView.changeLayer(layer);

            cadView.polyline3DStart(fillcolor, fillmode, points.Count);
            // Vertices are sent as stored, without mapping through localRif.
            foreach (point3D p in points)
                cadView.polyline3DAdd(p.x, p.y, p.z);

            // bClose here is the parameter. draw passes the field of the same name.
            cadView.polyline3DEnd(bClose, SplineFlag);

            if (!layer.Equals(""))
                cadView.changeLayer(oldLayer);

            cadView.setPenWidth(oldWidth);
            cadView.setPenStyle(oldPs);
            // Clears the fill to the foreground colour with no hatch, so the fill does not carry
            // over to later primitives.
            cadView.setFill(csiColor.foreground, "");
        }

        public void translate(double x, double y)
        {
            // A single block moves its insertion point and any clip boundary. A multiblock moves
            // only its points, so equidistant and grid multiblocks (which have empty points) keep
            // their X and Y.
            if (bBlock)
            {
                if (!bMultiBlock)
                {
                    X = X + x;
                    Y = Y + y;
                    if (!object.Equals(boundary, null))
                    {
                        foreach (point3D p in boundary)
                        {
                            p.x = p.x + x;
                            p.y = p.y + y;
                        }
                    }
                }
                else
                {
                    foreach (point3D p in points)
                    {
                        p.x = p.x + x;
                        p.y = p.y + y;
                    }
                }
            }
            else
            {
                foreach (point3D p in points)
                {
                    p.x = p.x + x;
                    p.y = p.y + y;
                }
            }

            // Only Lines, Texts, Rectangles, Circles, Arcs and Misures are shifted. MTexts,
            // Leaders, Plines and AuxiliaryBlocks keep their coordinates.
            if (Lines.Count > 0)
            {
                foreach (line2D l in Lines)
                {
                    l.x1 = l.x1 + x;
                    l.y1 = l.y1 + y;
                    l.x2 = l.x2 + x;
                    l.y2 = l.y2 + y;
                }
            }

            if (Texts.Count > 0)
            {
                foreach (text2D t in Texts)
                {
                    t.x = t.x + x;
                    t.y = t.y + y;
                }
            }

            if (Rectangles.Count > 0)
            {
                foreach (rect2D r in Rectangles)
                {
                    r.x = r.x + x;
                    r.y = r.y + y;
                }
            }

            if (Circles.Count > 0)
            {
                foreach (circle2D ci in Circles)
                {
                    ci.x = ci.x + x;
                    ci.y = ci.y + y;
                }
            }

            if (Arcs.Count > 0)
            {
                foreach (arc2D a in Arcs)
                {
                    a.x = a.x + x;
                    a.y = a.y + y;
                }
            }

            if (Misures.Count > 0)
            {
                foreach (misure2D s in Misures)
                {
                    s.x = s.x + x;
                    s.y = s.y + y;
                }
            }
        }

        /// <summary>
        /// angle is set to rotZ (degrees), not added to. For blocks, that is the whole effect.
        /// </summary>
        public void rotate(double rotZ)
        {
            //rotZ in gradi
            if (bBlock)
            {
                angle = rotZ;
            }
            else
            {
                angle = rotZ;

                // Polyline points rotate about (0,0), not about the first point. Example: rotZ=90
                // moves (1,0) to (0,1).
                double rotZ_rad = rotZ * Math.PI / 180;

                foreach (point3D p2 in points)
                {
                    // The old x is saved because p2.x is overwritten before the new y is computed.
                    double xx = p2.x;
                    p2.x = xx * Math.Cos(rotZ_rad) - p2.y * Math.Sin(rotZ_rad);
                    p2.y = xx * Math.Sin(rotZ_rad) + p2.y * Math.Cos(rotZ_rad);
                }
            }
        }

        /// <summary>
        /// X, Y and boundary are left untouched, so a boundary set earlier by setBlockClipped still
        /// causes clipping.
        /// </summary>
        public void setBlock(string blockName, double Lx, double Ly, double angle, string layer)
        {
            this.blockName = blockName;
            this.Lx = Lx;
            this.Ly = Ly;
            this.angle = angle;
            this.bBlock = true;
            this.layer = layer;
        }
        public void setBlockClipped(string blockName, double Lx, double Ly, double angle, string layer, point3D []boundary)
        {
            this.blockName = blockName;
            this.Lx = Lx;
            this.Ly = Ly;
            this.angle = angle;
            this.bBlock = true;
            this.layer = layer;
            this.boundary = boundary;
        }

        public void addAttribute(string attributeName, string attributeValue)
        {
            // Throws ArgumentException if the name is already present.
            Attributes.Add(attributeName, attributeValue);
        }

        public void setHatch(string hatchBlock, double hatchScale, double hatchAngle)
        {
            this.hatchBlock = hatchBlock;
            this.hatchScale = hatchScale;
            this.hatchAngle = hatchAngle;
        }

        /// <summary>
        /// Discards any previous points and keeps a single new point3D built from pt.
        /// </summary>
        public void setPoint(point3D pt)
        {
            points = new List<point3D>();
            points.Add(new point3D(pt));
        }

        public void setPolyline(string fillmode, csiColor fillcolor, 
                                point3D[] points, bool bClose, double width, string layer)
        {
            // A null array leaves every field unchanged, including fillmode and fillcolor.
            if (object.Equals(points, null))
                return;

            this.fillmode = fillmode;
            this.fillcolor = fillcolor;
            
            this.points = new List<point3D>();
            // Builds fresh point3D objects, so later changes to the caller's array do not reach
            // this shape.
            for (int i = 1; i <= points.Length; i++)
                this.points.Add(new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z));
           
            // The width is stored in Ly, which drawAsPolyline applies as the pen width. bBlock is
            // cleared so draw takes the polyline path.
            this.Ly = width;
            this.bClose = bClose;
            this.bBlock = false;
            this.layer = layer;
        }

        public void setRectangle(string fillmode, csiColor fillcolor, 
                                 double B, double H, string layer)
        {
            this.fillmode = fillmode;
            this.fillcolor = fillcolor;
            
            // Corners start at the origin and run counter-clockwise. Example: B=4, H=2 gives
            // (0,0), (4,0), (4,2), (0,2).
            points = new List<point3D>();
            points.Add(new point3D(0, 0, 0));
            points.Add(new point3D(B, 0, 0));
            points.Add(new point3D(B, H, 0));
            points.Add(new point3D(0, H, 0));
            
            bClose = true;
            bBlock = false;
            this.layer = layer;
        }

        public void setRectangleByCenter(string fillmode, csiColor fillcolor,
                                         double B, double H, string layer)
        {
            this.fillmode = fillmode;
            this.fillcolor = fillcolor;

            points = new List<point3D>();
            // Same order, centred on the origin. Example: B=4, H=2 gives (-2,-1), (2,-1), (2,1),
            // (-2,1).
            points.Add(new point3D(-B / 2, -H / 2, 0));
            points.Add(new point3D( B / 2, -H / 2, 0));
            points.Add(new point3D( B / 2,  H / 2, 0));
            points.Add(new point3D(-B / 2,  H / 2, 0));

            bClose = true;
            bBlock = false;
            this.layer = layer;
        }

        public void setCircle(string fillmode, csiColor fillcolor,
                              double R)
        {
            this.fillmode = fillmode;
            this.fillcolor = fillcolor;
            
            double xi, yi, zi= 0;
            points = new List<point3D>();
            
            // The circle is approximated by a closed 20-vertex polygon with an 18° step, starting
            // at (R,0). Example: R=10 puts the second vertex at about (9.51, 3.09). The layer is
            // not changed.
            int nElem = 20;
            double delta = (2 * Math.PI) / nElem;
            for (int i = 1; i <= nElem; i++)
            {
                xi = R * Math.Cos((i - 1) * delta);
                yi = R * Math.Sin((i - 1) * delta);

                points.Add(new point3D(xi, yi, zi));
            }

            bClose = true;
            bBlock = false;
        }

        /// <summary>
        /// Marks the shape as a multiblock built from points, so drawAsMultiBlock places one block
        /// per segment with Ly as the vertical scale. A null array throws NullReferenceException at
        /// points.Length.
        /// </summary>
        public void setPolyBlock(string blockName, point3D []points, double Ly, bool bClose)
        {
            this.blockName = blockName;
            this.points = new List<point3D>();
            for (int i = 1; i <= points.Length; i++)
                this.points.Add(new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z));

            this.bClose = bClose;

            bBlock = true;
            this.Ly = Ly;
            this.bMultiBlock = true;
        }

        public void setLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }

        /// <summary>
        /// Only position and angle (radians) are set. The frame's scale keeps its current value.
        /// </summary>
        public void setLocalRif(double xo, double yo, double alfa)
        {
            localRif.x = xo;
            localRif.y = yo;
            localRif.alfa = alfa;
        }

        public void addAuxiliaryBlock(double x, double y, string blockName, double Lx, double Ly, double angle, string layer)
        {
            // Passes this shape's current tooltip to the new child.
            addAuxiliaryBlock(x, y, blockName, Lx, Ly, angle, layer, tooltip);
        }

        public void addAuxiliaryBlock(double x, double y, string blockName, double Lx, double Ly, double angle, string layer, string tooltip)
        {
            // The child starts at X=Y=0 from setBlock, then translate adds (x,y), so its insertion
            // point ends at (x,y). The link is copied now, so a later setLink on the parent does
            // not reach existing children.
            csiShape2D shp = new csiShape2D();
            shp.setBlock(blockName, Lx, Ly, angle, layer);
            shp.layer = layer;
            shp.translate(x, y);
            shp.setTooltip(tooltip);
            shp.setLink(ot_type, objID);
            AuxiliaryBlocks.Add(shp);
        }

        public void addAuxiliaryAttribute(string attributeName, string attributeValue)
        {
            // This method and the two below act on the most recently added auxiliary block. They
            // do nothing when there is none.
            if (AuxiliaryBlocks.Count == 0)
                return;
            
            csiShape2D shp = AuxiliaryBlocks[AuxiliaryBlocks.Count - 1];
            shp.Attributes.Add(attributeName, attributeValue);
        }

        public void translateAuxiliaryBlock(double x, double y)
        {
            if (AuxiliaryBlocks.Count == 0)
                return;
            
            csiShape2D shp = AuxiliaryBlocks[AuxiliaryBlocks.Count - 1];
            // Sets an absolute position, unlike translate, which adds an offset.
            if (shp.bBlock)
            {
                shp.X = x;
                shp.Y = y;
            }
        }

        public void rotateAuxiliaryBlock(double rotZ)
        {
            if (AuxiliaryBlocks.Count == 0)
                return;
            
            csiShape2D shp = AuxiliaryBlocks[AuxiliaryBlocks.Count - 1]; 
            if (shp.bBlock)
                shp.angle = rotZ;
        }

        /// <summary>
        /// alfa is used directly in Math.Cos and Math.Sin, so it is in radians.
        /// </summary>
        public void setAuxiliaryRif(double xo, double yo, double alfa)
        {
            auxRif.x = xo;
            auxRif.y = yo;
            auxRif.alfa = alfa;
        }

        /// <summary>
        /// The point is rotated by alfa, offset by (x,y), and then the whole result is scaled,
        /// offset included. Example: x=10, y=0, alfa=π/2, sc=2 maps (1,0) to (20,2).
        /// </summary>
        public double convAuxX(double x, double y)
        {
            double xx = auxRif.x + x * Math.Cos(auxRif.alfa) - y * Math.Sin(auxRif.alfa);
            return xx * auxRif.sc;
        }

        public double convAuxY(double x, double y)
        {
            double yy = auxRif.y + x * Math.Sin(auxRif.alfa) + y * Math.Cos(auxRif.alfa);
            return yy * auxRif.sc;
        }

        public void setPenStyle(PenStyle ps)
        {
            this.ps = ps;
        }

        public line2D addLine(double x1, double y1, double x2, double y2, PenStyle ps, string label, string layer)
        {
            return addLine(x1, y1, x2, y2, ps, label, layer, this.color);
        }

        public line2D addLine(double x1, double y1, double x2, double y2, PenStyle ps, string label, string layer, csiColor color)
        {
            line2D ln = null;
            // Mapped only when auxRif differs from identity. The identity case would give the same
            // numbers anyway.
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
                ln = new line2D(convAuxX(x1, y1), convAuxY(x1, y1), convAuxX(x2, y2), convAuxY(x2, y2), ps, label, color, "", layer);
            else 
                ln = new line2D(x1, y1, x2, y2, ps, label, color, "", layer);

            Lines.Add(ln);

            return ln;
        }

        public circle2D addCircle(double x, double y, double r, PenStyle ps, string label, csiColor color)
        {
            circle2D c=null;
            // Only the centre is mapped. r is not multiplied by auxRif.sc.
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
                c = new circle2D (convAuxX(x, y), convAuxY(x, y), r, ps, label, color);
            else
                c = new circle2D (x, y, r, ps, label, color);

            if (!object.Equals(c,null))
                Circles.Add(c);

            return c;
        }

        public arc2D addArc(double x, double y, double r, double ai, double af, PenStyle ps, string label, csiColor color)
        {
            arc2D a = null;
  
            // Only the centre is mapped. ai and af are stored as given, without adding
            // auxRif.alfa.
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
                a = new arc2D(convAuxX(x, y), convAuxY(x, y), r, ai, af, ps, label, color);
            else
                a = new arc2D(x, y, r, ai, af, ps, label, color);

            if (!object.Equals(a, null))
                Arcs.Add(a);

            return a;
        }

        public text2D addText(double x, double y, string label, double h, double alfa, string layer)
        {
            // Text is always mapped through auxRif. alfa is stored as given.
            text2D t = new text2D(convAuxX(x, y), convAuxY(x, y), label, h, alfa, layer);
            Texts.Add(t);
            return t;
        }

        public mtext2D addMText(double x, double y, string label, double h, double alfa, string layer)
        {
            mtext2D t = new mtext2D(convAuxX(x, y), convAuxY(x, y), label, h, alfa, layer);
            MTexts.Add(t);
            return t;
        }


        //dimFreccia: dim arrow in percento sulla lunghezza della linea
        //dimText   : dim text   in percento sulla lunghezza della linea
        public leader2D addLeader(point2D[] points, string text, double dimFreccia, double dimText)
        {
            leader2D t;
            // Converts the caller's point2D objects in place, so the array passed in holds
            // auxiliary-frame coordinates afterwards. leader2D then takes its own copies.
            foreach (point2D p in points)
            {
                double x = convAuxX(p.x, p.y);
                double y = convAuxY(p.x, p.y);
                p.x = x; p.y = y;
            }
            t = new leader2D(points, text, dimFreccia, dimText);

            Leaders.Add(t);
            return t;
        }

        public leader2D addLeader(double x1, double y1, double x2, double y2, string text, double dimFreccia, double dimText)
        {
            List<point2D> ps = new List<point2D>();
            ps.Add(new point2D(x1, y1));
            ps.Add(new point2D(x2, y2));

            return addLeader(ps.ToArray(),text, dimFreccia, dimText);
        }

        public void addRect(double x, double y, string label, double w, double h, double alfa, string layer)
        {
            Rectangles.Add(new rect2D(convAuxX(x, y), convAuxY(x, y), label, w, h, alfa, layer));
        }

        public misure2D addMisureH(double x, double y, double h, double[] d, string layer)
        {
            return addMisureH(x, y, h, d, "", layer);
        }

        public misure2D addMisureH(double x, double y, double h, double[] d, string label, string layer)
        {
            misure2D m;
            // The first argument 0 makes draw call misureH. addMisureV passes 1, which selects
            // misureV.
            m = new misure2D(0, convAuxX(x, y), convAuxY(x, y), h, d, layer, label);

            Misures.Add(m);

            return m;
        }

        public misure2D addMisureV(double x, double y, double h, double[] d, string label, string layer)
        {
            misure2D m;
            m = new misure2D(1, convAuxX(x, y), convAuxY(x, y), h, d, layer, label);

            Misures.Add(m);

            return m;
        }

        public misure2D addMisureV(double x, double y, double h, double[] d, string layer)
        {
            return addMisureV(x, y, h, d, "", layer);
        }


        public pline2D addPolyline(point2D[] points, string hatchBlock, bool bClose, string label, string layer)
        {
            // Supplies a default colour built from a name string.
            return addPolyline(points, hatchBlock, bClose, label, layer, new csiColor ("nero"));
        }

        public pline2D addPolyline(point2D[] points, string hatchBlock, bool bClose, string label, string layer, csiColor color)
        {
            pline2D p;

            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
            {
                // As in addLeader, the caller's points are overwritten in place with mapped
                // coordinates.
                foreach (point2D p2 in points)
                {
                    double x = convAuxX(p2.x, p2.y);
                    double y = convAuxY(p2.x, p2.y);
                    p2.x = x; p2.y = y;
                }
            }
            p = new pline2D(points, hatchBlock, bClose, label, color, layer);
            Plines.Add(p);

            return p;
        }

        public void addPolyline(point3D[] points, string hatchBlock, bool bClose, string label, string layer)
        {
            if (auxRif.x != 0 || auxRif.y != 0 || auxRif.alfa != 0 || auxRif.sc != 1)
            {
                foreach (point3D p2 in points)
                {
                    double x = convAuxX(p2.x, p2.y);
                    double y = convAuxY(p2.x, p2.y);
                    p2.x = x; p2.y = y;
                }
            }
            // A null colour makes draw keep the current view colour for this polyline and fill it
            // with black.
            Plines.Add(new pline2D(points, hatchBlock, bClose, label, null, layer));
        }

        /// <summary>
        /// Same mapping as convAuxX, but using localRif. Example: x=10, y=0, alfa=π/2, sc=1 maps
        /// (1,0) to (10,1).
        /// </summary>
        public double convX(double x, double y)
        {
            double xx = localRif.x + x * Math.Cos(localRif.alfa) - y * Math.Sin(localRif.alfa);
            return xx * localRif.sc;
        }

        public double convY(double x, double y)
        {
            double yy = localRif.y + x * Math.Sin(localRif.alfa) + y * Math.Cos(localRif.alfa);
            return yy * localRif.sc;
        }

        public void setTooltip(string tooltip)
        {
            this.tooltip = tooltip;
        }

        /// <summary>
        /// When the view's colour filter is active, a shape with no linked object, or one whose
        /// type differs from the filter's, gets the not-filtered colour. Otherwise the filter
        /// parameter is read from the object.
        /// </summary>
        private void checkFilterColor(IEdsCADView cadView)
        {
            //controlla se deve stampare con un colore preciso
            if (!cadView.checkFilterColor())
                return;

            if (object.Equals(this.csiObj, null))
            {
                color = cadView.getNotFilterColor();
                return;
            }

            if (cadView.getFilterColorObject() != csiObj.csiType())
            {
                color = cadView.getNotFilterColor();
                return;
            }

            //richiama un parametro dall'oggetto connesso per scegliere il colore
            string parFiltro = cadView.getFilterColorParameter();
            string sVal = csiObj.getPropertyValue(parFiltro);
            double val = -1;
            // If the value does not parse as a double, color is left unchanged. On success, the
            // value is also appended to the tooltip, which draw restores afterwards; color is not
            // restored.
            if (Double.TryParse(sVal, out val))
            {
                color = cadView.getFilterColor(val);
                tooltip = tooltip + " [" + sVal + "]";
            }
        }

        public void draw(IEdsCADView cadView)
        {
            draw(cadView, 0);
        }

        /// <summary>
        /// A non-zero qualitymode skips block insertion and draws the polyline instead. A shape set
        /// up only with setBlock has no points, so it then draws nothing for its main geometry.
        /// </summary>
        public void draw(IEdsCADView cadView, int qualitymode)
        {
            string oldLayer = layer;
            string tooltipBak = tooltip;

            checkFilterColor(cadView);

            csiColor color_bak = cadView.getColor();
            cadView.setColor(color);

            cadView.setTooltip(tooltip);
            cadView.setLink(ot_type, objID);
            if (bBlock && qualitymode == 0)
            {
                if (!bMultiBlock)
                    drawAsBlock(cadView);
                else
                    drawAsMultiBlock(cadView);
            }
            else
            {
                drawAsPolyline(cadView, bClose);
            }
            
            // Restores the view colour and the tooltip changed by checkFilterColor before the
            // secondary items are drawn.
            cadView.setColor(color_bak);
            tooltip = tooltipBak;

            csiRifInfo localRif2;
            
            // The frame for all secondary items is the block insertion point, or else the first
            // polyline point, with angle converted to radians. An empty non-block shape uses the
            // origin.
            if (bBlock)
            {
                localRif2 = new csiRifInfo(X, Y, Z, 1, (angle * Math.PI) / 180);
            }
            else
            {
                if (points.Count > 0)
                    localRif2 = new csiRifInfo(points[0].x, points[0].y, points[0].z, 1, (angle * Math.PI) / 180);
                else
                    localRif2 = new csiRifInfo(0, 0, 0, 1, 0);
            }

            if (AuxiliaryBlocks.Count > 0)
            {
                //map disegna i blocchi ausiliari
                foreach (csiShape2D shp in AuxiliaryBlocks)
                {
                    // Each child takes on this shape's colour, including a filter colour,
                    // overwriting the child's own.
                    shp.color = this.color;
                    shp.setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                    if (!shp.layer.Equals(""))
                        oldLayer = cadView.changeLayer(shp.layer);

                    // Children are always drawn with qualitymode 0, whatever this call received.
                    shp.draw(cadView);

                    if (!shp.layer.Equals(""))
                        cadView.changeLayer(oldLayer);

                    // Resets the child's position and angle to zero so the parent's frame does not
                    // stay attached to it.
                    shp.setLocalRif(0, 0, 0);
                }
            }

            if (Plines.Count > 0)
            {
                //map disegna le poly linee
                csiColor oldPenColor = csiColor.black;
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (pline2D pl in Plines)
                {
                    cadView.setTooltip(pl.label);

                    if (!object.Equals(pl.color, null))
                    {
                        oldPenColor = cadView.setColor(pl.color);
                    }

                    cadView.setLink(ot_type, objID);

                    if (!pl.layer.Equals(""))
                        oldLayer = cadView.changeLayer(pl.layer);

                    // polyline3DEnd gets no spline flag here. Points are mapped through localRif
                    // with z forced to 0.
                    cadView.polyline3DStart(oldPenColor, pl.hatchBlock, pl.points.Length);
                    foreach (point2D p1 in pl.points)
                        cadView.polyline3DAdd(convX(p1.x, p1.y), convY(p1.x, p1.y), 0);
                    cadView.polyline3DEnd(pl.bClose);

                    if (!pl.layer.Equals(""))
                        cadView.changeLayer(oldLayer);
                    
                    if (!object.Equals(pl.color, null))
                    {
                        cadView.setColor(color_bak);
                    }

                    // Clears the fill to black with no hatch after each polyline.
                    cadView.setFill(csiColor.black, "");
                }

                setLocalRif(0, 0, 0);
            }

            if (Lines.Count > 0)
            {
                //map disegna le linee
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (line2D l in Lines)
                {
                    PenStyle penBak = cadView.setPenStyle(l.ps);
                    cadView.setTooltip(l.label);
                    if (!object.Equals(l.color, null))
                    {
                        cadView.setColor(l.color);
                    }
                    // A line with an empty link string uses the shape's ot_type and objID.
                    // Otherwise its own link string is used.
                    if (l.link.Equals(""))
                        cadView.setLink(ot_type, objID);
                    else
                        cadView.setLink(l.link);

                    if (!l.layer.Equals(""))
                        oldLayer = cadView.changeLayer(l.layer);

                    cadView.addLine(convX(l.x1, l.y1), convY(l.x1, l.y1),
                                convX(l.x2, l.y2), convY(l.x2, l.y2));
                    // sendToBack runs right after addLine, so it applies to the line just added.
                    if (l.bSfondo)
                        cadView.sendToBack();

                    if (!l.layer.Equals(""))
                        cadView.changeLayer(oldLayer);

                    if (!object.Equals(l.color, null))
                    {
                        cadView.setColor(color_bak);
                    }
                    cadView.setPenStyle(penBak);
                }
                // Each list resets the frame's position and angle to zero when it finishes, and
                // the next list sets them again.
                setLocalRif(0, 0, 0);
            }

            if (Circles.Count > 0)
            {
                //map disegna le circonferenze
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (circle2D c in Circles)
                {
                    PenStyle penBak = cadView.setPenStyle(c.ps);
                    cadView.setTooltip(c.label);
                    if (!object.Equals(c.color, null))
                    {
                        cadView.setColor(c.color);
                    }
                    cadView.setLink(ot_type, objID);

                    // Hatch defaults to a non-empty name, so every circle sets the fill unless its
                    // Hatch was cleared to "". The fill is not reset inside this loop.
                    if (!c.Hatch.Equals(""))
                        cadView.setFill(fillcolor, c.Hatch);

                    cadView.addCircle(convX(c.x, c.y), convY(c.x, c.y), c.r);

                    if (!object.Equals(c.color, null))
                    {
                        cadView.setColor(color_bak);
                    }
                    cadView.setPenStyle(penBak);
                }
                setLocalRif(0, 0, 0);
            }

            if (Arcs.Count > 0)
            {
                //map disegna gli archi
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (arc2D a in Arcs)
                {
                    PenStyle penBak = cadView.setPenStyle(a.ps);
                    cadView.setTooltip(a.label);
                    if (!object.Equals(a.color, null))
                    {
                        cadView.setColor(a.color);
                    }
                    cadView.setLink(ot_type, objID);

                    if (!a.Hatch.Equals(""))
                        cadView.setFill(fillcolor, a.Hatch);

                    // Only the centre is mapped. ai and af reach the view as stored, in degrees,
                    // without the frame's rotation.
                    cadView.addArc(convX(a.x, a.y), convY(a.x, a.y), a.r, a.ai, a.af);//angoli in gradi

                    if (!object.Equals(a.color, null))
                    {
                        cadView.setColor(color_bak);
                    }
                    cadView.setPenStyle(penBak);
                }
                setLocalRif(0, 0, 0);
            }

            if (Texts.Count > 0)
            {
                //map disegna i testi
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (text2D t in Texts)
                {
                    // setRotation is applied before each text and is not restored afterwards.
                    cadView.setRotation(t.alfa);
                    cadView.setLink(ot_type, objID);

                    if (!t.layer.Equals(""))
                        oldLayer = cadView.changeLayer(t.layer);

                    // The text's own colour is set and is not restored to color_bak within this
                    // loop.
                    cadView.setColor(t.color);

                    cadView.addText(convX(t.x, t.y), convY(t.x, t.y), t.label, t.h);

                    if (!t.layer.Equals(""))
                        cadView.changeLayer(oldLayer);
                }
                setLocalRif(0, 0, 0);
            }

            if (MTexts.Count > 0)
            {
                //map disegna i testi
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (mtext2D t in MTexts)
                {
                    cadView.setRotation(t.alfa);
                    cadView.setLink(ot_type, objID);

                    if (!t.layer.Equals(""))
                        oldLayer = cadView.changeLayer(t.layer);

                    cadView.setColor(t.color);

                    cadView.addMText(convX(t.x, t.y), convY(t.x, t.y), t.label, t.h);

                    if (!t.layer.Equals(""))
                        cadView.changeLayer(oldLayer);
                }
                setLocalRif(0, 0, 0);
            }

            if (Leaders.Count > 0)
            {
                //map disegna i leader
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (leader2D l in Leaders)
                {
                    cadView.setLink(ot_type, objID);

                    if (!l.layer.Equals(""))
                        oldLayer = cadView.changeLayer(l.layer);

                    cadView.setColor(l.color);

                    // A new array is built so the leader's stored points stay in the shape frame
                    // across repeated draws.
                    point2D[] pts = new point2D[l.points.Length];
                    for (int i = 0; i < pts.Length; i++)
                        pts[i] = new point2D(convX(l.points[i].x, l.points[i].y), convY(l.points[i].x, l.points[i].y));
                    cadView.addLeader(point2D.toDArray(pts), l.text, l.dimFreccia, l.dimText);

                    if (!l.layer.Equals(""))
                        cadView.changeLayer(oldLayer);
                }
                setLocalRif(0, 0, 0);
            }

            if (Rectangles.Count > 0)
            {
                //map disegna i rettangoli
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (rect2D r in Rectangles)
                {
                    cadView.setRotation(r.alfa);
                    cadView.setLink(ot_type, objID);

                    if (!r.layer.Equals(""))
                        oldLayer = cadView.changeLayer(r.layer);

                    // Every rectangle uses the shape's fillcolor with an empty hatch. w and h are
                    // not scaled by the frame.
                    cadView.addRectangle(fillcolor, "", convX(r.x, r.y), convY(r.x, r.y), r.w, r.h);

                    if (!r.layer.Equals(""))
                        cadView.changeLayer(oldLayer);
                }
                setLocalRif(0, 0, 0);
            }

            if (Misures.Count > 0)
            {
                //map disegna le quote
                setLocalRif(localRif2.x, localRif2.y, localRif2.alfa);
                foreach (misure2D s in Misures)
                {
                    cadView.setLink(ot_type, objID);

                    if (!s.layer.Equals(""))
                        oldLayer = cadView.changeLayer(s.layer);

                    // hCar is 0 unless set directly, because neither addMisureH nor addMisureV
                    // sets it. In that case the view's text height is left as it is.
                    if (s.hCar > 0)
                        cadView.setTextHeight(s.hCar);

                    if (!s.label.Equals(""))
                        cadView.setTooltip(s.label);

                    // tipo 0 is horizontal. Any other value is drawn as vertical.
                    if (s.tipo == 0)
                        cadView.misureH(convX(s.x, s.y), convY(s.x, s.y), s.h, s.d);
                    else
                        cadView.misureV(convX(s.x, s.y), convY(s.x, s.y), s.h, s.d);

                    if (!s.layer.Equals(""))
                        cadView.changeLayer(oldLayer);
                }
                setLocalRif(0, 0, 0);
            }
        }

        /// <summary>
        /// A line segment with its own pen, colour and layer. An empty link means the owner's link
        /// is used; bSfondo sends the line behind others once it is drawn.
        /// </summary>
        public class line2D
        {
            public string label;
            public double x1;
            public double y1;
            public double x2;
            public double y2;
            public PenStyle ps;
            public bool bSfondo = false;
            public csiColor color = csiColor.foreground;
            public string link = "";
            public string layer = "";
            public line2D() { }
            public line2D( double x1, double y1, double x2, double y2, PenStyle ps, string label, csiColor color, string link, string layer)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                this.ps = ps;
                this.label = label;
                this.color = color;
                this.link = link;
                this.layer = layer;
            }

            public retta getRetta()
            {
                return new retta(x1, y1, x2, y2, true);
            }

            /// <summary>
            /// Builds a new point3D from the start point using the two-argument constructor. getP2
            /// does the same for the end point.
            /// </summary>
            public point3D getP1()
            {
                return new point3D(x1, y1);
            }

            public point3D getP2()
            {
                return new point3D(x2, y2);
            }


        }

        /// <summary>
        /// Circle primitive. Only the centre is mapped when drawn. Because Hatch has a non-empty
        /// default, draw applies a fill unless Hatch is set to "".
        /// </summary>
        public class circle2D
        {
            public string label;
            public double x;
            public double y;
            public double r;
            public PenStyle ps;
            public csiColor color = csiColor.foreground;
            public string Hatch = "VUOTO";
            public double sHatch = 1;
            public double aHatch = 0;

            public circle2D() { }

            public circle2D(double x, double y, double r, PenStyle ps, string label, csiColor color)
            {
                this.x = x;
                this.y = y;
                this.r = r;
                this.ps = ps;
                this.label = label;
                this.color = color;
            }
        }

        /// <summary>
        /// Arc primitive. draw passes ai and af to addArc unchanged. sHatch and aHatch are not read
        /// in draw.
        /// </summary>
        public class arc2D
        {
            public string label;
            public double x;//centro
            public double y;//centro
            public double r;//raggio
            public double ai;//angolo iniziale (gradi)
            public double af;//angolo finale   (gradi)
            public PenStyle ps;
            public csiColor color = csiColor.foreground;

            public string Hatch = "VUOTO";
            public double sHatch = 1;
            public double aHatch = 0;

            public arc2D() { }

            public arc2D(double x, double y, double r, double ai, double af, PenStyle ps, string label, csiColor color)
            {
                this.x = x;
                this.y = y;
                this.r = r;
                this.ai = ai;  
                this.af = af;  
                this.ps = ps;
                this.label = label;
                this.color = color;
            }
        }

        /// <summary>
        /// Single-line text. alfa goes to cadView.setRotation, and color is set on the view before
        /// the text is added.
        /// </summary>
        public class text2D
        {
            public string label;
            public double x;
            public double y;
            public double h;
            public double alfa;
            public csiColor color = csiColor.foreground;
            public string layer = "";

            public text2D() { }

            public text2D(double x, double y, string label, double h, double alfa, string layer)
            {
                this.x = x;
                this.y = y;
                this.label = label;
                this.h = h;
                this.alfa = alfa;
                this.layer = layer;
            }
        }

        public class mtext2D
        {
            public string label;
            public double x;
            public double y;
            public double h;
            public double alfa;
            public csiColor color = csiColor.foreground;
            public string layer = "";

            public mtext2D() { }

            public mtext2D(double x, double y, string label, double h, double alfa, string layer)
            {
                this.x = x;
                this.y = y;
                this.label = label;
                this.h = h;
                this.alfa = alfa;
                this.layer = layer;
            }
        }


        /// <summary>
        /// Rectangle primitive with no colour of its own. draw fills it with the owning shape's
        /// fillcolor.
        /// </summary>
        public class rect2D
        {
            public string label;
            public double x;
            public double y;
            public double w;
            public double h;
            public double alfa;
            public string layer = "";

            public rect2D() { }

            public rect2D(double x, double y, string label, double w, double h, double alfa, string layer)
            {
                this.x = x;
                this.y = y;
                this.label = label;
                this.w = w;
                this.h = h;
                this.alfa = alfa;
                this.layer = layer;
            }
        }

        /// <summary>
        /// Dimension line item. tipo 0 selects misureH and any other value misureV. d is kept by
        /// reference and passed to the view as held.
        /// </summary>
        public class misure2D
        {
            public string label;
            public double x;
            public double y;
            public double h;
            public int tipo = 0;
            public double[] d = null;
            public double hCar = 0;
            public string layer = "";

            public misure2D() { }

            public misure2D(int tipo, double x, double y, double h, double[] d, string layer, string label)
            {
                this.tipo = tipo;
                this.x = x;
                this.y = y;
                this.h = h;
                this.d = d;
                this.layer = layer;
                this.label = label;
            }
        }

        /// <summary>
        /// Polyline primitive holding its own point2D copies. A null color means draw keeps the
        /// current view colour.
        /// </summary>
        public class pline2D
        {
            public string label;
            public point2D[] points;
            public string hatchBlock;
            public csiColor color = csiColor.foreground;
            public bool bClose = true;
            public string layer = "";

            public pline2D() { }

            public pline2D(point2D[] points, string hatchBlock, bool bClose, string label, csiColor color, string layer)
            {
                this.points = new point2D[points.Length];
                for (int i = 1; i <= points.Length; i++)
                    this.points[i - 1] = new point2D(points[i - 1].x, points[i - 1].y);

                this.hatchBlock = hatchBlock;
                this.bClose = bClose;
                this.label = label;
                this.color = color;
                this.layer = layer;
            }

            public pline2D(point3D[] points, string hatchBlock, bool bClose, string label, csiColor color, string layer)
            {
                // Only x and y are copied, so z values from point3D input are dropped.
                this.points = new point2D[points.Length];
                for (int i = 1; i <= points.Length; i++)
                    this.points[i - 1] = new point2D(points[i - 1].x, points[i - 1].y);

                this.hatchBlock = hatchBlock;
                this.bClose = bClose;
                this.label = label;
                this.color = color;
                this.layer = layer;
            }

        }

        /// <summary>
        /// Leader primitive. Its constructor sets only points, text, dimFreccia and dimText, so
        /// color and layer keep their defaults unless assigned directly.
        /// </summary>
        public class leader2D
        {
            public string text;
            public point2D[] points;
            public string hatchBlock;
            public csiColor color = csiColor.foreground;
            public bool bClose = true;
            public string layer = "";
            public double dimFreccia = 5;
            public double dimText = 0;

            public leader2D() { }

            public leader2D(point2D[] points, string text, double dimFreccia, double dimText)
            {
                // Copies each point so later changes to the array passed in do not reach the
                // leader.
                this.points = new point2D[points.Length];
                for (int i = 1; i <= points.Length; i++)
                    this.points[i - 1] = new point2D(points[i - 1].x, points[i - 1].y);

                this.text = text;
                this.dimFreccia = dimFreccia;
                this.dimText = dimText;
            }

        }


    }
}
