// Stand-in for the Mapsui 2.x WPF map control (not served for net48): it holds the map, the viewport and the navigator
// and turns screen positions into world positions; it renders nothing.
using System.Windows;
using System.Windows.Controls;
using Point = Mapsui.Geometries.Point;

namespace Mapsui.UI.Wpf
{
    public class MapControl : Grid
    {
        public Map Map { get; set; } = new Map();
        public Viewport Viewport { get; } = new Viewport();
        public Navigator Navigator { get; }

        public MapControl()
        {
            Navigator = new Navigator(Viewport);
            SizeChanged += (s, e) => { Viewport.Width = ActualWidth; Viewport.Height = ActualHeight; };
        }

        public MapInfo GetMapInfo(Point screenPosition)
        {
            return new MapInfo { WorldPosition = Viewport.ScreenToWorld(screenPosition) };
        }
    }
}
