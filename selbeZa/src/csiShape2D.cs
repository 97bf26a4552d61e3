/*
 * Builds a 2D figure in memory and renders it into an IEdsCADView. The main body is either a block
 * or a polyline or multiline through the points list; a block can be single, clipped by a
 * boundary, or repeated along points, a line or a grid. Around the body sit lists of lines,
 * circles, arcs, texts, multiline texts, leaders, rectangles, dimension chains, polylines and
 * nested auxiliary shapes. The add methods store coordinates after passing them through auxRif.
 * draw places every list relative to the body's insertion point and angle by setting localRif,
 * converting through convX and convY, and zeroing localRif again, and it restores most view
 * colour, pen and layer settings it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
	public class csiShape2D
	{
		#region "classi comprese nella Figura 2D"
		/// <summary>
		/// Plain data holder for one list element: it stores coordinates and drawing settings, and
		/// draw reads them back.
		/// </summary>
		public class line2D
		{
			public string label;
			public double x1, y1, x2, y2;
			public PenStyle ps;
			/// <summary>
			/// When bSfondo is set, draw sends the line behind the other entities right after
			/// adding it.
			/// </summary>
			public bool bSfondo = false;
			public csiColor color = csiColor.foreground;
			/// <summary>
			/// With an empty link, draw links the line to the shape's type and ID. Any other string
			/// goes to the view's string overload of setLink.
			/// </summary>
			public string link = "";
			public string layer = "";
			
			public line2D() { }
			public line2D(double x1, double y1, double x2, double y2, PenStyle ps, string label, csiColor color, string link, string layer)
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

			/// <summary>
			/// getRetta builds a retta through the two end points. getP1 and getP2 build new
			/// point3D objects from the stored doubles, so changing them does not move the line.
			/// </summary>
			public retta getRetta()
			{
				return new retta(x1, y1, x2, y2, true);
			}

			public point3D getP1()
			{
				return new point3D(x1, y1);
			}

			public point3D getP2()
			{
				return new point3D(x2, y2);
			}
		}

		public class circle2D
		{
			public string label;
			public double x, y, r;
			public PenStyle ps;
			public csiColor color = csiColor.foreground;
			/// <summary>
			/// draw applies a fill whenever Hatch is not empty, so the default VUOTO still reaches
			/// setFill. addCircle overwrites Hatch, fillColor and fillTrasparency with the shape's
			/// current fill settings.
			/// </summary>
			public string Hatch = "VUOTO";
			public csiColor fillColor = csiColor.foreground;
			public int fillTrasparency = 255;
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

		public class arc2D
		{
			public string label;
			/// <summary>
			/// ai and af are passed unchanged to the view's addArc. arc2D has no fill colour of its
			/// own, so draw pairs its Hatch with the shape's fillcolor.
			/// </summary>
			public double x, y, r, ai, af;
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

		public class text2D
		{
			public string label;
			/// <summary>
			/// draw makes alfa the view rotation before the text is added, and passes h as the text
			/// height.
			/// </summary>
			public double x, y, h, alfa;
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
			public double x, y, h, alfa;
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
		/// w and h are passed to the view as they are; only the anchor point goes through convX and
		/// convY.
		/// </summary>
		public class rect2D
		{
			public string label;
			public double x, y, w, h, alfa;
			public string hatchBlock;
			public csiColor color = csiColor.foreground;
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

		public class misure2D
		{
			public string label;
			public double x, y, h;
			public int tipo = 0; //0 - orizzontale; 1 - verticale; 
			/// <summary>
			/// d is handed unchanged to misureH or misureV. draw treats tipo 0 as horizontal and
			/// any other value as vertical.
			/// </summary>
			public double[] d = null;
			/// <summary>
			/// A positive hCar sets the view's text height before the chain is drawn; 0 leaves the
			/// height as it is.
			/// </summary>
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

		public class pline2D
		{
			public string label;
			public point2D[] points;
			public string hatchBlock;
			public csiColor color = csiColor.foreground;
			public bool bClose = true;
			public string layer = "";

			public pline2D() { }
			/// <summary>
			/// Copies every point into a new point2D, so later changes to the caller's array or
			/// points do not reach the polyline. A null array throws on points.Length.
			/// </summary>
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

			/// <summary>
			/// The point3D overload keeps only x and y. draw always sends z 0 for these polylines.
			/// </summary>
			public pline2D(point3D[] points, string hatchBlock, bool bClose, string label, csiColor color, string layer)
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
		}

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
			/// <summary>
			/// Copies the points the same way pline2D does; colour and layer keep their field
			/// defaults.
			/// </summary>
			public leader2D(point2D[] points, string text, double dimFreccia, double dimText)
			{
				this.points = new point2D[points.Length];
				for (int i = 1; i <= points.Length; i++)
					this.points[i - 1] = new point2D(points[i - 1].x, points[i - 1].y);
				this.text = text;
				this.dimFreccia = dimFreccia;
				this.dimText = dimText;
			}
		}
		#endregion

		public string link = "";
		public string tooltip;
		/// <summary>
		/// ot_type and objID are the link attached to every element drawn, set through setLink.
		/// Auxiliary blocks copy them when they are created.
		/// </summary>
		public int ot_type;
		public int objID;
		/// <summary>
		/// bBlock chooses the block path in draw and translate, and bMultiBlock then picks
		/// drawAsMultiBlock over drawAsBlock.
		/// </summary>
		public bool bBlock = false;
		public bool bMultiBlock = false;
		public string blockName = "";
		public string fillmode = "";
		public csiColor fillcolor = csiColor.foreground;
		public int fillTrasparency = 255;
		public string layer = "";
		public string hatchBlock = "";
		public double hatchScale = 1;
		public double hatchAngle = 0;
		public csiColor color = csiColor.foreground;
		public bool bClose = true;
		/// <summary>
		/// bMultiline makes a non-block body go through drawAsMultiline instead of drawAsPolyline.
		/// It starts true; setPolyline, setRectangle and setRectangleByCenter clear it.
		/// </summary>
		public bool bMultiline = true;
		public int SplineFlag = 0;
		public List<point3D> points = new List<point3D>();
		/// <summary>
		/// X, Y, Z and angle (in degrees) are the block insertion point and rotation. Lx and Ly go
		/// to addBlock3d, and Ly also serves as the pen width on the polyline and multiline paths.
		/// </summary>
		public double X = 0, Y = 0, Z = 0, Lx = 1, Ly = 1;
		/// <summary>
		/// nx, ny, dx and dy describe a grid of block copies, and ne and de a row of copies.
		/// drawAsMultiBlock uses them only when points is empty.
		/// </summary>
		public int nx = 0, ny = 0;
		public double dx = 0, dy = 0;
		public int ne=0;
		public double de=0;
		public double angle = 0;
		public Dictionary<string, string> Attributes;
		public List<csiShape2D> AuxiliaryBlocks;
		public List<line2D> Lines;
		public List<circle2D> Circles;
		public List<arc2D> Arcs;
		public List<text2D> Texts;
		public List<mtext2D> MTexts;
		public List<leader2D> Leaders;
		public List<rect2D> Rectangles;
		public List<misure2D> Misures;
		public List<pline2D> Plines;
		public PenStyle ps = PenStyle.solid;
		/// <summary>
		/// Inside draw, localRif maps stored element coordinates to drawing coordinates. auxRif
		/// maps the coordinates given to the add methods before they are stored. Both start as the
		/// identity: zero offset and angle, scale 1.
		/// </summary>
		private csiRifInfo localRif;
		private csiRifInfo auxRif;
		public csiObject csiObj;
		/// <summary>
		/// Clip outline for a clipped block. setBlockClipped keeps it by reference, so translate
		/// also moves the caller's point objects.
		/// </summary>
		private point3D[] boundary;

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
		/// Replaces every list and both reference frames with fresh ones and drops the clip
		/// boundary. Scalar settings such as bBlock, layer or the colours keep their values, so
		/// calling it on a used shape empties the content but keeps the mode.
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

		/// <summary>
		/// Inserts the block at X, Y mapped through localRif; a parent shape sets localRif when
		/// this shape is one of its auxiliary blocks. Nothing is drawn unless blockName is an
		/// existing file path or the name VDDIM_DEFAULT. Attributes are added after the insertion,
		/// except for VDDIM_DEFAULT. With a boundary, the clipped insertion is used instead, with
		/// no Z and no attributes.
		/// </summary>
		public void drawAsBlock(IEdsCADView cadView)
		{
			if (!System.IO.File.Exists(this.blockName) && !blockName.Equals("VDDIM_DEFAULT")) return;
			double x = this.convX(this.X, this.Y);
			double y = this.convY(this.X, this.Y);
			if (object.Equals(boundary, null))
			{
				string obj = cadView.addBlock3d(x, y, this.Z, this.blockName, this.Lx, this.Ly, this.angle * Math.PI / 180, "", false);
				if (!blockName.Equals("VDDIM_DEFAULT"))
				foreach (KeyValuePair<string, string> attr in Attributes)
					cadView.addAttrib(attr.Key, attr.Value);
			}
			else
			{
				cadView.addBlockClipped(x, y, blockName, Lx, Ly, this.angle * Math.PI / 180, boundary);
			}
		}

		/// <summary>
		/// Tries three layouts in order. First, one block per consecutive pair of points. Then, a
		/// row of ne copies spaced de apart in the direction of angle. Last, ny rows of nx copies,
		/// offset by dx along x and dy along y without rotating the offsets. The outer grid loop
		/// runs ny times, so with ny at zero no copies are placed even when nx is positive.
		/// </summary>
		public void drawAsMultiBlock(IEdsCADView cadView)
		{
			if (points.Count > 0)
			{
				// Each segment places the block at its first point, turned to the segment's
				// direction, with Lx stretched to the segment's length: points (0,0) and (3,4)
				// give angle 53.13° and Lx 5. These writes overwrite the shape's own X, Y, angle
				// and Lx, and the points are not mapped through localRif.
				for (int j = 1; j < points.Count; j++)
				{
					point3D pt01 = points[j - 1];
					point3D pt02 = points[j];
					X = pt01.x;
					Y = pt01.y;
					angle = Math.Atan2(pt02.y - pt01.y, pt02.x - pt01.x) * 180 / Math.PI;
					Lx = Math.Sqrt(Math.Pow(pt02.y - pt01.y, 2) + Math.Pow(pt02.x - pt01.x, 2));
					cadView.addBlock3d(X, Y, this.Z, this.blockName, this.Lx, this.Ly, angle * Math.PI / 180, "", false);
				}
			}
			else if(ne>0)
			{
				double xm = X;
				double ym = Y;
				double am = angle * Math.PI / 180;
				for (int i = 1; i <= ne; i++)
				{
					cadView.addBlock3d(xm, ym, this.Z, this.blockName, this.Lx, this.Ly, am, "", false);
					xm = xm + this.de * Math.Cos(am);
					ym = ym + this.de * Math.Sin(am);
				}
			}
			else if (nx > 0 || ny > 0)
			{
				double xm = X;
				double ym = Y;
				double am = angle * Math.PI / 180;
				for (int i = 1; i <= ny; i++)
				{
					xm = X;
					for (int j = 1; j <= nx; j++)
					{
						cadView.addBlock3d(xm, ym, this.Z, this.blockName, this.Lx, this.Ly, am, "", false);
						xm = xm + this.dx;
					}
					ym = ym + this.dy;
				}
			}
		}

		/// <summary>
		/// Needs at least two points. Sends the body as one polyline using Ly as pen width plus the
		/// shape's pen style, hatch, tooltip and link, on the shape's layer when one is set.
		/// Afterwards it restores the pen width, pen style and active layer, and resets the fill to
		/// foreground, empty hatch and opacity 255.
		/// </summary>
		public void drawAsPolyline(IEdsCADView cadView, bool bClose)
		{
			if (points.Count < 2)
				return;
			string cLayer = layer;
			double s0 = cadView.getPenWidth();
			cadView.setPenWidth(this.Ly);
			PenStyle sp1 = cadView.setPenStyle(this.ps);
			cadView.setHatch(this.hatchBlock, this.hatchScale, this.hatchAngle * Math.PI / 180);
			cadView.setTooltip(this.tooltip);
			cadView.setLink(this.ot_type, this.objID);
			if (!this.layer.Equals(""))
				cLayer = cadView.changeLayer(this.layer);
			cadView.polyline3DStart(this.fillcolor, this.fillmode, this.points.Count);
			foreach (point3D pt in this.points)
				cadView.polyline3DAdd(pt.x, pt.y, pt.z);
            cadView.polyline3DEnd(bClose, this.SplineFlag);
			if (!this.layer.Equals(""))
				cadView.changeLayer(cLayer);

            //ripristino stato proprietà cadView
			cadView.setPenWidth(s0);
			cadView.setPenStyle(sp1);
			cadView.setFill(csiColor.foreground,"",255);
		}

		/// <summary>
		/// Follows the same sequence as drawAsPolyline, through the view's multiline calls.
		/// </summary>
		public void drawAsMultiline(IEdsCADView cadView, bool bClose)
		{
			if (points.Count < 2)
				return;
			string cLayer = layer;
			double s0 = cadView.getPenWidth();
			cadView.setPenWidth(this.Ly);
			PenStyle sp1 = cadView.setPenStyle(this.ps);
			cadView.setHatch(this.hatchBlock, this.hatchScale, this.hatchAngle * Math.PI / 180);
			cadView.setTooltip(this.tooltip);
			cadView.setLink(this.ot_type, this.objID);
			if (!this.layer.Equals(""))
				cLayer = cadView.changeLayer(this.layer);
			cadView.multiline3DStart(this.fillcolor, this.fillmode, this.points.Count);
			foreach (point3D pt in this.points)
				cadView.multiline3DAdd(pt.x, pt.y, pt.z);
			cadView.multiline3DEnd(bClose, this.SplineFlag);
			if (!this.layer.Equals(""))
				cadView.changeLayer(cLayer);

			//ripristino stato proprietà cadView
			cadView.setPenWidth(s0);
			cadView.setPenStyle(sp1);
            cadView.setFill(csiColor.foreground, "", 255);
		}

		/// <summary>
		/// Moves the figure by (x, y) in place. A single block moves its insertion point and clip
		/// boundary; a multi-block or non-block body moves its points. Lines, texts, rectangles,
		/// circles, arcs and dimension chains then move too. Multiline texts, leaders, polylines
		/// and auxiliary shapes keep their coordinates.
		/// </summary>
		public void translate(double x, double y)
		{
			if (this.bBlock)
			{
				if (!bMultiBlock)
				{
					this.X = this.X + x;
					this.Y = this.Y + y;
					if (!object.Equals(this.boundary, null))
					{
						foreach (point3D p in this.boundary)
						{
							p.x = p.x + x;
							p.y = p.y + y;
						}
					}
				}
				else
				{
					foreach (point3D p in this.points)
					{
						p.x = p.x + x;
						p.y = p.y + y;
					}
				}
			}
			else
			{
				foreach (point3D p in this.points)
				{
					p.x = p.x + x;
					p.y = p.y + y;
				}
			}

			if (this.Lines.Count > 0)
			{
				foreach (line2D l in this.Lines)
				{
					l.x1 = l.x1 + x;
					l.y1 = l.y1 + y;
					l.x2 = l.x2 + x;
					l.y2 = l.y2 + y;
				}
			}

			if (this.Texts.Count > 0)
			{
				foreach (text2D t in this.Texts)
				{
					t.x = t.x + x;
					t.y = t.y + y;
				}
			}

			if (this.Rectangles.Count > 0)
			{
				foreach (rect2D r in this.Rectangles)
				{
					r.x = r.x + x;
					r.y = r.y + y;
				}
			}

			if (this.Circles.Count > 0)
			{
				foreach (circle2D c in this.Circles)
				{
					c.x = c.x + x;
					c.y = c.y + y;
				}
			}

			if (this.Arcs.Count > 0)
			{
				foreach (arc2D a in this.Arcs)
				{
					a.x = a.x + x;
					a.y = a.y + y;
				}
			}

			if (this.Misures.Count > 0)
			{
				foreach (misure2D m in this.Misures)
				{
					m.x = m.x + x;
					m.y = m.y + y;
				}
			}
		}

		/// <summary>
		/// For a block, only angle is set, as an absolute value in degrees. Otherwise angle is set
		/// too and every point is turned by rotZ about the origin: (1, 0) with rotZ 90 becomes (0,
		/// 1). Two calls with 90 turn the points by 180 while angle stays 90.
		/// </summary>
		public void rotate(double rotZ)
		{
			if (this.bBlock)
				this.angle = rotZ;
			else
			{
				this.angle = rotZ;
				double a = rotZ * Math.PI / 180;
				foreach (point3D p in this.points)
				{
					// px keeps the original x because p.x is overwritten before p.y is computed.
					double px = p.x;
					p.x = px * Math.Cos(a) - p.y * Math.Sin(a);
					p.y = px * Math.Sin(a) + p.y * Math.Cos(a);
				}
			}
		}

		/// <summary>
		/// Switches the body to a single block. X and Y are not touched, so the position comes from
		/// translate or a direct write.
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

		/// <summary>
		/// Same as setBlock plus a clip outline, which makes drawAsBlock use the clipped insertion.
		/// </summary>
		public void setBlockClipped(string blockName, double Lx, double Ly, double angle, string layer, point3D[] boundary)
		{
			this.blockName = blockName;
			this.Lx = Lx;
			this.Ly = Ly;
			this.angle = angle;
			this.bBlock = true;
			this.layer = layer;
			this.boundary = boundary;
		}

		/// <summary>
		/// Dictionary.Add throws on a name that is already present, so each attribute name can be
		/// added only once.
		/// </summary>
		public void addAttribute(string attributeName, string attributeValue)
		{
			Attributes.Add(attributeName, attributeValue);
		}

		public void setHatch(string hatchBlock, double hatchScale, double hatchAngle)
		{
			this.hatchBlock = hatchBlock;
			this.hatchScale = hatchScale;
			this.hatchAngle = hatchAngle;
		}

		public void setPoint(point3D pt)
		{
			this.points = new List<point3D>();
			this.points.Add(new point3D(pt));
		}

		/// <summary>
		/// A null array leaves the shape unchanged. Otherwise the points are copied, Ly becomes the
		/// pen width, and the body switches to a non-block polyline.
		/// </summary>
		public void setPolyline(string fillmode, csiColor fillcolor, point3D[] points, bool bClose, double width, string layer)
		{
			if (object.Equals(points, null))
				return;
			this.fillmode = fillmode;
			this.fillcolor = fillcolor;
			this.points = new List<point3D>();
			for (int i = 1; i <= points.Length; i++)
				this.points.Add(new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z));
			this.Ly = width;
			this.bClose = bClose;
			this.bBlock = false;
			this.bMultiline = false;
			this.layer = layer;
		}

		/// <summary>
		/// Identical to setPolyline except that bMultiline is set, so draw goes through
		/// drawAsMultiline.
		/// </summary>
		public void setMultiline(string fillmode, csiColor fillcolor, point3D[] points, bool bClose, double width, string layer)
		{
			if (object.Equals(points, null))
				return;
			this.fillmode = fillmode;
			this.fillcolor = fillcolor;
			this.points = new List<point3D>();
			for (int i = 1; i <= points.Length; i++)
				this.points.Add(new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z));
			this.Ly = width;
			this.bClose = bClose;
			this.bBlock = false;
			this.bMultiline = true;
			this.layer = layer;
		}

		/// <summary>
		/// Lays out four corners from the origin, counter-clockwise: B 4 and H 2 give (0,0), (4,0),
		/// (4,2), (0,2). The pen width is set to 0.
		/// </summary>
		public void setRectangle(string fillmode, csiColor fillcolor, double B, double H, string layer)
		{
			this.fillmode = fillmode;
			this.fillcolor = fillcolor;
			this.Ly = 0;
			this.points = new List<point3D>();
			this.points.Add(new point3D(0, 0, 0));
			this.points.Add(new point3D(B, 0, 0));
			this.points.Add(new point3D(B, H, 0));
			this.points.Add(new point3D(0, H, 0));
			this.bClose = true;
			this.bBlock = false;
			this.bMultiline = false;
			this.layer = layer;
		}

		/// <summary>
		/// Builds the same rectangle centred on the origin: B 4 and H 2 give corners from (-2,-1)
		/// to (2,1).
		/// </summary>
		public void setRectangleByCenter(string fillmode, csiColor fillcolor, double B, double H, string layer)
		{
			this.fillmode = fillmode;
			this.fillcolor = fillcolor;
			this.Ly = 0;
			this.points = new List<point3D>();
			this.points.Add(new point3D(-B / 2, -H / 2, 0));
			this.points.Add(new point3D(B / 2, -H / 2, 0));
			this.points.Add(new point3D(B / 2, H / 2, 0));
			this.points.Add(new point3D(-B / 2, H / 2, 0));
			this.bClose = true;
			this.bBlock = false;
			this.bMultiline = false;
			this.layer = layer;
		}

		/// <summary>
		/// Approximates the circle with 20 vertices 18° apart, starting on the positive x axis: R 2
		/// gives (2, 0), then about (1.902, 0.618). bMultiline and Ly keep their current values.
		/// </summary>
		public void setCircle(string fillmode, csiColor fillcolor, double R)
		{
			this.fillmode = fillmode;
			this.fillcolor = fillcolor;
			this.points = new List<point3D>();
			double x, y;
			double z = 0;
			int n = 20;
			double a = 2 * Math.PI / n;
			for (int i = 1; i <= n; i++)
			{
				x = R * Math.Cos((i - 1) * a);
				y = R * Math.Sin((i - 1) * a);
				this.points.Add(new point3D(x, y, z));
			}
			this.bClose = true;
			this.bBlock = false;
		}

		/// <summary>
		/// With bBlock and bMultiBlock both set, draw takes the per-segment branch of
		/// drawAsMultiBlock, and Ly is the scale passed to every copy.
		/// </summary>
		public void setPolyBlock(string blockName, point3D[] points, double Ly, bool bClose)
		{
			this.blockName = blockName;
			this.points = new List<point3D>();
			for (int i = 1; i <= points.Length; i++)
				this.points.Add(new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z));
			this.bClose = bClose;
			this.bBlock = true;
			this.Ly = Ly;
			this.bMultiBlock = true;
		}

		public void setLink(int ot_type, int objID)
		{
			this.ot_type = ot_type;
			this.objID = objID;
		}

		/// <summary>
		/// Sets the offset and the angle (in radians) and leaves the scale unchanged.
		/// </summary>
		public void setLocalRif(double xo, double yo, double alfa)
		{
			localRif.x = xo;
			localRif.y = yo;
			localRif.alfa = alfa;
		}

		public csiShape2D addAuxiliaryBlock(double x, double y, string blockName, double Lx, double Ly, double angle, string layer)
		{
			return addAuxiliaryBlock(x, y, blockName, Lx, Ly, angle, layer, this.tooltip);
		}

		/// <summary>
		/// Creates a child block at (x, y) and adds it to AuxiliaryBlocks. The child copies ot_type
		/// and objID at this moment, so setLink must come first for the child to carry the same
		/// link. draw later positions the child relative to this shape's insertion point and angle.
		/// </summary>
		public csiShape2D addAuxiliaryBlock(double x, double y, string blockName, double Lx, double Ly, double angle, string layer, string tooltip)
		{
			csiShape2D shape = new csiShape2D();
			shape.setBlock(blockName, Lx, Ly, angle, layer);
			shape.layer = layer;
			shape.translate(x, y);
			shape.setTooltip(tooltip);
			shape.setLink(ot_type, objID);
			this.AuxiliaryBlocks.Add(shape);
			return shape;
		}

		/// <summary>
		/// addAuxiliaryAttribute, translateAuxiliaryBlock and rotateAuxiliaryBlock act on the last
		/// added auxiliary block and do nothing when there is none.
		/// </summary>
		public void addAuxiliaryAttribute(string attributeName, string attributeValue)
		{
			if (AuxiliaryBlocks.Count == 0) return;
			csiShape2D shape = AuxiliaryBlocks[AuxiliaryBlocks.Count-1];
			shape.Attributes.Add(attributeName, attributeValue);
		}

		/// <summary>
		/// Sets the position absolutely, unlike translate, which adds an offset.
		/// </summary>
		public void translateAuxiliaryBlock(double x, double y) {
			if (AuxiliaryBlocks.Count == 0) return;
			csiShape2D shape = AuxiliaryBlocks[AuxiliaryBlocks.Count-1];
			if (shape.bBlock)
			{
				shape.X = x;
				shape.Y = y;
			}
		}

		public void rotateAuxiliaryBlock(double rotZ) {
			if (AuxiliaryBlocks.Count == 0) return;
			csiShape2D shape = AuxiliaryBlocks[AuxiliaryBlocks.Count-1];
			if (shape.bBlock)
				shape.angle = rotZ;
		}

		public void setAuxiliaryRif(double xo, double yo, double alfa)
		{
			auxRif.x = xo;
			auxRif.y = yo;
			auxRif.alfa = alfa;
		}

		/// <summary>
		/// Rotates (x, y) by alfa in radians, adds the origin, then multiplies the whole result by
		/// sc, so the scale applies to the origin too. With origin (10, 0), alfa π/2 and sc 1, (1,
		/// 0) becomes (10, 1).
		/// </summary>
		public double convAuxX(double x, double y)
		{
			double xc = this.auxRif.x + x * Math.Cos(this.auxRif.alfa) - y * Math.Sin(this.auxRif.alfa);
			return xc * this.auxRif.sc;
		}

		public double convAuxY(double x, double y)
		{
			double yc = this.auxRif.y + x * Math.Sin(this.auxRif.alfa) + y * Math.Cos(this.auxRif.alfa);
			return yc * this.auxRif.sc;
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
			// The conversion is skipped when auxRif is the identity; converting would give the
			// same coordinates.
			if (this.auxRif.x != 0 || this.auxRif.y != 0 || this.auxRif.alfa != 0 || this.auxRif.sc != 1)
				ln = new line2D(convAuxX(x1, y1), convAuxY(x1, y1), convAuxX(x2, y2), convAuxY(x2, y2), ps, label, color, "", layer);
			else
				ln = new line2D(x1, y1, x2, y2, ps, label, color, "", layer);
			Lines.Add(ln);
			return ln;
		}

		/// <summary>
		/// Only the centre is converted; the radius is stored unscaled. The circle takes the
		/// shape's current fill mode, fill colour and transparency.
		/// </summary>
		public circle2D addCircle(double x, double y, double r, PenStyle ps, string label, csiColor color)
		{
			circle2D cir = null;
			if (this.auxRif.x != 0 || this.auxRif.y != 0 || this.auxRif.alfa != 0 || this.auxRif.sc != 1)
				cir = new circle2D(convAuxX(x, y), convAuxY(x, y), r, ps, label, color);
			else
				cir = new circle2D(x, y, r, ps, label, color);
			if (cir != null)
			{
				cir.Hatch = this.fillmode;
				cir.fillColor = this.fillcolor;
				cir.fillTrasparency = this.fillTrasparency;
				Circles.Add(cir);
			}
			return cir;
		}

		public arc2D addArc(double x, double y, double r, double ai, double af, PenStyle ps, string label, csiColor color)
		{
			arc2D arc = null;
			if (this.auxRif.x != 0 || this.auxRif.y != 0 || this.auxRif.alfa != 0 || this.auxRif.sc != 1)
				arc = new arc2D(convAuxX(x, y), convAuxY(x, y), r, ai, af, ps, label, color);
			else
				arc = new arc2D(x, y, r, ai, af, ps, label, color);
			if (!object.Equals(arc, null))
				Arcs.Add(arc);
			return arc;
		}

		/// <summary>
		/// Text, multiline text, rectangle and dimension anchors always go through auxRif, with no
		/// identity check.
		/// </summary>
		public text2D addText(double x, double y, string label, double h, double alfa, string layer)
		{
			text2D txt = new text2D(convAuxX(x, y), convAuxY(x, y), label, h, alfa, layer);
			Texts.Add(txt);
			return txt;
		}

		public mtext2D addMText(double x, double y, string label, double h, double alfa, string layer)
		{
			mtext2D txt = new mtext2D(convAuxX(x, y), convAuxY(x, y), label, h, alfa, layer);
			MTexts.Add(txt);
			return txt;
		}

		/// <summary>
		/// Converts the caller's point2D objects in place before the leader copies them, so the
		/// array passed in ends up holding converted coordinates.
		/// </summary>
		public leader2D addLeader(point2D[] points, string text, double dimFreccia, double dimText){
			foreach (point2D p in points)
			{
				double x = convAuxX(p.x, p.y);
				double y = convAuxY(p.x, p.y);
				p.x = x;
				p.y = y;
			}
			leader2D l = new leader2D(points, text, dimFreccia, dimText);
			Leaders.Add(l);
			return l;
		}
	
		public leader2D addLeader(double x1, double y1, double x2, double y2, string text, double dimFreccia, double dimText)
		{
			List<point2D> points = new List<point2D>();
			points.Add(new point2D(x1, y1));
			points.Add(new point2D(x2, y2));
			return addLeader(points.ToArray(), text, dimFreccia, dimText);
		}
		public rect2D addRect(double x, double y, string label, double w, double h, double alfa, string layer)
		{
			rect2D rect = new rect2D(convAuxX(x, y), convAuxY(x, y), label, w, h, alfa, layer);
			rect.hatchBlock = "";
			Rectangles.Add(rect);
			return rect;
		}

		public misure2D addMisureH(double x, double y, double h, double[] d, string layer)
		{
			return addMisureH(x, y, h, d, "",layer);
		}
		public misure2D addMisureH(double x, double y, double h, double[] d, string label,string layer)
		{
			misure2D m = new misure2D(0, convAuxX(x, y), convAuxY(x, y), h, d, layer, label);
			Misures.Add(m);
			return m;
		}

		public misure2D addMisureV(double x, double y, double h, double[] d, string label,string layer)
		{
			misure2D m = new misure2D(1, convAuxX(x, y), convAuxY(x, y), h, d, layer, label);
			Misures.Add(m);
			return m;
		}

		public misure2D addMisureV(double x, double y, double h, double[] d, string layer)
		{
			return addMisureV(x, y, h, d,"", layer);
		}

		public pline2D addPolyline(point2D[] points, string hatchBlock, bool bClose, string label, string layer)
		{
				// Without a colour argument, the polyline gets a colour built from the name nero.
				return addPolyline(points, hatchBlock, bClose, label, layer, new csiColor("nero"));
		}

		/// <summary>
		/// When auxRif is not the identity, the caller's points are rewritten in place before
		/// pline2D copies them.
		/// </summary>
		public pline2D addPolyline(point2D[] points, string hatchBlock, bool bClose, string label, string layer, csiColor color)
		{
			pline2D pline;
			if (this.auxRif.x != 0 || this.auxRif.y != 0 || this.auxRif.alfa != 0 || this.auxRif.sc != 1)
			{
				foreach (point2D p in points)
				{
					double x = convAuxX(p.x, p.y);
					double y = convAuxY(p.x, p.y);
					p.x = x;
					p.y = y;
				}
			}
			pline = new pline2D(points, hatchBlock, bClose, label, color, layer);
			this.Plines.Add(pline);
			return pline;
		}

		/// <summary>
		/// Returns nothing and stores a null colour, so draw changes no view colour for this
		/// polyline.
		/// </summary>
		public void addPolyline(point3D[] points, string hatchBlock, bool bClose, string label, string layer)
		{
			if (this.auxRif.x != 0 || this.auxRif.y != 0 || this.auxRif.alfa != 0 || this.auxRif.sc != 1)
			{
				foreach (point3D p in points)
				{
					double x = convAuxX(p.x, p.y);
					double y = convAuxY(p.x, p.y);
					p.x = x;
					p.y = y;
				}
			}
			this.Plines.Add(new pline2D(points, hatchBlock, bClose, label,null,layer));
		}

		/// <summary>
		/// Uses the same mapping as convAuxX, through localRif. draw sets localRif before each list
		/// and zeroes its offset and angle afterwards.
		/// </summary>
		public double convX(double x, double y)
		{
			double xc = this.localRif.x + x * Math.Cos(this.localRif.alfa) - y * Math.Sin(this.localRif.alfa);
			return xc * this.localRif.sc;
		}

		public double convY(double x, double y)
		{
			double yc = this.localRif.y + x * Math.Sin(this.localRif.alfa) + y * Math.Cos(this.localRif.alfa);
			return yc * this.localRif.sc;
		}

		public void setTooltip(string tooltip)
		{
			this.tooltip = tooltip;
		}

		/// <summary>
		/// Acts only while the view has colour filtering on. A shape with no object, or whose
		/// object type differs from the filter's, gets the view's non-filter colour. Otherwise the
		/// filter's property is read from the object. If that value parses as a number, it picks
		/// the colour from the view and appends the value to the tooltip: tooltip T with value 12.5
		/// becomes T [12.5]. A value that does not parse leaves colour and tooltip unchanged.
		/// </summary>
		private void checkFilterColor(IEdsCADView cadView)
		{
			if (!cadView.checkFilterColor()) return;
			if (object.Equals(this.csiObj, null))
			{
				this.color = cadView.getNotFilterColor();
				return;
			}
			if (cadView.getFilterColorObject() != this.csiObj.csiType())
			{
				this.color = cadView.getNotFilterColor(); //Se l'oggetto è estraneo alla scheda attiva lo coloro default anziché come oggetto del colorFilter
				return;
			}
			string parameter = cadView.getFilterColorParameter();
			string pValue = this.csiObj.getPropertyValue(parameter);
			double v = -1;
			if (double.TryParse(pValue, out v))
			{
				this.color = cadView.getFilterColor(v);
				tooltip = tooltip + " [" + pValue + "]";
			}
		}

		public void draw(IEdsCADView cadView)
		{
			draw(cadView, 0);
		}

		/// <summary>
		/// With qualitymode 0, blocks are drawn as blocks. Any other value sends even a block body
		/// through the polyline or multiline path, which draws nothing when fewer than two points
		/// are stored. The view colour and this.tooltip are restored afterwards, but a colour set
		/// by checkFilterColor stays in this.color.
		/// </summary>
		public void draw(IEdsCADView cadView, int qualitymode)
		{
			string cLayer = this.layer;
			string cTooltip = this.tooltip;
			checkFilterColor(cadView);
			csiColor cc0 = cadView.getColor();
			cadView.setColor(this.color);
			cadView.setTooltip(this.tooltip);
			cadView.setLink(this.ot_type, this.objID);
			if (this.bBlock && qualitymode == 0)
			{
				if (!this.bMultiBlock)
					this.drawAsBlock(cadView);
				else
					this.drawAsMultiBlock(cadView);
			}
			else
			{
				if (!this.bMultiline)
					drawAsPolyline(cadView, this.bClose);
				else
					drawAsMultiline(cadView, this.bClose);
			}
			cadView.setColor(cc0);
			this.tooltip = cTooltip;
			// rifBlocco is the frame for every secondary element. For a block it is the insertion
			// point and angle; otherwise it is the first body point with angle, or the identity
			// when there are no points. The angle is converted to radians here.
			csiRifInfo rifBlocco = new csiRifInfo(0, 0, 0, 1, 0);
			if (this.bBlock)
				rifBlocco = new csiRifInfo(this.X, this.Y, this.Z, 1, this.angle * Math.PI / 180);
			else
			{
				if (points.Count > 0)
					rifBlocco = new csiRifInfo(this.points[0].x, this.points[0].y, this.points[0].z, 1, this.angle * Math.PI / 180);
			}
			// Each auxiliary shape is drawn recursively with its localRif set to this frame, on
			// its own layer if it has one. Its offset and angle are then zeroed again.
			if (this.AuxiliaryBlocks.Count > 0)
			{
				foreach (csiShape2D b in this.AuxiliaryBlocks)
				{
					b.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
					if(!b.layer.Equals(""))
						cLayer = cadView.changeLayer(b.layer);
					b.draw(cadView);
					if(!b.layer.Equals(""))
						cadView.changeLayer(cLayer);
					b.setLocalRif(0, 0, 0);
				}
			}
			// Polylines are drawn with z 0. A polyline's layer is created before it is activated,
			// and after each polyline the fill is reset to black, empty hatch and opacity 255.
			// When pl.color is null, the local color keeps what it held before (black for the
			// first polyline) and is passed to polyline3DStart.
			if (this.Plines.Count > 0) {
				csiColor color = csiColor.black;
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (pline2D pl in this.Plines)
				{
					cadView.setTooltip(pl.label);
					if (!object.Equals(pl.color, null))
						color = cadView.setColor(pl.color);

					cadView.setLink(this.ot_type, this.objID);
					if (!pl.layer.Equals(""))
					{
						cadView.addLayer(pl.layer, csiColor.foreground,0,true);
						cLayer = cadView.changeLayer(pl.layer);
					}
					cadView.polyline3DStart(color, pl.hatchBlock, pl.points.Length);
					foreach (point2D pt in pl.points)
						cadView.polyline3DAdd(this.convX(pt.x, pt.y), this.convY(pt.x, pt.y), 0);
					cadView.polyline3DEnd(pl.bClose);
					if(!pl.layer.Equals(""))
						cadView.changeLayer(cLayer);
					if (!object.Equals(pl.color, null)) {
						cadView.setColor(cc0);
					}
                    cadView.setFill(csiColor.black, "", 255);
                }
				this.setLocalRif(0, 0, 0);
			}

			// Each line sets its own pen style, tooltip, colour and link, then restores the style
			// and colour.
			if (this.Lines.Count > 0)
			{
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (line2D l in this.Lines)
				{
					PenStyle ps = cadView.setPenStyle(l.ps);
					cadView.setTooltip(l.label);
					if (!object.Equals(l.color, null))
						cadView.setColor(l.color);
					if(l.link.Equals(""))
						cadView.setLink(this.ot_type, this.objID);
					else
						cadView.setLink(l.link);
					if (!l.layer.Equals(""))
					{
						cadView.addLayer(l.layer, csiColor.foreground, 0, true);
						cLayer = cadView.changeLayer(l.layer);
					}
					cadView.addLine(this.convX(l.x1, l.y1), this.convY(l.x1, l.y1), this.convX(l.x2, l.y2), this.convY(l.x2, l.y2));
					if (l.bSfondo) cadView.sendToBack();
					if(!l.layer.Equals(""))
						cadView.changeLayer(cLayer);
					if (!object.Equals(l.color, null))
						cadView.setColor(cc0);
					cadView.setPenStyle(ps);
				}
				this.setLocalRif(0, 0, 0);
			}

			// Fill is applied only for a non-empty Hatch. The radius bypasses convX, so the
			// localRif scale does not change it.
			if (this.Circles.Count > 0)
			{
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (circle2D c in this.Circles)
				{
					PenStyle ps = cadView.setPenStyle(c.ps);
					cadView.setTooltip(c.label);
					if (!object.Equals(c.color, null))
						cadView.setColor(c.color);
					cadView.setLink(this.ot_type, this.objID);
					if (!c.Hatch.Equals(""))
						cadView.setFill(c.fillColor, c.Hatch, c.fillTrasparency);
					cadView.addCircle(this.convX(c.x, c.y), this.convY(c.x, c.y), c.r);
					if (!object.Equals(c.color, null))
						cadView.setColor(cc0);
					cadView.setPenStyle(ps);
				}
				this.setLocalRif(0, 0, 0);
			}

			// Arcs use the shape's fillcolor at full opacity, because arc2D has no fill colour of
			// its own.
			if (this.Arcs.Count > 0)
			{
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (arc2D a in this.Arcs)
				{
					PenStyle ps = cadView.setPenStyle(a.ps);
					cadView.setTooltip(a.label);
					if (!object.Equals(a.color, null))
						cadView.setColor(a.color);
					cadView.setLink(this.ot_type, this.objID);
					if (!a.Hatch.Equals(""))
						cadView.setFill(fillcolor, a.Hatch,255);
					cadView.addArc(this.convX(a.x, a.y), this.convY(a.x, a.y), a.r, a.ai, a.af);
					if (!object.Equals(a.color, null))
						cadView.setColor(cc0);
					cadView.setPenStyle(ps);
				}
				this.setLocalRif(0, 0, 0);
			}

			if (this.Texts.Count > 0)
			{
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (text2D txt in this.Texts)
				{
					cadView.setRotation(txt.alfa);
					cadView.setLink(this.ot_type, this.objID);
					if (!txt.layer.Equals(""))
						cLayer = cadView.changeLayer(txt.layer);
					cadView.setColor(txt.color);
					cadView.addText(this.convX(txt.x, txt.y), this.convY(txt.x, txt.y), txt.label, txt.h);
					if (!txt.layer.Equals(""))
						cadView.changeLayer(cLayer);
				}
				this.setLocalRif(0, 0, 0);
			}

			if (this.MTexts.Count > 0)
			{
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (mtext2D mtxt in this.MTexts)
				{
					cadView.setRotation(mtxt.alfa);
					cadView.setLink(this.ot_type, this.objID);
					if (!mtxt.layer.Equals(""))
						cLayer = cadView.changeLayer(mtxt.layer);
					cadView.setColor(mtxt.color);
					cadView.addMText(this.convX(mtxt.x, mtxt.y), this.convY(mtxt.x, mtxt.y), mtxt.label, mtxt.h);
					if (!mtxt.layer.Equals(""))
						cadView.changeLayer(cLayer);
				}
				this.setLocalRif(0, 0, 0);
			}
			if (this.Leaders.Count > 0){
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (leader2D ldr in this.Leaders)
				{
					cadView.setLink(this.ot_type, this.objID);
					if (!ldr.layer.Equals(""))
						cLayer = cadView.changeLayer(ldr.layer);
					cadView.setColor(ldr.color);
					// Leader points are converted into a new array, so the stored points stay in
					// local coordinates for later draws.
					point2D[] pts = new point2D[ldr.points.Length];
					for (int i = 0; i < pts.Length; i++)
						pts[i] = new point2D(this.convX(ldr.points[i].x, ldr.points[i].y), this.convY(ldr.points[i].x, ldr.points[i].y));
                    cadView.addLeader(point2D.toDArray(pts),ldr.text, ldr.dimFreccia, ldr.dimText);
					if (!ldr.layer.Equals(""))
						cadView.changeLayer(cLayer);
				}
				this.setLocalRif(0, 0, 0);
			}

			// The rectangle's colour and hatch block go straight to addRectangle, and alfa is
			// passed both as view rotation and as an argument.
			if (this.Rectangles.Count > 0)
			{
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (rect2D r in this.Rectangles)
				{
					cadView.setRotation(r.alfa);
					cadView.setLink(this.ot_type, this.objID);
					if (!r.layer.Equals(""))
						cLayer = cadView.changeLayer(r.layer);
					cadView.setTooltip(r.label);
					cadView.addRectangle(r.color, r.hatchBlock, this.convX(r.x, r.y), this.convY(r.x, r.y), r.w, r.h, r.alfa);
					if (!r.layer.Equals(""))
						cadView.changeLayer(cLayer);
				}
				this.setLocalRif(0, 0, 0);
			}

			// Each chain is drawn at its converted anchor, with its distances d passed unchanged.
			if (this.Misures.Count > 0)
			{
				this.setLocalRif(rifBlocco.x, rifBlocco.y, rifBlocco.alfa);
				foreach (misure2D m in this.Misures)
				{
					cadView.setLink(this.ot_type, this.objID);
					if (!m.layer.Equals(""))
						cLayer = cadView.changeLayer(m.layer);
					if (m.hCar > 0)
						cadView.setTextHeight(m.hCar);
					if (!m.label.Equals(""))
						cadView.setTooltip(m.label);
					if (m.tipo == 0)
						cadView.misureH(this.convX(m.x, m.y), this.convY(m.x, m.y), m.h, m.d);
					else
						cadView.misureV(this.convX(m.x, m.y), this.convY(m.x, m.y), m.h, m.d);
					if (!m.layer.Equals(""))
						cadView.changeLayer(cLayer);
				}
				this.setLocalRif(0, 0, 0);
			}
		}
	}
}
