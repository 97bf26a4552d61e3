/*
 * Shows an OpenStreetMap base map in Web Mercator (EPSG:3857) and, when started with a
 * command-line switch, acts as a location picker. With "/point", a double click prints the clicked
 * position to standard output and closes the window; with "/bbox", a double click prints the
 * visible extent. Each is printed twice: once in longitude/latitude and once in map metres.
 * Without a switch the menu stays visible and lets the user load a component into the GIS helper,
 * redraw it, and toggle two WMS overlays. The mode field is set by checkCmdParameters in the
 * constructor, and the Loaded handler and the mouse handler both read it afterwards.
 */
using selbeZa;
using Mapsui;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Projection;
using Mapsui.Providers;
using Mapsui.Providers.Wms;
using Mapsui.Styles;
using Mapsui.UI.Wpf;
using Mapsui.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Point = Mapsui.Geometries.Point;
using Polygon = Mapsui.Geometries.Polygon;

namespace csiMap3 {
	/// <summary>
	/// Logica di interazione per MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window {

		/// <summary>
		/// Holds "" when no switch was given, otherwise "point" or "bbox"; every check is an exact,
		/// case-sensitive string comparison.
		/// </summary>
		string mode = "";

		// csiComponent
		csiComponent component;

		// gis helper
		EdsGISView gisView;

		// map

		Point center;

		public MainWindow() {
			InitializeComponent();

			// This must run before the Loaded and mouse handlers, because they read the mode it
			// sets.
			if (!checkCmdParameters())
			{
				MessageBox.Show("Parametri non corretti!");
				this.Close();
			}

			MyMapControl.MouseMove += MyMapControlOnMouseMove;
			this.Loaded += MainWindow_Loaded;

			// creatr
			gisView = new EdsGISView(MyMapControl);

			// The component runtime is initialised only when mode equals "syncronize";
			// checkCmdParameters never sets that value.
			if (mode == "syncronize") initCsi();

			MyMapControl.PreviewKeyDown += new KeyEventHandler(MyMapControl_PreviewKeyDown);
			MyMapControl.MouseDown += new MouseButtonEventHandler(MyMapControl_MouseDown);

			// The start centre is converted from degrees to metres so it matches the map's CRS;
			// 5000 is the starting resolution in map units per pixel.
			MyMapControl.Map = CreateMap("3857");
			center = SphericalMercator.FromLonLat(12.8754066, 42.0105438);
			MyMapControl.Navigator.NavigateTo(center, 5000);
		}

		private bool checkCmdParameters()
		{
			// Element 0 is the executable path, so a length above 1 means at least one real
			// argument. Every element is scanned and the last matching switch wins: "/bbox /point"
			// gives point mode.
			string[] vars = Environment.GetCommandLineArgs();
			if(vars.Length> 1)
			{
				foreach(string s in vars) {
					if (s == "/point") mode = "point";
					else if (s == "/bbox") mode = "bbox";
				}
			}
			return true;
		}

		private void MainWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// Runs after the constructor, so mode is already set; the menu is removed only in the
			// two picker modes.
			if (mode.Equals("point"))
				this.Title = "csiMap => DOPPIO CLICK per selezionare la posizione X per annullare";
			else if (mode.Equals("bbox")) this.Title = "csiMap => SELEZIONARE RETTANGOLO o X per annullare";

			// hide menu bar
			if (mode.Equals("point") || mode.Equals("bbox"))
				this.dockPanel.Children.Remove(this.mnuTop);
		}

		private void Info()
		{
		}

		private void MyMapControl_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Only double (or more) clicks are handled, so single clicks and drags remain free for
			// panning the map.
			if (e.ClickCount > 1)
			{
				if (mode.Equals("point"))
				{
					// The position is measured relative to the window itself before being passed
					// to GetMapInfo.
					System.Windows.Point mousePos = e.GetPosition(this);

					var mapInfo = MyMapControl.GetMapInfo(new Mapsui.Geometries.Point(mousePos.X, mousePos.Y));

					// Converts the clicked world position from spherical-mercator metres to
					// longitude/latitude degrees.
					var geoInfo = SphericalMercator.ToLonLat(mapInfo.WorldPosition.X, mapInfo.WorldPosition.Y);

					// Writes "lon;lat" and then "x;y" in metres, each value formatted by
					// ExtConvert.ToString with a precision argument of 6.
					Console.WriteLine(ExtConvert.ToString(geoInfo.X, 6) + ";" + ExtConvert.ToString(geoInfo.Y, 6));
					Console.WriteLine(ExtConvert.ToString(mapInfo.WorldPosition.X, 6) + ";" + ExtConvert.ToString(mapInfo.WorldPosition.Y, 6));
					this.Close();
				} else if (mode.Equals("bbox"))
				{
					// Bbox mode ignores where the click happened and takes whatever extent is on
					// screen. Lower-left comes from Left/Bottom and upper-right from Right/Top,
					// and the output order is minLon;minLat;maxLon;maxLat.
					var bbox = MyMapControl.Viewport.Extent;
					var ll = SphericalMercator.ToLonLat(bbox.Left, bbox.Bottom);
					var ur = SphericalMercator.ToLonLat(bbox.Right, bbox.Top);
					Console.WriteLine(ExtConvert.ToString(ll.X, 6) + ";" + ExtConvert.ToString(ll.Y, 6) + ";" + ExtConvert.ToString(ur.X, 6) + ";" + ExtConvert.ToString(ur.Y, 6));
					Console.WriteLine(ExtConvert.ToString(bbox.Left, 6) + ";" + ExtConvert.ToString(bbox.Bottom, 6) + ";" + ExtConvert.ToString(bbox.Right, 6) + ";" + ExtConvert.ToString(bbox.Top, 6));
					this.Close();
				}
			}
		}

		private void MyMapControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
		}

		private void MyMapControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			throw new NotImplementedException();
		}

		private void ZoomSliderChanged(object sender, RoutedPropertyChangedEventArgs<double> args) {
			// The slider value is truncated to an index into the map's resolution list (3.7
			// selects index 3), so the slider range must stay within that list.
			MyMapControl.Navigator.ZoomTo(MyMapControl.Map.Resolutions[(int)args.NewValue]);
		}

		private void MyMapControlOnMouseMove(object sender, MouseEventArgs args) {
		}

		#region from mapsui sample xamlwpf

		/// <summary>
		/// Builds three in-memory layers around a centre given in metres. p1 lies 60 km east of it
		/// and p2 60 km east and 60 km north. Only the first point feature gets an explicit
		/// SymbolStyle.
		/// </summary>
		private void createMap()
		{
			center = new Point(1059114.80157058, 5179580.75916194);
			Point p1 = new Point(60000 + center.X, center.Y);
			Point p2 = new Point(60000 + center.X, 60000 + center.Y);

			LineString lineString = new LineString(new List<Point>() { center, p1 });
			LinearRing ring = new LinearRing(new List<Point>() { center, p1, p2});
			Polygon polygon = new Polygon(ring);


			// Points
			List<Mapsui.Providers.Feature> features = new List<Mapsui.Providers.Feature>();
			Mapsui.Providers.Feature feature = new Mapsui.Providers.Feature();
			feature.Geometry = center;
			feature.Styles.Add(new SymbolStyle());
			features.Add(feature);
			feature = new Mapsui.Providers.Feature();
			feature.Geometry = p1;
			features.Add(feature);
			feature = new Mapsui.Providers.Feature();
			feature.Geometry = p2;
			features.Add(feature);

			Mapsui.Layers.MemoryLayer layer1 = new Mapsui.Layers.MemoryLayer
			{
				Name = "Points",
				DataSource = new MemoryProvider(features),
				MaxVisible = 18,
				MinVisible = 0
			};
			MyMapControl.Map.Layers.Add(layer1);


			// Lines
			List<Mapsui.Providers.Feature> featuresLine = new List<Mapsui.Providers.Feature>();
			feature = new Mapsui.Providers.Feature();
			feature.Geometry = lineString;
			featuresLine.Add(feature);

			Mapsui.Layers.MemoryLayer layer2 = new Mapsui.Layers.MemoryLayer
			{
				Name = "Lines",
				DataSource = new MemoryProvider(featuresLine),
				MaxVisible = 18,
				MinVisible = 0
			};
			MyMapControl.Map.Layers.Add(layer2);


			List<Mapsui.Providers.Feature> featuresPoly = new List<Mapsui.Providers.Feature>();
			feature = new Mapsui.Providers.Feature();
			feature.Geometry = polygon;				
			featuresPoly.Add(feature);

			Mapsui.Layers.MemoryLayer layer3 = new Mapsui.Layers.MemoryLayer
			{
				Name = "Polygons",
				DataSource = new MemoryProvider(featuresPoly),
				MaxVisible = 18,
				MinVisible = 0
			};
			MyMapControl.Map.Layers.Add(layer3);

			MyMapControl.Navigator.NavigateTo(center, 13);
		}

		#endregion

		private void mnuExit_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void mnuLoad_Click(object sender, RoutedEventArgs e)
		{
			// The component is handed to the GIS helper and the title is updated only when
			// OpenCsiComponent returns a non-null component.
			string file = @"D:\NorvalixRelease\EvnoVoIdraulica\examples\fognature\esempio.fgn";
			component = csiTaskManager.OpenCsiComponent(this, file, true, true);
			if (component != null)
			{
				gisView.setComponent(component);
				this.Title = "csiMap [" + component.getActiveFileName(1) + "]";
			}
		}

		private void mnuRegen_Click(object sender, RoutedEventArgs e)
		{
            gisView.regen();
        }

        private void mnuMappaGeologica_Click(object sender, RoutedEventArgs e)
        {
            // The layer is created and added only on the first check. Later toggles just flip
            // Enabled, so the WMS provider, and the capabilities request its constructor makes,
            // are created only once.
            var layername = MyMapControl.Map.Layers.FindLayer("Carta geologica d'Italia");
            // IsChecked is a nullable bool; the cast assumes the menu item is never in the
            // indeterminate state.
            if ((bool)mapGeo.IsChecked)
            {
                if (layername == null || layername.Count() == 0)
                {
                    MyMapControl.Map.Layers.Add(new ILayer[] { new ImageLayer("Carta geologica d'Italia")
                    {
					    DataSource = CreateWmsProvider("http://wms.pcn.minambiente.it/ogc?map=/ms_ogc/WMS_v1.3/Vettoriali/Carta_geologica.map",
							"3857",
							"GE.CARTAGEOLOGICA") }});
                }
                else
                {
                    layername.First().Enabled = true;
                }
            }
            else
            {
                if (layername != null && layername.Count() > 0)
                {
                    layername.First().Enabled = false;
                }
            }
        }
        private void mnuMappaBacini_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same add-once, then toggle-Enabled pattern as the geological map
            // handler, keyed on the layer name.
            var layername = MyMapControl.Map.Layers.FindLayer("Bacini idrografici principali e secondari");
            if ((bool)mapBacini.IsChecked)
            {
                if (layername == null || layername.Count() == 0)
                {
                    MyMapControl.Map.Layers.Add(new ILayer[] { new ImageLayer("Bacini idrografici principali e secondari")
                    {
					    DataSource = CreateWmsProvider("http://wms.pcn.minambiente.it/ogc?map=/ms_ogc/WMS_v1.3/Vettoriali/Bacini_idrografici.map",
							"3857",
							"ID.ACQUEFISICHE.BACINIIDROGRAFICI.PRINCIPALI") }});
                }
                else
                {
                    layername.First().Enabled = true;
                }
            }
            else
            {
                if (layername != null && layername.Count() > 0)
                {
                    layername.First().Enabled = false;
                }
            }
        }

        private void initCsi()
		{
			// The task manager's static directory, application object and config are assigned
			// before loadDomains reads the domain file.
			csiTaskManager.EdsDIR = @"D:\NorvalixRelease\EvnoVoIdraulica";
			csiTaskManager.app = new appEvnoVoIdraulica();
			csiTaskManager.app.config = long.MaxValue;

			csiTaskManager.loadDomains(@"D:\NorvalixRelease\EvnoVoIdraulica\etc\application.xml");
		}

		#region wms

		/// <summary>
		/// The crs argument is a bare EPSG code; for example, "3857" becomes "EPSG:3857". The only
		/// layer is the OpenStreetMap tile layer.
		/// </summary>
		public static Mapsui.Map CreateMap(string crs) {
			var map = new Mapsui.Map { CRS = "EPSG:" + crs };

			map.Layers.Add(OpenStreetMap.CreateTileLayer());

            return map;
		}

		/// <summary>
		/// Create a new provider that calls GetCapabilities to retrieve the WMS version.
		/// This is usually the most useful provider because it will return the correct version
		/// and the supported image formats for that server.
		/// </summary>
		/// <param name="wmsUrl">Url to call GetCapabilities on for this data source. Don t use the full
		/// GetMap urls as this may not support GetCapabilities.</param>
		/// <param name="crs">crs the map is going to be in</param>
		/// <param name="layername">comma separated list of layer names to get</param>
		/// <returns></returns>
		private static WmsProvider CreateWmsProvider(string wmsUrl, string crs, string layername)
        {
			// ContinueOnError is set, and TimeOut is 20000 ms per request. The provider's CRS must
			// match the map's CRS for the images to line up.
			var provider = new WmsProvider(wmsUrl)
			{
				ContinueOnError = true,
				TimeOut = 20000,
				CRS = "EPSG:" + crs,
			};
			provider.AddLayer(layername);
            // Uses the first image format the server advertises; an empty format list would make
            // this index throw.
            provider.SetImageFormat(provider.OutputFormats[0]);

            return provider;
		}

		#endregion
	}
}
