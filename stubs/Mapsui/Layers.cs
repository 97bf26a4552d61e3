// Stand-in for the Mapsui 2.x layers, data providers and styles (not served for net48). Only the members csiMap3 calls.
// The layers hold their features; the web layers (OpenStreetMap tiles, WMS maps) are plain stand-ins that fetch nothing.
using System.Collections.Generic;
using System.Linq;
using Mapsui.Geometries;
using Mapsui.Providers;
using Mapsui.Styles;

namespace Mapsui.Layers
{
    public interface ILayer
    {
        string Name { get; set; }
        bool Enabled { get; set; }
    }

    public class Layer : ILayer
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        public double MinVisible { get; set; }
        public double MaxVisible { get; set; } = double.MaxValue;
        public IProvider DataSource { get; set; }

        public Layer()
        {
        }

        public Layer(string name)
        {
            Name = name;
        }
    }

    public class MemoryLayer : Layer
    {
    }

    public class ImageLayer : Layer
    {
        public ImageLayer(string name) : base(name)
        {
        }
    }

    public class TileLayer : Layer
    {
        public TileLayer(string name) : base(name)
        {
        }
    }

    public class LayerCollection : List<ILayer>
    {
        public void Add(params ILayer[] layers)
        {
            AddRange(layers);
        }

        public IEnumerable<ILayer> FindLayer(string layerName)
        {
            return this.Where(l => l.Name == layerName).ToList();
        }
    }
}

namespace Mapsui.Providers
{
    public interface IProvider
    {
    }

    public class Feature
    {
        public Geometry Geometry { get; set; }
        public ICollection<IStyle> Styles { get; } = new List<IStyle>();
    }

    public class MemoryProvider : IProvider
    {
        public IList<Feature> Features { get; }

        public MemoryProvider(IEnumerable<Feature> features)
        {
            Features = features.ToList();
        }
    }
}

namespace Mapsui.Providers.Wms
{
    public class WmsProvider : IProvider
    {
        public string Url { get; }
        public bool ContinueOnError { get; set; }
        public int TimeOut { get; set; }
        public string CRS { get; set; }
        public List<string> LayerList { get; } = new List<string>();
        public List<string> OutputFormats { get; } = new List<string> { "image/png" };
        public string ImageFormat { get; private set; }

        /// <summary>
        /// This stub only keeps the URL, unlike Mapsui's WmsProvider, which reads the server's
        /// capabilities when it is built.
        /// </summary>
        public WmsProvider(string url)
        {
            Url = url;
        }

        /// <summary>
        /// Any name is added here, while Mapsui throws for a layer name that the server's
        /// capabilities do not list.
        /// </summary>
        public void AddLayer(string name)
        {
            LayerList.Add(name);
        }

        public void SetImageFormat(string mimeType)
        {
            ImageFormat = mimeType;
        }
    }
}

namespace Mapsui.Styles
{
    public interface IStyle
    {
    }

    public class SymbolStyle : IStyle
    {
    }
}

namespace Mapsui.Utilities
{
    public static class OpenStreetMap
    {
        /// <summary>
        /// The layer has no tile source and loads nothing, unlike Mapsui, which fetches
        /// OpenStreetMap tiles for it.
        /// </summary>
        public static Mapsui.Layers.ILayer CreateTileLayer()
        {
            return new Mapsui.Layers.TileLayer("OpenStreetMap");
        }
    }
}
