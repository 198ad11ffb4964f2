/*
 * Wraps one ArcMap map together with the application context and gives callers a single place to
 * work with that map. It reads and changes view settings (units, scale, extent and center), draws
 * or flashes geometries straight onto the screen, and manages graphic elements in the view's
 * graphics container. It also finds, adds and removes layers in nested group-layer trees, and
 * changes feature selections. Every member reads the Map property when it runs, so after UpdateMap
 * swaps the map they all act on the new one. m_appContext supplies the document, command items and
 * editor. The selection methods compare selection counts before and after each change and raise
 * the map's SelectionChanged event only when the count moved. Flashing single features is handed
 * to the nested FeatureFlasher.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Common
{
    public partial class MapContext
    {
        #region Constants

        /// <summary>
        /// ProgID of the ArcMap command that ClearMapSelection looks up through the application
        /// context and runs.
        /// </summary>
        public const string CLEAR_SELECTION_COMMAND_PROG_ID = "esriArcMapUI.ClearSelectionCommand";

        #endregion

        #region Fields

        /// <summary>
        /// Source of the MxDocument, command items and Editor used by Refresh, ClearMapSelection,
        /// RefreshTocSelectionView and CanEditLayerViaEditor; it is assigned once in the
        /// constructor.
        /// </summary>
        private readonly ApplicationContext m_appContext;

        #endregion

        #region Constructors

        /// <summary>
        /// Both arguments are required, and each null argument raises an ArgumentNullException that
        /// names it.
        /// </summary>
        public MapContext(ApplicationContext applicationContext, IMap map)
        {
            if (applicationContext == null)
            {
                throw new ArgumentNullException("applicationContext");
            }
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }
            m_appContext = applicationContext;
            Map = map;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every member reads Map at call time, so from the next call on they use the new map.
        /// FeatureFlasher instances hold this MapContext rather than the map, so they follow the
        /// change too.
        /// </summary>
        internal void UpdateMap(IMap map)
        {
            Map = map;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only the constructor and UpdateMap assign this property.
        /// </summary>
        public IMap Map { get; private set; }

        /// <summary>
        /// Casts the same map object to IActiveView; a map that does not implement that interface
        /// raises InvalidCastException here and in every member that goes through ActiveView.
        /// </summary>
        public IActiveView ActiveView
        {
            get { return (IActiveView)Map; }
        }

        /// <summary>
        /// Enum.IsDefined rejects integers cast to esriUnits that match no member, so a value such
        /// as (esriUnits)999 throws an ArgumentException without a message and leaves the map
        /// unchanged.
        /// </summary>
        public esriUnits DistanceUnits
        {
            get { return Map.DistanceUnits; }
            set
            {
                if (!Enum.IsDefined(typeof(esriUnits), value))
                {
                    throw new ArgumentException();
                }
                Map.DistanceUnits = value;
            }
        }

        /// <summary>
        /// These are the map's own coordinate units. DrawGeometries, GetMapPointFromMouseCoord and
        /// GetMouseCoordFromMapPoint compare them with meters to decide whether coordinates in an
        /// unknown coordinate system need rescaling.
        /// </summary>
        public esriUnits Units
        {
            get { return Map.MapUnits; }
            set
            {
                if (!Enum.IsDefined(typeof(esriUnits), value))
                {
                    throw new ArgumentException();
                }
                Map.MapUnits = value;
            }
        }

        /// <summary>
        /// Passes the value straight to the map with no range check.
        /// </summary>
        public double Scale
        {
            get { return Map.MapScale; }
            set { Map.MapScale = value; }
        }

        /// <summary>
        /// Passes the value straight to the map with no range check.
        /// </summary>
        public double ReferenceScale
        {
            get { return Map.ReferenceScale; }
            set { Map.ReferenceScale = value; }
        }

        /// <summary>
        /// The view's visible envelope. The setter rejects null and empty envelopes before handing
        /// them to the view; SetMapExtent and MapLocation both apply their results through this
        /// setter.
        /// </summary>
        public IEnvelope Extent
        {
            get { return ActiveView.Extent; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (value.IsEmpty)
                {
                    throw new ArgumentException();
                }
                ActiveView.Extent = value;
            }
        }

        /// <summary>
        /// The getter returns the center of the current extent. The setter keeps the current
        /// extent's size and recenters it on the given point, so the scale does not change.
        /// </summary>
        public IPoint MapLocation
        {
            get { return GeometryUtils.GetCenterPoint(Extent); }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (value.IsEmpty)
                {
                    throw new ArgumentException();
                }
                // The envelope is recentered and then written back through the Extent setter, so
                // the new center only takes effect through that assignment and also passes its
                // null and empty checks.
                IEnvelope extent = Extent;
                // The point is copied before projection, so the caller's instance is never handed
                // to Project; the result is in the map's spatial reference, the same frame the
                // extent uses.
                IPoint newMapLocation = GeometryUtils.Project(GeometryUtils.CreateCopy(value), Map.SpatialReference);
                extent.CenterAt(newMapLocation);
                Extent = extent;
            }
        }

        #endregion

        /// <summary>
        /// Enlarges the given envelope by zoneBorderPercentage of its width and height, split
        /// evenly between both sides, then shows it. Example: width 200 and height 80 with 10
        /// percent gives corrections of 20 and 8, so XMin drops by 10, XMax rises by 10, and YMin
        /// and YMax move by 4, giving 220 by 88. The caller's envelope object is modified. A
        /// negative percentage shrinks it. Zero leaves it as is.
        /// </summary>
        public void SetMapExtent(IEnvelope extent, int zoneBorderPercentage)
        {
            if (extent == null)
            {
                throw new ArgumentNullException("extent");
            }
            if (extent.IsEmpty)
            {
                throw new ArgumentException("Extent cannot be empty", "extent");
            }
            // Width is a double, so the product is computed in floating point and a small
            // percentage of a narrow extent is not truncated to zero.
            double extentCorrection = extent.Width * zoneBorderPercentage / 100;
            extent.XMin -= extentCorrection / 2;
            extent.XMax += extentCorrection / 2;
            // Height is read after the X bounds change; those changes do not affect height, so
            // both axes use their original size.
            extentCorrection = extent.Height * zoneBorderPercentage / 100;
            extent.YMin -= extentCorrection / 2;
            extent.YMax += extentCorrection / 2;
            Extent = extent;
        }

        /// <summary>
        /// Centers the view on the middle of the geometry's envelope at the current scale. If the
        /// geometry returns no envelope, the view is left unchanged.
        /// </summary>
        public void SetMapLocation(IGeometry geometry)
        {
            if (geometry == null)
            {
                throw new ArgumentNullException("geometry");
            }
            IEnvelope extent = geometry.Envelope;
            if (extent != null)
            {
                MapLocation = GeometryUtils.GetCenterPoint(extent);
            }
        }

        /// <summary>
        /// Centers the view on the first feature that the filter returns. The cursor is disposed
        /// before the view moves. No match, or a feature with a null or empty shape, leaves the
        /// view unchanged.
        /// </summary>
        public void SetMapLocation(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            if (featureClass == null)
            {
                throw new ArgumentNullException("featureClass");
            }
            IGeometry geometry = null;
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureClass, queryFilter, true))
            {
                if (cursor.GetNext())
                {
                    // ShapeCopy gives an independent geometry, so it stays usable after the cursor
                    // and its feature are released at the end of the using block.
                    geometry = cursor.CurrentFeature.ShapeCopy;
                }
            }
            if (!GeometryUtils.IsNullOrEmpty(geometry))
            {
                SetMapLocation(geometry);
            }
        }

        /// <summary>
        /// Builds one envelope covering the qualifying valid feature layers that have a feature
        /// class, then projects it into the map's spatial reference. A layer counts only if its
        /// extent has positive width and height, its spatial reference has a non-empty domain
        /// envelope, and the extent doubled about its center still fits inside that domain. If no
        /// layer qualifies, result stays null and null is what is passed to GeometryUtils.Project.
        /// </summary>
        public IEnvelope CalculateFullEnvelope()
        {
            IEnvelope result = null;
            IEnumerable<IFeatureLayer> cursor = GetLayers(ArcMapLayerType.GeoFeatureLayer).OfType<IFeatureLayer>().Where(
                featureLayer => featureLayer.Valid && featureLayer.FeatureClass != null);
            foreach (IFeatureLayer featureLayer in cursor) {
                IFeatureClass featureClass = featureLayer.FeatureClass;
                // The extent comes from the feature class as a geodataset, not from the layer, so
                // any layer definition or visibility settings are not applied.
                IEnvelope extent = ((IGeoDataset)featureClass).Extent;
                IEnvelope domain = GeometryUtils.GetDomainEnvelope(extent.SpatialReference);
                if (!GeometryUtils.IsNullOrEmpty(extent) && extent.Width > 0 && extent.Height > 0)
                {
                    if (!GeometryUtils.IsNullOrEmpty(domain) && domain.Width > 0 && domain.Height > 0)
                    {
                        IEnvelope widenedExtent = GeometryUtils.CreateCopy(extent);
                        // With asRatio true, width and height are multiplied by 2 about the
                        // center. For example, a 100 by 50 extent centered at (500, 500) becomes
                        // 200 by 100 spanning 400 to 600 on X, and the domain must hold all of
                        // that, so extents closer than half their size to a domain edge are
                        // skipped.
                        widenedExtent.Expand(2, 2, true);
                        if (((IRelationalOperator)domain).Contains(widenedExtent))
                        {
                            if (result != null)
                            {
                                // Each later extent is projected to the spatial reference of the
                                // first qualifying extent before the union, so every member of the
                                // union shares one frame.
                                GeometryUtils.Project(extent, result.SpatialReference);
                                result.Union(extent);
                            } else
                            {
                                result = extent;
                            }
                        }
                    }
                }
            }
            // The unioned envelope is still in the first qualifying layer's spatial reference;
            // this converts it to the map's spatial reference for use with Extent or SetMapExtent.
            return GeometryUtils.Project(result, Map.SpatialReference);
        }

        /// <summary>
        /// Raises SelectionChanged through the map's ISelectionEvents interface. The selection
        /// helpers below call it after a change in selection count; ClearSelection calls it
        /// unconditionally.
        /// </summary>
        public void FireSelectionChangedEvent()
        {
            ((ISelectionEvents)Map).SelectionChanged();
        }

        /// <summary>
        /// Wraps the geometry in a one-element array so it takes the same path as DrawGeometries.
        /// </summary>
        public void DrawGeometry(IGeometry geometry, ISymbol symbol)
        {
            if (geometry == null)
            {
                throw new ArgumentNullException("geometry");
            }
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }
            var geomsArr = new[] { geometry };
            DrawGeometries(geomsArr, symbol);
        }

        /// <summary>
        /// Draws onto the window's device context with no screen cache, so the shapes are temporary
        /// and are not stored in any display cache. The symbol is set once and used for every
        /// geometry. A null entry in the sequence throws when its SpatialReference is read.
        /// </summary>
        public void DrawGeometries(IEnumerable<IGeometry> geometries, ISymbol symbol)
        {
            if (geometries == null)
            {
                throw new ArgumentNullException("geometries");
            }
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }
            // The cast to IScreenDisplay2 throws if the view's display does not implement it.
            IScreenDisplay2 screenDisplay = (IScreenDisplay2)ActiveView.ScreenDisplay;
            screenDisplay.StartDrawing(screenDisplay.WindowDC, (short)esriScreenCache.esriNoScreenCache);
            screenDisplay.SetSymbol(symbol);
            foreach (IGeometry geom in geometries)
            {
                IGeometry drawnGeometry = geom;
                // For an unknown coordinate system, when the map units are not meters, a copy of
                // the geometry is scaled about the origin by the reciprocal of
                // CommonUtils.ConvertUnit(1, Units, esriMeters). For example, if that call returns
                // 0.5, the coordinates are doubled. The caller's geometry is not changed.
                // GetMapPointFromMouseCoord applies the opposite factor.
                if (drawnGeometry.SpatialReference is IUnknownCoordinateSystem && Units != esriUnits.esriMeters)
                {
                    drawnGeometry = GeometryUtils.CreateCopy(drawnGeometry);
                    // Значения координат геометрии необходимо отобразить так, будто карта в метрах (так, как задумал разработчик).
                    double factor = 1 / CommonUtils.ConvertUnit(1, Units, esriUnits.esriMeters);
                    ((ITransform2D)drawnGeometry).Scale(GeometryUtils.CreatePoint(0, 0, drawnGeometry.SpatialReference), factor, factor);
                }
                // Only envelopes, multipoints, points, polygons and polylines are drawn; any other
                // geometry type, such as a bag, is skipped without an error.
                switch (drawnGeometry.GeometryType)
                {
                    case esriGeometryType.esriGeometryEnvelope:
                        screenDisplay.DrawRectangle((IEnvelope)drawnGeometry);
                        break;
                    case esriGeometryType.esriGeometryMultipoint:
                        screenDisplay.DrawMultipoint(drawnGeometry);
                        break;
                    case esriGeometryType.esriGeometryPoint:
                        screenDisplay.DrawPoint(drawnGeometry);
                        break;
                    case esriGeometryType.esriGeometryPolygon:
                        screenDisplay.DrawPolygon(drawnGeometry);
                        break;
                    case esriGeometryType.esriGeometryPolyline:
                        screenDisplay.DrawPolyline(drawnGeometry);
                        break;
                }
            }
            // Pairs with StartDrawing above and ends the drawing session on the window.
            screenDisplay.FinishDrawing();
        }

        /// <summary>
        /// The element is added to the active view's graphics container; zOrder is passed through
        /// unchanged.
        /// </summary>
        public void AddElement(IElement element, int zOrder)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            ActiveView.GraphicsContainer.AddElement(element, zOrder);
        }

        /// <summary>
        /// Walks the sequence once and gathers its non-null elements into one ElementCollection,
        /// then adds them with a single container call at the given zOrder. An empty sequence, or
        /// one holding only nulls, leaves the container untouched and never reads
        /// ActiveView.GraphicsContainer for an empty sequence.
        /// </summary>
        public void AddElements(IEnumerable<IElement> elements, int zOrder)
        {
            if (elements == null)
            {
                throw new ArgumentNullException("elements");
            }
            using (IEnumerator<IElement> en = elements.GetEnumerator())
            {
                if (en.MoveNext())
                {
                    IGraphicsContainer graphicsContainer = ActiveView.GraphicsContainer;
                    IElementCollection elementCollection = new ElementCollection();
                    do
                    {
                        IElement element = en.Current;
                        if (element != null)
                        {
                            elementCollection.Add(element, -1);
                        }
                    } while (en.MoveNext());
                    if (elementCollection.Count > 0)
                    {
                        graphicsContainer.AddElements(elementCollection, zOrder);
                    }
                }
            }
        }

        /// <summary>
        /// Tells the container that an element already in it has changed so that it is redrawn.
        /// </summary>
        public void UpdateElement(IElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            ActiveView.GraphicsContainer.UpdateElement(element);
        }

        /// <summary>
        /// Removes one element from the active view's graphics container.
        /// </summary>
        public void DeleteElement(IElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            ActiveView.GraphicsContainer.DeleteElement(element);
        }

        /// <summary>
        /// Removes every graphic element from the active view's container, whatever its type;
        /// DeleteAllElements(string) limits the removal to one type.
        /// </summary>
        public void DeleteAllElements()
        {
            ActiveView.GraphicsContainer.DeleteAllElements();
        }

        /// <summary>
        /// A lazy iterator: Reset and Next run only as the result is enumerated, not when the
        /// method is called. The walk uses the container's own cursor, so two enumerations at once,
        /// or changing the container mid-walk, disturb each other. Enumeration ends at the first
        /// null that Next returns.
        /// </summary>
        public IEnumerable<IElement> GetElements()
        {
            IGraphicsContainer container = ActiveView.GraphicsContainer;
            container.Reset();
            IElement element;
            while ((element = container.Next()) != null)
            {
                yield return element;
            }
        }

        /// <summary>
        /// Any stops after the first element, so the container is not fully walked when elements
        /// exist.
        /// </summary>
        public bool ExistElements()
        {
            return GetElements().Any();
        }

        /// <summary>
        /// Only elements that implement IElementProperties are compared. Type is matched with
        /// ordinal, case-sensitive string equality, so a null type matches only elements whose Type
        /// is null.
        /// </summary>
        public bool ExistElements(string type)
        {
            return GetElements().OfType<IElementProperties>().Any(elementProperties => elementProperties.Type == type);
        }

        /// <summary>
        /// Counts by walking the whole container through GetElements.
        /// </summary>
        public int GetElementCount()
        {
            return GetElements().Count();
        }

        /// <summary>
        /// Counts elements whose IElementProperties.Type equals the given string exactly; elements
        /// that do not implement IElementProperties are not counted.
        /// </summary>
        public int GetElementCount(string type)
        {
            int result =
                GetElements().OfType<IElementProperties>().Count(
                    elementProperties => elementProperties.Type == type);
            return result;
        }

        /// <summary>
        /// Deletes every element whose IElementProperties.Type equals the given string.
        /// </summary>
        public void DeleteAllElements(string type)
        {
            // ToArray finishes the container's Reset/Next walk before any deletion, so the
            // deletions do not run while that cursor is still moving.
            IElement[] elements =
                GetElements().OfType<IElementProperties>().Where(
                    elementProperties => elementProperties.Type == type).Select(
                        elementProperties => (IElement)elementProperties).ToArray();
            IGraphicsContainer graphicsContainer = ActiveView.GraphicsContainer;
            for (int i = 0; i < elements.Length; i++)
            {
                graphicsContainer.DeleteElement(elements[i]);
            }
        }

        /// <summary>
        /// Converts window pixel coordinates to a map point and tags it with the map's spatial
        /// reference. For an unknown coordinate system with non-meter map units, the point is then
        /// scaled about the origin by CommonUtils.ConvertUnit(1, Units, esriMeters). For example,
        /// with a factor of 0.5, a map point of (100, 40) becomes (50, 20). DrawGeometries and
        /// GetMouseCoordFromMapPoint apply the reciprocal, so the two conversions round-trip.
        /// </summary>
        public IPoint GetMapPointFromMouseCoord(int x, int y)
        {
            IPoint result = ActiveView.ScreenDisplay.DisplayTransformation.ToMapPoint(x, y);
            result.SpatialReference = Map.SpatialReference;
            if (result.SpatialReference != null && result.SpatialReference is IUnknownCoordinateSystem && Units != esriUnits.esriMeters)
            {
                // Значения координат геометрии необходимо преобразовать к масштабу, в котором работает разработчик.
                double factor = CommonUtils.ConvertUnit(1, Units, esriUnits.esriMeters);
                ((ITransform2D)result).Scale(GeometryUtils.CreatePoint(0, 0, result.SpatialReference), factor, factor);
            }
            return result;
        }

        /// <summary>
        /// The reverse of GetMapPointFromMouseCoord. A copy of the point is projected into the
        /// map's spatial reference, the unit scaling is undone, and then the display transformation
        /// turns it into pixel coordinates. With a factor of 0.5, (50, 20) is scaled to (100, 40)
        /// before conversion. The caller's point is not modified.
        /// </summary>
        public System.Drawing.Point GetMouseCoordFromMapPoint(IPoint point)
        {
            if (point == null)
            {
                throw new ArgumentNullException("point");
            }
            point = GeometryUtils.Project(GeometryUtils.CreateCopy(point), Map.SpatialReference);
            if (point.SpatialReference != null && point.SpatialReference is IUnknownCoordinateSystem && Units != esriUnits.esriMeters)
            {
                // Значения координат геометрии необходимо преобразовать к масштабу, в котором работает разработчик.
                double factor = 1 / CommonUtils.ConvertUnit(1, Units, esriUnits.esriMeters);
                ((ITransform2D)point).Scale(GeometryUtils.CreatePoint(0, 0, point.SpatialReference), factor, factor);
            }
            int x, y;
            ActiveView.ScreenDisplay.DisplayTransformation.FromMapPoint(point, out x, out y);
            return new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// Refreshes the map's automatic cache only when auto-caching is active; otherwise it does
        /// nothing.
        /// </summary>
        public void UpdateMapCacheIfRequired()
        {
            IMapCache mapCache = (IMapCache)Map;
            if (mapCache.AutoCacheActive)
            {
                mapCache.RefreshAutoCache();
            }
        }

        /// <summary>
        /// Passes a null region to the overload below.
        /// </summary>
        public void UpdateScreen()
        {
            UpdateScreen((IEnvelope)null);
        }

        /// <summary>
        /// Invalidates the region without erasing and without touching the screen caches, forces
        /// the window to repaint at once with UpdateWindow, and then validates all screen caches. A
        /// display that is not IScreenDisplay2 makes the cast throw, while a null display skips the
        /// update.
        /// </summary>
        public void UpdateScreen(IEnvelope region)
        {
            IScreenDisplay2 screenDisplay = (IScreenDisplay2)ActiveView.ScreenDisplay;
            if (screenDisplay != null)
            {
                screenDisplay.Invalidate(region, false, (short)esriScreenCache.esriNoScreenCache);
                screenDisplay.UpdateWindow();
                screenDisplay.Validate((short)esriScreenCache.esriAllScreenCaches);
            }
        }

        /// <summary>
        /// Обновление всей карты.
        /// </summary>
        public void Refresh()
        {
            // Redraws all layers including the selection phase, which also lets the selection
            // cleanup in the four-argument overload run.
            Refresh(null, true);
        }

        /// <summary>
        /// Обновление одного слоя.
        /// </summary>
        public void Refresh(ILayer layer)
        {
            // Redraws only the given layer, including its selection phase.
            Refresh(layer, true);
        }

        /// <summary>
        /// Chooses the draw phases: geography alone, or geography together with the geographic
        /// selection when withSelection is true.
        /// </summary>
        public void Refresh(ILayer layer, bool withSelection)
        {
            if (!withSelection)
            {
                Refresh(layer, esriViewDrawPhase.esriViewGeography);
            } else
            {
                Refresh(layer, esriViewDrawPhase.esriViewGeography | esriViewDrawPhase.esriViewGeoSelection);
            }
        }

        /// <summary>
        /// Requests a partial redraw of the given phases over the current extent, limited to the
        /// layer, or all layers when it is null. When every layer was refreshed with the selection
        /// phase, every map in the document is checked. If any feature layer in any map still has a
        /// non-empty selection set, the method returns. Otherwise ClearMapSelection runs the ArcMap
        /// clear-selection command.
        /// </summary>
        public void Refresh(ILayer layer, esriViewDrawPhase type)
        {
            ActiveView.PartialRefresh(type, layer, Extent);
            // Сброс выделения, если нету слоев, на которых это выделение осталось бы.
            if (layer == null && (type & esriViewDrawPhase.esriViewGeoSelection) == esriViewDrawPhase.esriViewGeoSelection)
            {
                // Any exception from the document, layer enumeration or command is swallowed, so a
                // failure here never undoes or interrupts the redraw already requested.
                try
                {
                    IMxDocument mxDocument = m_appContext.MxDocument;
                    if (mxDocument != null)
                    {
                        IMaps maps = mxDocument.Maps;
                        for (int i = 0; i < maps.Count; i++)
                        {
                            IMap map = maps[i];
                            bool existSelection = CartoUtils.GetLayers(map, ArcMapLayerType.GeoFeatureLayer).OfType<IFeatureSelection>().Any(featureSelection => featureSelection.SelectionSet != null && featureSelection.SelectionSet.Count > 0);
                            if (existSelection)
                            {
                                // Returns from the whole method, so a single selected feature in
                                // any map is enough to skip ClearMapSelection.
                                return;
                            }
                        }
                        ClearMapSelection();
                    }
                } catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Очищение выделения на карте.
        /// </summary>
        public void ClearMapSelection()
        {
            // Выделенными могут быть только векторные слои.
            // Нельзя выполнить команду Map.ClearSelection(), потому что нету обработки события, которое требуется.
            // Очистка выделения используя SelectionSet треблует обработки объектов для каждого слоя, поэтому применяется команда, предлагаемая ArcGIS Engine.
            ICommandItem commandItem = m_appContext.GetCommandItem(CLEAR_SELECTION_COMMAND_PROG_ID);
            // If the application has no such command item, the selection is left as it is and no
            // error is raised.
            if (commandItem != null)
            {
                commandItem.Execute();
            }
        }

        /// <summary>
        /// Обновление TOC.
        /// </summary>
        public void RefreshTocSelectionView(ILayer layer)
        {
            // Without an open document nothing happens; otherwise the layer argument goes
            // unchanged to the contents view's Refresh.
            IMxDocument mxDocument = m_appContext.MxDocument;
            if (mxDocument != null)
            {
                // Обновление TOCSelectionView только при выбранном режиме List By Selection.
                var tocSelectionView = mxDocument.CurrentContentsView as TOCSelectionView;
                if (tocSelectionView != null)
                {
                    ((IContentsView)tocSelectionView).Refresh(layer);
                }
            }
        }

        /// <summary>
        /// Briefly highlights a geometry directly on the window: points and multipoints as 12-point
        /// green circles with black outlines, polylines as 4-point green lines, and polygons with a
        /// green fill and 2-point black outline. Members of a geometry bag are drawn the same way.
        /// It then waits interval milliseconds and invalidates the drawn area so the next redraw
        /// paints over the highlight. An empty geometry, or an interval of zero or less, throws
        /// before drawing starts.
        /// </summary>
        public void FlashGeometry(IGeometry geometry, int interval)
        {
            if (geometry == null)
            {
                throw new ArgumentNullException("geometry");
            }
            if (geometry.IsEmpty)
            {
                throw new ArgumentException("Geometry cannot be empty", "geometry");
            }
            if (interval <= 0)
            {
                throw new ArgumentOutOfRangeException("interval");
            }
            IScreenDisplay screenDisplay = ActiveView.ScreenDisplay;
            // Colors are converted once to RGB integers and shared by every symbol created below.
            int fillRgbColor = GraphicalUtils.GetRGBColor(Color.Green), lineRgbColor = GraphicalUtils.GetRGBColor(Color.Black);
            screenDisplay.StartDrawing(screenDisplay.WindowDC, (short)esriScreenCache.esriNoScreenCache);
            try
            {
                IEnvelope cacheRegion = geometry.Envelope;
                // Padding in map units for the invalidated area. It stays 1 for types not handled
                // below, such as an envelope, which is not drawn at all.
                double cacheOffset = 1;
                esriGeometryType geomType = geometry.GeometryType;
                switch (geomType)
                {
                    case esriGeometryType.esriGeometryPoint:
                        ISymbol pointSymbol =
                            GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, 12,
                                fillRgbColor, lineRgbColor, 1);
                        screenDisplay.SetSymbol(pointSymbol);
                        screenDisplay.DrawPoint(geometry);
                        // FromPoints converts 13 printer's points into a map distance at the
                        // current display scale, giving room around the 12-point marker.
                        cacheOffset = screenDisplay.DisplayTransformation.FromPoints(13);
                        break;
                    case esriGeometryType.esriGeometryMultipoint:
                        ISymbol multipointSymbol =
                            GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, 12,
                                fillRgbColor, lineRgbColor, 1);
                        screenDisplay.SetSymbol(multipointSymbol);
                        screenDisplay.DrawMultipoint(geometry);
                        cacheOffset = screenDisplay.DisplayTransformation.FromPoints(13);
                        break;
                    case esriGeometryType.esriGeometryPolyline:
                        ISymbol lineSymbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 4, fillRgbColor);
                        screenDisplay.SetSymbol(lineSymbol);
                        screenDisplay.DrawPolyline(geometry);
                        // The padding matches the 4-point line width.
                        cacheOffset = screenDisplay.DisplayTransformation.FromPoints(4);
                        break;
                    case esriGeometryType.esriGeometryPolygon:
                        ISymbol outlineSymbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 2, lineRgbColor);
                        ISymbol fillSymbol = GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSSolid, fillRgbColor, outlineSymbol);
                        screenDisplay.SetSymbol(fillSymbol);
                        screenDisplay.DrawPolygon(geometry);
                        // The padding matches the 2-point outline width.
                        cacheOffset = screenDisplay.DisplayTransformation.FromPoints(2);
                        break;
                    // Each member symbol is created at most once and reused for later members of
                    // the same kind. Null, empty, nested-bag or other members are skipped. The
                    // padding becomes the largest needed by any member drawn, for example 13
                    // points once any point is present.
                    case esriGeometryType.esriGeometryBag:
                        ISymbol memberPointSymbol = null, memberLineSymbol = null, drawingFillSymbol = null;
                        IGeometryCollection geomCollection = (IGeometryCollection)geometry;
                        for (int i = 0; i < geomCollection.GeometryCount; i++)
                        {
                            IGeometry memberGeometry = geomCollection.get_Geometry(i);
                            if (!GeometryUtils.IsNullOrEmpty(memberGeometry))
                            {
                                switch (memberGeometry.GeometryType)
                                {
                                    case esriGeometryType.esriGeometryPoint:
                                        if (memberPointSymbol == null)
                                        {
                                            memberPointSymbol = GraphicalUtils.CreateSimpleMarkerSymbol(
                                                esriSimpleMarkerStyle.esriSMSCircle, 12, fillRgbColor, lineRgbColor, 1);
                                        }
                                        screenDisplay.SetSymbol(memberPointSymbol);
                                        screenDisplay.DrawPoint(memberGeometry);
                                        cacheOffset = Math.Max(cacheOffset,
                                            screenDisplay.DisplayTransformation.FromPoints(13));
                                        break;
                                    case esriGeometryType.esriGeometryMultipoint:
                                        if (memberPointSymbol == null)
                                        {
                                            memberPointSymbol = GraphicalUtils.CreateSimpleMarkerSymbol(
                                                esriSimpleMarkerStyle.esriSMSCircle, 12, fillRgbColor, lineRgbColor, 1);
                                        }
                                        screenDisplay.SetSymbol(memberPointSymbol);
                                        screenDisplay.DrawMultipoint(memberGeometry);
                                        cacheOffset = Math.Max(cacheOffset,
                                            screenDisplay.DisplayTransformation.FromPoints(13));
                                        break;
                                    case esriGeometryType.esriGeometryPolyline:
                                        if (memberLineSymbol == null)
                                        {
                                            memberLineSymbol = GraphicalUtils.CreateSimpleLineSymbol(
                                                esriSimpleLineStyle.esriSLSSolid, 4, fillRgbColor);
                                        }
                                        screenDisplay.SetSymbol(memberLineSymbol);
                                        screenDisplay.DrawPolyline(memberGeometry);
                                        cacheOffset = Math.Max(cacheOffset,
                                            screenDisplay.DisplayTransformation.FromPoints(4));
                                        break;
                                    case esriGeometryType.esriGeometryPolygon:
                                        if (drawingFillSymbol == null)
                                        {
                                            ISymbol bagLineSymbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 2, lineRgbColor);
                                            drawingFillSymbol = GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSSolid, fillRgbColor, bagLineSymbol);
                                        }
                                        screenDisplay.SetSymbol(drawingFillSymbol);
                                        screenDisplay.DrawPolygon(memberGeometry);
                                        cacheOffset = Math.Max(cacheOffset,
                                            screenDisplay.DisplayTransformation.FromPoints(2));
                                        break;
                                }
                            }
                        }
                        break;
                }
                // Blocks the calling thread for the whole interval; this is how long the highlight
                // stays on screen before it is invalidated.
                Thread.Sleep(interval);
                // With asRatio false, cacheOffset is added as a map distance rather than used as a
                // multiplier, so the symbol's width around the geometry's edges is included.
                cacheRegion.Expand(cacheOffset, cacheOffset, false);
                // Invalidates with erase set to true, using the display's active cache, so the
                // highlighted area is repainted.
                screenDisplay.Invalidate(cacheRegion, true, screenDisplay.ActiveCache);
            } catch (Exception)
            {
                /* there was an issue when trying to flash.  Rather than just die, we'll 
                 * fall through and try to finish the drawing. :) 
                 */
            }
            // This sits outside the try block, so the drawing session started above is ended even
            // when symbol creation or drawing throws.
            screenDisplay.FinishDrawing();
        }

        /// <summary>
        /// Checks that the layer is valid and the feature not null, then flashes the feature at
        /// once through a FeatureFlasher bound to this context and layer.
        /// </summary>
        public void FlashFeature(IFeatureLayer featureLayer, IFeature feature)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            if (!featureLayer.Valid)
            {
                throw new ArgumentException("Invalid layer", "featureLayer");
            }
            if (feature == null)
            {
                throw new ArgumentNullException("feature");
            }
            var flasher = new FeatureFlasher(this) { FeatureLayer = featureLayer };
            flasher.Flash(feature);
        }

        /// <summary>
        /// Uses the private overload with zoom off and a zero border percentage.
        /// </summary>
        public void FindAndFlashFeature(IFeatureLayer featureLayer, IFeature feature)
        {
            FindAndFlashFeature(featureLayer, feature, false, 0);
        }

        /// <summary>
        /// Copies the zoom flag and border percentage onto a new FeatureFlasher for the layer and
        /// hands the feature to its FindAndFlash. No arguments are checked here.
        /// </summary>
        private void FindAndFlashFeature(IFeatureLayer featureLayer, IFeature feature, bool zoom,
            double zoneBorderPercentage)
        {
            var flasher = new FeatureFlasher(this)
            {
                FeatureLayer = featureLayer,
                Zoom = zoom,
                BorderPercentage = zoneBorderPercentage
            };
            flasher.FindAndFlash(feature);
        }

        /// <summary>
        /// Delegates to CartoUtils for this context's current map.
        /// </summary>
        public IEnumLayer GetLayerCursor(ArcMapLayerType layerType)
        {
            return CartoUtils.GetLayerCursor(Map, layerType);
        }

        /// <summary>
        /// Used by every name-based lookup below without group context, so they search in the order
        /// CartoUtils.GetLayers returns.
        /// </summary>
        public IEnumerable<ILayer> GetLayers(ArcMapLayerType layerType)
        {
            return CartoUtils.GetLayers(Map, layerType);
        }

        /// <summary>
        /// Asks the application's editor, cast to IEditLayers, whether the layer can be edited; a
        /// null layer throws first.
        /// </summary>
        public bool CanEditLayerViaEditor(IFeatureLayer featureLayer)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            return ((IEditLayers)m_appContext.Editor).IsEditable(featureLayer);
        }

        /// <summary>
        /// Delegates to CartoUtils for the current map, passing on the workspace to exclude.
        /// </summary>
        public IList<IWorkspace> GetWorkspaces(IWorkspace workspaceToExclude)
        {
            return CartoUtils.GetWorkspaces(Map, workspaceToExclude);
        }

        /// <summary>
        /// True when CartoUtils finds no layer of type GeoFeatureLayer; layers of other
        /// ArcMapLayerType kinds do not make the map count as non-empty.
        /// </summary>
        public bool IsMapEmpty()
        {
            bool result = GetLayers(ArcMapLayerType.GeoFeatureLayer).Any();
            return !result;
        }

        /// <summary>
        /// Returns the first layer whose Name equals the argument exactly, in GetLayers order, or
        /// null if there is none; it does not check whether the layer is valid.
        /// </summary>
        public IFeatureLayer FindFeatureLayer(string featureLayerName)
        {
            if (featureLayerName == null)
            {
                throw new ArgumentNullException("featureLayerName");
            }
            IFeatureLayer result =
                GetLayers(ArcMapLayerType.GeoFeatureLayer).OfType<IFeatureLayer>().FirstOrDefault(
                    layer => layer.Name == featureLayerName);
            return result;
        }

        /// <summary>
        /// Same search for group layers: first exact name match or null.
        /// </summary>
        public IGroupLayer FindGroupLayer(string groupLayerName)
        {
            if (groupLayerName == null)
            {
                throw new ArgumentNullException("groupLayerName");
            }
            IGroupLayer result =
                GetLayers(ArcMapLayerType.GroupLayer).OfType<IGroupLayer>().FirstOrDefault(
                    layer => layer.Name == groupLayerName);
            return result;
        }

        /// <summary>
        /// Skips invalid layers and layers without a feature class, and returns the first layer
        /// whose feature class name from GdbUtils equals the argument exactly, or null.
        /// </summary>
        public IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName)
        {
            if (featureClassName == null)
            {
                throw new ArgumentNullException("featureClassName");
            }
            IFeatureLayer result =
                GetLayers(ArcMapLayerType.GeoFeatureLayer).OfType<IFeatureLayer>().Where(
                    layer => layer.Valid && layer.FeatureClass != null).FirstOrDefault(
                        layer => GdbUtils.GetFeatureClassName(layer.FeatureClass) == featureClassName);
            return result;
        }

        /// <summary>
        /// Matches by GdbUtils.Equals on feature classes rather than by name, with the same
        /// skipping of invalid layers and layers without a feature class.
        /// </summary>
        public IFeatureLayer FindFeatureLayerByFeatureClass(IFeatureClass featureClass)
        {
            if (featureClass == null)
            {
                throw new ArgumentNullException("featureClass");
            }
            IFeatureLayer result =
                GetLayers(ArcMapLayerType.GeoFeatureLayer).OfType<IFeatureLayer>().Where(
                    layer => layer.Valid && layer.FeatureClass != null).FirstOrDefault(
                        layer => GdbUtils.Equals(featureClass, layer.FeatureClass));
            return result;
        }

        /// <summary>
        /// Searches only the map's top-level entries. When exceptingGroup is true, only top-level
        /// feature layers are tested and groups are not entered. When false, only groups are
        /// searched, each recursively, and the search stops with null after the group named
        /// groupLayerName. Example: groups A, B and C with groupLayerName "B" searches A, then B,
        /// and never C.
        /// </summary>
        public IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName, string groupLayerName, bool exceptingGroup)
        {
            if (featureClassName == null)
            {
                throw new ArgumentNullException("featureClassName");
            }
            for (int i = 0; i < Map.LayerCount; i++)
            {
                ILayer layer = Map.get_Layer(i);
                if (exceptingGroup && layer is IFeatureLayer)
                {
                    var featureLayer = (IFeatureLayer)layer;
                    IFeatureClass featureClass = featureLayer.FeatureClass;
                    if (featureClass != null && GdbUtils.GetFeatureClassName(featureClass) == featureClassName)
                    {
                        return featureLayer;
                    }
                } else if (!exceptingGroup && layer is IGroupLayer)
                {
                    // The recursive call always passes false for exceptingGroup, so within groups
                    // a subgroup named groupLayerName ends the search instead of being skipped.
                    IFeatureLayer featureLayer = FindFeatureLayerByFeatureClassName(featureClassName,
                        (IGroupLayer)layer, groupLayerName, false);
                    if (featureLayer != null)
                    {
                        return featureLayer;
                    }
                    if (groupLayerName == layer.Name)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches one group's children in order. When exceptingGroup is true, any group named
        /// groupLayerName, at any depth, is skipped entirely. When false, the search stops with
        /// null after a subgroup named groupLayerName has been searched without a match. Feature
        /// layers without a feature class are skipped.
        /// </summary>
        public IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName, IGroupLayer groupLayer, string groupLayerName, bool exceptingGroup)
        {
            if (featureClassName == null)
            {
                throw new ArgumentNullException("featureClassName");
            }
            if (groupLayer == null)
            {
                throw new ArgumentNullException("groupLayer");
            }
            // The name check is on the group being entered, so the exclusion also applies when the
            // top-level group itself has that name.
            if (exceptingGroup && groupLayerName == groupLayer.Name)
            {
                return null;
            }
            var compositeLayer = groupLayer as ICompositeLayer;
            if (compositeLayer != null)
            {
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    ILayer subLayer = compositeLayer.get_Layer(i);
                    if (subLayer is IFeatureLayer)
                    {
                        var featureLayer = (IFeatureLayer)subLayer;
                        IFeatureClass featureClass = featureLayer.FeatureClass;
                        if (featureClass != null && GdbUtils.GetFeatureClassName(featureClass) == featureClassName)
                        {
                            return featureLayer;
                        }
                    } else if (subLayer is IGroupLayer)
                    {
                        IFeatureLayer featureLayer = FindFeatureLayerByFeatureClassName(featureClassName,
                            (IGroupLayer)subLayer, groupLayerName, exceptingGroup);
                        if (featureLayer != null)
                        {
                            return featureLayer;
                        }
                        if (!exceptingGroup && groupLayerName == subLayer.Name)
                        {
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first search below the parent. Each child group's name is tested before the search
        /// descends into it, so the shallowest match on any path wins. The parent itself is never
        /// returned, and non-group children are ignored.
        /// </summary>
        public IGroupLayer FindGroupLayer(IGroupLayer parentGroupLayer, string groupLayerName)
        {
            if (parentGroupLayer == null)
            {
                throw new ArgumentNullException("parentGroupLayer");
            }
            if (groupLayerName == null)
            {
                throw new ArgumentNullException("groupLayerName");
            }
            var compositeLayer = parentGroupLayer as ICompositeLayer;
            if (compositeLayer != null)
            {
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    var layer = compositeLayer.get_Layer(i) as IGroupLayer;
                    if (layer != null)
                    {
                        if (layer.Name == groupLayerName)
                        {
                            return layer;
                        }
                        IGroupLayer result = FindGroupLayer(layer, groupLayerName);
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first search that returns the first non-group layer with the given name. Groups
        /// are entered but never returned, so a group's own name never matches;
        /// AddLayerIfNotPresent and DeleteLayer rely on this search.
        /// </summary>
        public ILayer FindLayer(IGroupLayer parentGroupLayer, string layerName)
        {
            if (parentGroupLayer == null)
            {
                throw new ArgumentNullException("parentGroupLayer");
            }
            if (layerName == null)
            {
                throw new ArgumentNullException("layerName");
            }
            var compositeLayer = parentGroupLayer as ICompositeLayer;
            if (compositeLayer != null)
            {
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    ILayer subLayer = compositeLayer.get_Layer(i);
                    if (subLayer is IGroupLayer)
                    {
                        ILayer resultLayer = FindLayer((IGroupLayer)subLayer, layerName);
                        if (resultLayer != null)
                        {
                            return resultLayer;
                        }
                    } else if (subLayer.Name == layerName)
                    {
                        return subLayer;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The same walk as the feature-class-name overload, but it matches feature layers by their
        /// layer Name. exceptingGroup true skips any group named groupLayerName; false stops the
        /// search after such a subgroup has been searched without a match.
        /// </summary>
        public IFeatureLayer FindFeatureLayer(string featureLayerName, IGroupLayer parentGroupLayer, string groupLayerName, bool exceptingGroup)
        {
            if (parentGroupLayer == null)
            {
                throw new ArgumentNullException("parentGroupLayer");
            }
            if (exceptingGroup && groupLayerName == parentGroupLayer.Name)
            {
                return null;
            }
            var compositeLayer = parentGroupLayer as ICompositeLayer;
            if (compositeLayer != null)
            {
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    ILayer subLayer = compositeLayer.get_Layer(i);
                    if (subLayer is IFeatureLayer)
                    {
                        if (subLayer.Name == featureLayerName)
                        {
                            return (IFeatureLayer)subLayer;
                        }
                    } else if (subLayer is IGroupLayer)
                    {
                        IFeatureLayer featureLayer = FindFeatureLayer(featureLayerName, (IGroupLayer)subLayer,
                            groupLayerName, exceptingGroup);
                        if (featureLayer != null)
                        {
                            return featureLayer;
                        }
                        if (!exceptingGroup && groupLayerName == subLayer.Name)
                        {
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the feature-class-name version, top-level groups are entered whatever
        /// exceptingGroup is, while top-level feature layers are tested only when it is true. The
        /// groupLayerName rules are then applied inside FindFeatureLayer for groups and by the
        /// check below.
        /// </summary>
        public IFeatureLayer FindFeatureLayer(string featureLayerName, string groupLayerName, bool exceptingGroup)
        {
            for (int i = 0; i < Map.LayerCount; i++)
            {
                ILayer layer = Map.get_Layer(i);
                if (exceptingGroup && layer is IFeatureLayer)
                {
                    if (layer.Name == featureLayerName)
                    {
                        return (IFeatureLayer)layer;
                    }
                } else if (layer is IGroupLayer)
                {
                    IFeatureLayer featureLayer = FindFeatureLayer(featureLayerName, (IGroupLayer)layer, groupLayerName,
                        exceptingGroup);
                    if (featureLayer != null)
                    {
                        return featureLayer;
                    }
                    // When exceptingGroup is false, a top-level group with this name that yielded
                    // no match ends the search with null, so later top-level groups are not
                    // examined.
                    if (!exceptingGroup && groupLayerName == layer.Name)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the parent group by name anywhere in the map. If found, it builds a new feature
        /// layer from the class and adds it only if no non-group layer with that name exists
        /// anywhere below the group. If the group is missing, nothing happens. The new layer is
        /// created even when it is not added.
        /// </summary>
        public void CreateAndAddFeatureLayerIfNotPresent(string parentGroupLayerName, string newLayerName, IFeatureClass featureClass)
        {
            if (parentGroupLayerName == null)
            {
                throw new ArgumentNullException("parentGroupLayerName");
            }
            if (newLayerName == null)
            {
                throw new ArgumentNullException("newLayerName");
            }
            IGroupLayer parentGroupLayer = FindGroupLayer(parentGroupLayerName);
            if (parentGroupLayer != null)
            {
                IFeatureLayer featureLayer = CartoUtils.CreateFeatureLayer(newLayerName, featureClass);
                AddLayerIfNotPresent(parentGroupLayer, featureLayer);
            }
        }

        /// <summary>
        /// The duplicate check searches nested groups too, but the layer is added as a direct child
        /// of the parent. A duplicate is detected by name alone.
        /// </summary>
        public void AddLayerIfNotPresent(IGroupLayer parentGroupLayer, ILayer layer)
        {
            if (parentGroupLayer == null)
            {
                throw new ArgumentNullException("parentGroupLayer");
            }
            if (layer == null)
            {
                throw new ArgumentNullException("layer");
            }
            ILayer existingLayer = FindLayer(parentGroupLayer, layer.Name);
            if (existingLayer == null)
            {
                parentGroupLayer.Add(layer);
            }
        }

        /// <summary>
        /// If no group with that name exists anywhere below the parent, a new one is created and
        /// added directly to the parent; otherwise the existing one is left as is.
        /// </summary>
        public void CreateAndAddChildGroupLayerIfNotPresent(IGroupLayer parentGroupLayer, string childGroupLayerName)
        {
            if (parentGroupLayer == null)
            {
                throw new ArgumentNullException("parentGroupLayer");
            }
            if (childGroupLayerName == null)
            {
                throw new ArgumentNullException("childGroupLayerName");
            }
            IGroupLayer childGroupLayer = FindGroupLayer(parentGroupLayer, childGroupLayerName);
            if (childGroupLayer == null)
            {
                childGroupLayer = CartoUtils.CreateGroupLayer(childGroupLayerName, true, true);
                parentGroupLayer.Add((ILayer)childGroupLayer);
            }
        }

        /// <summary>
        /// Removes the first group with this name found by FindGroupLayer, after emptying it. If
        /// there is none, nothing happens, and a null name throws from FindGroupLayer.
        /// </summary>
        public void DeleteGroupLayer(string groupLayerName)
        {
            IGroupLayer groupLayer = FindGroupLayer(groupLayerName);
            if (groupLayer != null)
            {
                // Профилактика утечек ресурсов.
                groupLayer.Clear();
                Map.DeleteLayer((ILayer)groupLayer);
            }
        }

        /// <summary>
        /// Finds the parent group by name, then the first non-group layer with that name beneath it
        /// at any depth. Nothing happens if either is missing.
        /// </summary>
        public void DeleteLayer(string parentGroupLayerName, string layerName)
        {
            if (parentGroupLayerName == null)
            {
                throw new ArgumentNullException("parentGroupLayerName");
            }
            if (layerName == null)
            {
                throw new ArgumentNullException("layerName");
            }
            IGroupLayer parentGroupLayer = FindGroupLayer(parentGroupLayerName);
            if (parentGroupLayer != null)
            {
                // The layer found may sit in a nested group. Delete is called on the group that
                // directly holds it.
                ILayer layer = FindLayer(parentGroupLayer, layerName);
                if (layer != null)
                {
                    FindOwnerGroupLayer(parentGroupLayer, layer).Delete(layer);
                }
            }
        }

        /// <summary>
        /// Depth-first search for the group whose direct child is this layer, compared by reference
        /// with ==. It returns null when the layer is not found beneath the group.
        /// </summary>
        private static IGroupLayer FindOwnerGroupLayer(IGroupLayer groupLayer, ILayer layer)
        {
            var compositeLayer = groupLayer as ICompositeLayer;
            if (compositeLayer != null)
            {
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    ILayer subLayer = compositeLayer.get_Layer(i);
                    if (subLayer == layer)
                    {
                        return groupLayer;
                    }
                    var subGroupLayer = subLayer as IGroupLayer;
                    if (subGroupLayer != null)
                    {
                        IGroupLayer owner = FindOwnerGroupLayer(subGroupLayer, layer);
                        if (owner != null)
                        {
                            return owner;
                        }
                    }
                }
            }
            return null;
        }

        #region Selection, restricted

        /// <summary>
        /// Passes straight to CartoUtils without counting the selection, so unlike the other
        /// overloads it never raises SelectionChanged.
        /// </summary>
        public void SelectFeatures(IFeatureLayer featureLayer, IQueryFilter queryFilter,
            esriSelectionResultEnum combinationMethod, bool justOne)
        {
            CartoUtils.SelectFeatures(featureLayer, queryFilter, combinationMethod, justOne);
        }

        /// <summary>
        /// Features without an OID are dropped. The remaining OIDs stay a lazy sequence that is
        /// enumerated inside the OID overload.
        /// </summary>
        public void SelectFeatures(IFeatureLayer featureLayer, IEnumerable<IFeature> features, bool addToExist)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            if (features == null)
            {
                throw new ArgumentNullException("features");
            }
            IEnumerable<int> featureOids =
                features.Where(feature => feature.HasOID).Select(feature => feature.OID);
            SelectFeatures(featureLayer, featureOids, addToExist);
        }

        /// <summary>
        /// Reads the layer's selection count, applies the selection through CartoUtils, and raises
        /// SelectionChanged only if the count differs. Replacing a selection with the same number
        /// of different features raises no event. The layer must implement IFeatureSelection or the
        /// cast throws.
        /// </summary>
        public void SelectFeatures(IFeatureLayer featureLayer, IEnumerable<int> featureOids, bool addToExist)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            if (featureOids == null)
            {
                throw new ArgumentNullException("featureOids");
            }
            IFeatureSelection featureSelection = (IFeatureSelection)featureLayer;
            int before = featureSelection.SelectionSet.Count;
            CartoUtils.SelectFeatures(featureLayer, featureOids, addToExist);
            int after = featureSelection.SelectionSet.Count;
            if (before != after)
            {
                FireSelectionChangedEvent();
            }
        }

        /// <summary>
        /// Selects by values of the named field rather than by OID, using the same rule of raising
        /// the event only when the count changes.
        /// </summary>
        public void SelectFeatures(IFeatureLayer featureLayer, string idFieldName, IEnumerable<string> featureIds, bool addToExist)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            if (idFieldName == null)
            {
                throw new ArgumentNullException("idFieldName");
            }
            if (featureIds == null)
            {
                throw new ArgumentNullException("featureIds");
            }
            IFeatureSelection featureSelection = (IFeatureSelection)featureLayer;
            int before = featureSelection.SelectionSet.Count;
            CartoUtils.SelectFeatures(featureLayer, idFieldName, featureIds, addToExist);
            int after = featureSelection.SelectionSet.Count;
            if (before != after)
            {
                FireSelectionChangedEvent();
            }
        }

        /// <summary>
        /// The geometry is not checked for null here and goes straight to CartoUtils; the event is
        /// raised only when the selection count changes.
        /// </summary>
        public void SelectFeatures(IFeatureLayer featureLayer, IGeometry geometry, bool addToExist)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            IFeatureSelection featureSelection = (IFeatureSelection)featureLayer;
            int before = featureSelection.SelectionSet.Count;
            CartoUtils.SelectFeatures(featureLayer, geometry, addToExist);
            int after = featureSelection.SelectionSet.Count;
            if (before != after)
            {
                FireSelectionChangedEvent();
            }
        }

        /// <summary>
        /// Like the previous overload, but with an explicit combination method and a null check on
        /// the geometry.
        /// </summary>
        public void SelectFeatures(IFeatureLayer featureLayer, IGeometry geometry,
            esriSelectionResultEnum combinationMethod)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            if (geometry == null)
            {
                throw new ArgumentNullException("geometry");
            }
            IFeatureSelection featureSelection = (IFeatureSelection)featureLayer;
            int before = featureSelection.SelectionSet.Count;
            CartoUtils.SelectFeatures(featureLayer, geometry, combinationMethod);
            int after = featureSelection.SelectionSet.Count;
            if (before != after)
            {
                FireSelectionChangedEvent();
            }
        }

        /// <summary>
        /// Passes feature.OID on without checking HasOID, unlike the IEnumerable&lt;IFeature&gt;
        /// overload.
        /// </summary>
        public void SelectFeature(IFeatureLayer featureLayer, IFeature feature, bool addToExist)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            if (feature == null)
            {
                throw new ArgumentNullException("feature");
            }
            SelectFeature(featureLayer, feature.OID, addToExist);
        }

        /// <summary>
        /// Wraps the OID in a one-element array so the count-comparison path decides whether to
        /// raise the event.
        /// </summary>
        public void SelectFeature(IFeatureLayer featureLayer, int oid, bool addToExist)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            var oids = new[] { oid };
            SelectFeatures(featureLayer, oids, addToExist);
        }

        /// <summary>
        /// Raises SelectionChanged every time, even when the layer had nothing selected.
        /// </summary>
        public void ClearSelection(IFeatureLayer featureLayer)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            CartoUtils.ClearSelection(featureLayer);
            FireSelectionChangedEvent();
        }

        /// <summary>
        /// Removes the given features through CartoUtils and raises the event only when the
        /// selection count changes.
        /// </summary>
        public void DeselectFeatures(IFeatureLayer featureLayer, IEnumerable<IFeature> features)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            if (features == null)
            {
                throw new ArgumentNullException("features");
            }
            IFeatureSelection featureSelection = (IFeatureSelection)featureLayer;
            int before = featureSelection.SelectionSet.Count;
            CartoUtils.DeselectFeatures(featureLayer, features);
            int after = featureSelection.SelectionSet.Count;
            if (before != after)
            {
                FireSelectionChangedEvent();
            }
        }

        /// <summary>
        /// The OID form of the previous overload, with the same count-comparison rule.
        /// </summary>
        public void DeselectFeatures(IFeatureLayer featureLayer, IEnumerable<int> featureOids)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            if (featureOids == null)
            {
                throw new ArgumentNullException("featureOids");
            }
            IFeatureSelection featureSelection = (IFeatureSelection)featureLayer;
            int before = featureSelection.SelectionSet.Count;
            CartoUtils.DeselectFeatures(featureLayer, featureOids);
            int after = featureSelection.SelectionSet.Count;
            if (before != after)
            {
                FireSelectionChangedEvent();
            }
        }

        /// <summary>
        /// Removes a single OID. Deselecting something that was not selected leaves the count
        /// unchanged, so no event is raised.
        /// </summary>
        public void DeselectFeature(IFeatureLayer featureLayer, int oid)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            IFeatureSelection featureSelection = (IFeatureSelection)featureLayer;
            int before = featureSelection.SelectionSet.Count;
            CartoUtils.DeselectFeature(featureLayer, oid);
            int after = featureSelection.SelectionSet.Count;
            if (before != after)
            {
                FireSelectionChangedEvent();
            }
        }

        #endregion

        #region FeatureFlasher class

        private partial class FeatureFlasher
        {
            /// <summary>
            /// Context whose ActiveView supplies the screen display for flashing and the view whose
            /// AfterDraw event the handler detaches from.
            /// </summary>
            private readonly MapContext m_context;

            /// <summary>
            /// Kept so AfterDrawEventHandler can detach this exact delegate; it is set back to null
            /// after that handler runs.
            /// </summary>
            private IActiveViewEvents_AfterDrawEventHandler m_afterDrawEventHandler;
            /// <summary>
            /// The feature geometry waiting to be flashed after the next foreground draw; null
            /// means nothing is pending.
            /// </summary>
            private IGeometry m_featureGeometry;
            /// <summary>
            /// OID of the pending feature. -1 means none, and AfterDrawEventHandler flashes only
            /// when it is zero or more.
            /// </summary>
            private int m_featureOid = -1;

            /// <summary>
            /// The context is stored as given; no null check is made.
            /// </summary>
            internal FeatureFlasher(MapContext context)
            {
                m_context = context;
            }

            /// <summary>
            /// Layer searched by Identify when flashing; Flash and AfterDrawEventHandler both read
            /// it.
            /// </summary>
            internal IFeatureLayer FeatureLayer { get; set; }

            /// <summary>
            /// Set by MapContext.FindAndFlashFeature from its zoom argument.
            /// </summary>
            internal bool Zoom { get; set; }

            /// <summary>
            /// Set by MapContext.FindAndFlashFeature from its border percentage argument.
            /// </summary>
            internal double BorderPercentage { get; set; }

            /// <summary>
            /// Flashes immediately, with no redraw and no event subscription involved.
            /// </summary>
            internal void Flash(IFeature feature)
            {
                FlashGeometry(FeatureLayer, feature);
            }

            /// <summary>
            /// Acts only in the foreground draw phase. It flashes the pending feature if a layer,
            /// geometry and non-negative OID are all set, then detaches itself from the view's
            /// AfterDraw event. Errors during detaching are ignored. Finally it clears the pending
            /// state, so a later foreground draw does nothing further.
            /// </summary>
            private void AfterDrawEventHandler(IDisplay display, esriViewDrawPhase phase)
            {
                if (phase == esriViewDrawPhase.esriViewForeground)
                {
                    if (FeatureLayer != null && m_featureGeometry != null && m_featureOid >= 0)
                    {
                        FlashGeometry(FeatureLayer, m_featureGeometry, m_featureOid);
                    }
                    try
                    {
                        if (m_afterDrawEventHandler != null)
                        {
                            ((IActiveViewEvents_Event)m_context.ActiveView).AfterDraw -= m_afterDrawEventHandler;
                        }
                    } catch (Exception)
                    {
                    }
                    m_featureGeometry = null;
                    m_featureOid = -1;
                    m_afterDrawEventHandler = null;
                }
            }

            /// <summary>
            /// Identifies features on the layer at the given geometry and flashes the first result
            /// whose row OID equals featureOid. For example, if Identify returns rows with OIDs 5
            /// and 12 and the target is 12, the second is flashed and the loop stops. Argument
            /// checks throw before the try, but any error during Identify or flashing is swallowed,
            /// so no match and a failure look the same.
            /// </summary>
            private void FlashGeometry(IFeatureLayer featureLayer, IGeometry geometry, int featureOid)
            {
                if (featureLayer == null)
                {
                    throw new ArgumentNullException("featureLayer");
                }
                if (!featureLayer.Valid)
                {
                    throw new ArgumentException("Invalid layer", "featureLayer");
                }
                if (geometry == null)
                {
                    throw new ArgumentNullException("geometry");
                }
                if (geometry.IsEmpty)
                {
                    throw new ArgumentException("Empty geometry", "geometry");
                }
                if (featureOid < 0)
                {
                    throw new ArgumentOutOfRangeException("featureOid");
                }
                try
                {
                    var identify = featureLayer as IIdentify;
                    if (identify != null)
                    {
                        IArray array = identify.Identify(geometry);
                        // The count is read once before the loop, not on every iteration.
                        for (int i = 0, length = array.Count; i < length; i++)
                        {
                            var identifyObject = array.get_Element(i) as IIdentifyObj;
                            var rowObject = identifyObject as IRowIdentifyObject;
                            // Results that are not row identify objects are skipped, so only
                            // feature rows can match the OID.
                            if (identifyObject != null && rowObject != null && rowObject.Row.OID == featureOid)
                            {
                                identifyObject.Flash(m_context.ActiveView.ScreenDisplay);
                                break;
                            }
                        }
                    }
                } catch (Exception)
                {
                }
            }

            /// <summary>
            /// Uses a copy of the shape for Identify and the feature's OID to pick the match; a
            /// null feature throws here, which FlashFeature rules out beforehand.
            /// </summary>
            private void FlashGeometry(IFeatureLayer featureLayer, IFeature feature)
            {
                FlashGeometry(featureLayer, feature.ShapeCopy, feature.OID);
            }
        }

        #endregion
    }
}
