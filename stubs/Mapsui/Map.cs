// Stand-in for the Mapsui 2.x map (not served for net48): the map with its layers and zoom levels, the viewport and
// the navigator that move the view, the screen-to-world lookup. Only the members csiMap3 calls. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Mapsui.Geometries;
using Mapsui.Layers;

namespace Mapsui
{
    public class Map
    {
        public string CRS { get; set; }
        public LayerCollection Layers { get; } = new LayerCollection();

        // risoluzioni (m/pixel) dei livelli di zoom delle tile web mercator (256 pixel, livelli 0-19)
        public IReadOnlyList<double> Resolutions { get; } = Enumerable.Range(0, 20).Select(z => 2 * Math.PI * 6378137 / 256 / Math.Pow(2, z)).ToList();
    }

    public class Viewport
    {
        public Point Center { get; set; } = new Point(0, 0);
        public double Resolution { get; set; } = 1;
        public double Width { get; set; }
        public double Height { get; set; }

        public BoundingBox Extent
        {
            get
            {
                double dx = Width * Resolution / 2, dy = Height * Resolution / 2;
                return new BoundingBox(Center.X - dx, Center.Y - dy, Center.X + dx, Center.Y + dy);
            }
        }

        /// <summary>
        /// No map rotation is taken into account here, unlike Mapsui's viewport, which also turns
        /// the point by its Rotation.
        /// </summary>
        public Point ScreenToWorld(Point screenPosition)
        {
            return new Point(Center.X + (screenPosition.X - Width / 2) * Resolution,
                             Center.Y - (screenPosition.Y - Height / 2) * Resolution);
        }
    }

    public class Navigator
    {
        private readonly Viewport viewport;

        public Navigator(Viewport viewport)
        {
            this.viewport = viewport;
        }

        public void NavigateTo(Point center, double resolution)
        {
            viewport.Center = new Point(center.X, center.Y);
            viewport.Resolution = resolution;
        }

        public void ZoomTo(double resolution)
        {
            viewport.Resolution = resolution;
        }
    }

    public class MapInfo
    {
        public Point WorldPosition { get; set; }
    }
}

namespace Mapsui.Geometries
{
    public abstract class Geometry
    {
    }

    public class Point : Geometry
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class LineString : Geometry
    {
        public IList<Point> Vertices { get; }

        public LineString(IEnumerable<Point> vertices)
        {
            Vertices = vertices.ToList();
        }
    }

    public class LinearRing : LineString
    {
        public LinearRing(IEnumerable<Point> vertices) : base(vertices)
        {
        }
    }

    public class Polygon : Geometry
    {
        public LinearRing ExteriorRing { get; }

        public Polygon(LinearRing exteriorRing)
        {
            ExteriorRing = exteriorRing;
        }
    }

    public class BoundingBox
    {
        public double Left { get; }
        public double Bottom { get; }
        public double Right { get; }
        public double Top { get; }

        public BoundingBox(double minX, double minY, double maxX, double maxY)
        {
            Left = minX;
            Bottom = minY;
            Right = maxX;
            Top = maxY;
        }
    }
}

namespace Mapsui.Projection
{
    public static class SphericalMercator
    {
        private const double Radius = 6378137;

        public static Point FromLonLat(double lon, double lat)
        {
            return new Point(lon * Math.PI / 180 * Radius, Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)) * Radius);
        }

        public static Point ToLonLat(double x, double y)
        {
            return new Point(x / Radius * 180 / Math.PI, (2 * Math.Atan(Math.Exp(y / Radius)) - Math.PI / 2) * 180 / Math.PI);
        }
    }
}
