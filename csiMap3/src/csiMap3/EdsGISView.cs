/*
 * Shows the objects of a csiComponent on a Mapsui WPF MapControl as two in-memory layers, one of
 * points and one of polylines. setComponent must be called before regen, which returns at once
 * while no component is set. regen first lets the component's main object draw through a
 * csiGisMode built on this view, then throws away the layers it added last time and builds new
 * ones from two object types. The two layer fields carry state from one regen call to the next, so
 * each call removes exactly what the previous one added before centring the map on the origin.
 */
using selbeZa;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.UI.Wpf;
using System;
using System.Collections.Generic;
using point3D = selbeZa.core.point3D;

namespace csiMap3
{
    class EdsGISView : IEdsGISView
    {
        /// <summary>
        /// Map that every layer built by regen is added to and removed from, and whose navigator
        /// regen moves.
        /// </summary>
        MapControl mapControl;
        /// <summary>
        /// Source of the main object and of the object lists read by regen; null until setComponent
        /// is called.
        /// </summary>
        csiComponent component;

        /// <summary>
        /// Set by regen to the origin (0,0) just before navigating.
        /// </summary>
        Point center;
        /// <summary>
        /// Point layer added by the last regen, kept so the next regen can remove it; null when
        /// that pass added none.
        /// </summary>
        MemoryLayer pozzettiLayer;
        /// <summary>
        /// Polyline layer from the last regen, kept and cleared under the same rule as
        /// pozzettiLayer.
        /// </summary>
        MemoryLayer collettoriLayer;

        public EdsGISView(MapControl mapControl)
        {
            this.mapControl = mapControl;
        }

        /// <summary>
        /// Only stores the reference; nothing is drawn until regen is called.
        /// </summary>
        public void setComponent(csiComponent component)
        {
            this.component = component;
        }

        public void ActivateView()
        {
            throw new NotImplementedException();
        }

        public void addLayer(string Name, csiColor color, int style, bool bOn)
        {
            throw new NotImplementedException();
        }

        public void addLine(point2D[] points)
        {
            throw new NotImplementedException();
        }

        public void addPoint(double x, double y)
        {
            throw new NotImplementedException();
        }

        public void addPolygon(point2D[] points)
        {
            throw new NotImplementedException();
        }

        public string changeLayer(string Name)
        {
            throw new NotImplementedException();
        }

        public void CloseView()
        {
            throw new NotImplementedException();
        }

        public void deleteCsiRef(csiComponent component)
        {
            throw new NotImplementedException();
        }

        public void editPolyline(int ot_type, int objID)
        {
            throw new NotImplementedException();
        }

        public void eraseLayers(string[] names)
        {
            throw new NotImplementedException();
        }

        public IEdsView getAssociateView()
        {
            throw new NotImplementedException();
        }

        public double[] getBoundingBox(bool bRel)
        {
            throw new NotImplementedException();
        }

        public csiGisMode getCsiGisMode()
        {
            throw new NotImplementedException();
        }

        public string getCsiObject()
        {
            throw new NotImplementedException();
        }

        public void getData(csiObject csiObj)
        {
            throw new NotImplementedException();
        }

        public void getData(csiOpenViewInfo obj)
        {
            throw new NotImplementedException();
        }

        public int getGisMode()
        {
            throw new NotImplementedException();
        }

        public csiObjectLink getLastObject()
        {
            throw new NotImplementedException();
        }

        public string[] getLayers(string filename)
        {
            throw new NotImplementedException();
        }

        public object getObjectDraw()
        {
            throw new NotImplementedException();
        }

        public point3D[] getObjectPolyline(string title)
        {
            throw new NotImplementedException();
        }

        public int getObjType()
        {
            throw new NotImplementedException();
        }

        public double[] getPoint(string label)
        {
            throw new NotImplementedException();
        }

        public double[] getRectangle(string label)
        {
            throw new NotImplementedException();
        }

        public double[] getRelativePoint(string label)
        {
            throw new NotImplementedException();
        }

        public bool getShowBackgroundObjects()
        {
            throw new NotImplementedException();
        }

        public int getTypeView()
        {
            throw new NotImplementedException();
        }

        public int getViewMode(int ot_type)
        {
            throw new NotImplementedException();
        }

        public bool isFrozenLayer(string Name)
        {
            throw new NotImplementedException();
        }

        public bool isOnLayer(string Name)
        {
            throw new NotImplementedException();
        }

        public double[] movePoint(double[] pt)
        {
            throw new NotImplementedException();
        }

        public bool onLayer(string Name, bool bOn)
        {
            throw new NotImplementedException();
        }

        public void OnSaveAsProject()
        {
            throw new NotImplementedException();
        }

        public void prompt(string description)
        {
            throw new NotImplementedException();
        }

        public void redraw()
        {
            throw new NotImplementedException();
        }

        public void RefreshView()
        {
            throw new NotImplementedException();
        }

        public void RefreshView(csiObject obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds the map content from scratch on each call, so repeated calls replace the layers
        /// instead of piling new ones on top of the old.
        /// </summary>
        public void regen()
        {
            // A null component or a null main object ends the call before any layer is touched, so
            // the map keeps whatever the last successful regen built.
            if (component == null) return;

            csiObject obj = component.getMainObject();
            if (obj == null) return;

            try
            {
                // The main object draws through a csiGisMode that wraps this view; an exception is
                // only logged with its message, and the method goes on to rebuild the layers
                // anyway.
                csiGisMode gisMode = new csiGisMode(this);
                obj.draw(gisMode);
            }
            catch (Exception e)
            {
                csiLogger.writeLineError(this.GetType().Name + ".editPolyline", e.Message);
            }


            // Points
            if (pozzettiLayer != null) mapControl.Map.Layers.Remove(pozzettiLayer);
            // Removing the old layers first keeps each layer name on the map at most once.
            if (collettoriLayer != null) mapControl.Map.Layers.Remove(collettoriLayer);
            // Fields are nulled before rebuilding so that, if a pass yields no features, the next
            // call does not try to remove layers that are already gone.
            pozzettiLayer = null;
            collettoriLayer = null;
            // Feature list that is cleared and refilled for each of the two object types in turn.
            List<Mapsui.Providers.Feature> features = new List<Mapsui.Providers.Feature>();

            // A null list skips the point layer entirely, leaving pozzettiLayer null.
            var objs = component.getObjects((int)selbeZa.objType.OT_BACK_POZZETTO_FOGNA);
            if (objs != null)
            {
                features.Clear();
                foreach (var item in objs)
                {
                    // Each pozzetto becomes one point feature at the coordinates from getX(0) and
                    // getY(0).
                    Mapsui.Providers.Feature feature = new Mapsui.Providers.Feature();
                    csiPozzettoFogna newObj = item as csiPozzettoFogna;

                    feature.Geometry = new Mapsui.Geometries.Point(newObj.getX(0), newObj.getY(0));
                    features.Add(feature);
                }

                // A layer is added only when at least one feature was built; with an empty object
                // list the field stays null.
                if (features.Count > 0)
                {
                    // Mapsui draws the layer only while the map resolution lies between MinVisible
                    // 0 and MaxVisible 18.
                    Mapsui.Layers.MemoryLayer layer = new Mapsui.Layers.MemoryLayer
                    {
                        Name = "Pozzetti",
                        DataSource = new MemoryProvider(features),
                        MaxVisible = 18,
                        MinVisible = 0
                    };
                    mapControl.Map.Layers.Add(layer);
                    pozzettiLayer = layer;
                }
            }

            // Polylines
            objs = component.getObjects((int)selbeZa.objType.OT_BACK_COLLETTORE_SCARICO);
            // Same pattern as the point layer, but each object yields a line instead of a point.
            if (objs != null)
            {
                features.Clear();
                foreach (var item in objs)
                {
                    Mapsui.Providers.Feature feature = new Mapsui.Providers.Feature();
                    csiCollettoreScarico newObj = item as csiCollettoreScarico;
                    List<Mapsui.Geometries.Point> pl = new List<Point>();

                    // loadCoords(0) is stored back on the object's coords before it is read here.
                    newObj.coords = newObj.loadCoords(0);
                    // A LineString needs at least two points, so an object with null coordinates
                    // or a single coordinate is left out; for example, a collettore with one
                    // coordinate gives no feature, and if every object is skipped no layer is
                    // added.
                    if (newObj.coords == null || newObj.coords.Length < 2) continue;
                    // Only x and y are kept, so the line is drawn flat.
                    foreach (var pt in newObj.coords) pl.Add(new Point(pt.x, pt.y));

                    feature.Geometry = new Mapsui.Geometries.LineString(pl);
                    features.Add(feature);
                }

                // Added only when some collettore had two or more coordinates.
                if (features.Count > 0)
                {
                    Mapsui.Layers.MemoryLayer layer = new Mapsui.Layers.MemoryLayer
                    {
                        Name = "Collettori",
                        DataSource = new MemoryProvider(features),
                        MaxVisible = 18,
                        MinVisible = 0
                    };
                    mapControl.Map.Layers.Add(layer);
                    collettoriLayer = layer;
                }
            }

            // The centre is always the origin, no matter where the features lie.
            center = new Mapsui.Geometries.Point(0, 0);
            // Passes 13 along with the origin, so every regen resets the view to the same
            // position.
            mapControl.Navigator.NavigateTo(center, 13);

        }

        public void removeLink(int ot_type, int objID)
        {
            throw new NotImplementedException();
        }

        public csiObjectLink selectLinkObject(string title)
        {
            throw new NotImplementedException();
        }

        public csiObjectLink[] selectLinkObjects(string title)
        {
            throw new NotImplementedException();
        }

        public bool selectObject(int ot_type, int objID)
        {
            throw new NotImplementedException();
        }

        public point3D[] selectObjectPolyline(string title, bool bDelete)
        {
            throw new NotImplementedException();
        }

        public void setCsiObject(string parameters)
        {
            throw new NotImplementedException();
        }

        public void setData(csiObject csiObj)
        {
            throw new NotImplementedException();
        }

        public void setLink(int ot_type, int objID)
        {
            throw new NotImplementedException();
        }

        public void setLink(string link)
        {
            throw new NotImplementedException();
        }

        public void setLinkModel(int model)
        {
            throw new NotImplementedException();
        }

        public void setViewMode(int ot_type, int mode)
        {
            throw new NotImplementedException();
        }

        public void zoomAll()
        {
            throw new NotImplementedException();
        }
    }
}
