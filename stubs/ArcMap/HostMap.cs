// Plain stand-in for the ArcMap host: the document's map (IMap, IActiveView, IActiveViewEvents_Event, IGraphicsContainer, IMapCache, IMapLayers).
// It keeps its layers, extent and spatial reference and draws nothing; a refresh raises AfterDraw.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ArcMap
{
    /// <summary>A map with a list of layers, shown through the host's screen display.</summary>
    public class HostMap : IMap, IActiveView, IActiveViewEvents_Event, IGraphicsContainer, IMapCache, IMapLayers, ISelectionEvents
    {
        private readonly ScreenDisplay m_screenDisplay;
        private readonly List<ILayer> m_layers = new List<ILayer>();
        private ISpatialReference m_spatialReference;

        public HostMap(ScreenDisplay screenDisplay)
        {
            m_screenDisplay = screenDisplay;
            MapUnits = esriUnits.esriMeters;
            DistanceUnits = esriUnits.esriMeters;
            GraphicsContainer = new GraphicsContainer(this);
        }

        public string Name { get; set; }

        #region IMapCache (the host draws nothing, so it caches nothing)

        public bool AutoCacheActive { get; set; }

        public void RefreshAutoCache()
        {
        }

        public void BuildCache()
        {
        }

        public void EmptyCache()
        {
        }

        #endregion

        #region IMap

        public int LayerCount => m_layers.Count;

        public ILayer get_Layer(int index)
        {
            return m_layers[index];
        }

        /// <summary>Layers whose class implements the interface the UID names (all when null), group layers searched when recursive.</summary>
        public IEnumLayer get_Layers(UID uid, bool recursive)
        {
            Guid iid = Guid.Empty;
            string id = Convert.ToString(uid?.Value);
            if (!string.IsNullOrEmpty(id))
            {
                Guid.TryParse(id.Trim('{', '}'), out iid);
            }
            var found = new List<ILayer>();
            Collect(m_layers, iid, recursive, found);
            return new EnumLayer(found);
        }

        private static void Collect(IEnumerable<ILayer> layers, Guid iid, bool recursive, List<ILayer> found)
        {
            foreach (ILayer layer in layers)
            {
                if (iid == Guid.Empty || layer.GetType().GetInterfaces().Any(i => i.GUID == iid))
                {
                    found.Add(layer);
                }
                var composite = layer as ICompositeLayer;
                if (recursive && composite != null)
                {
                    var children = new List<ILayer>();
                    for (int i = 0; i < composite.Count; i++)
                    {
                        children.Add(composite.get_Layer(i));
                    }
                    Collect(children, iid, true, found);
                }
            }
        }

        /// <summary>Adds the layer on top; the first layer with a spatial reference (its own or its feature class's) gives the map its own.</summary>
        public void AddLayer(ILayer layer)
        {
            m_layers.Insert(0, layer);
            var geoDataset = layer as IGeoDataset ?? (layer as IFeatureLayer)?.FeatureClass as IGeoDataset;
            if (m_spatialReference == null && geoDataset != null)
            {
                m_spatialReference = geoDataset.SpatialReference;
            }
            ContentsChanged();
        }

        #region IMapLayers

        /// <summary>Inserts the layer at the position (0: on top), as AddLayer does otherwise.</summary>
        public void InsertLayer(ILayer layer, bool autoArrange, int pos)
        {
            AddLayer(layer);
            m_layers.Remove(layer);
            m_layers.Insert(Math.Min(Math.Max(pos, 0), m_layers.Count), layer);
        }

        /// <summary>Inserts the layer into the group at the index (0: on top of the group).</summary>
        public void InsertLayerInGroup(IGroupLayer groupLayer, ILayer layer, bool unlinked, int arrayIndex)
        {
            var composite = (ICompositeLayer)groupLayer;
            var children = new List<ILayer>();
            for (int i = 0; i < composite.Count; i++)
            {
                children.Add(composite.get_Layer(i));
            }
            children.Insert(Math.Min(Math.Max(arrayIndex, 0), children.Count), layer);
            groupLayer.Clear();
            children.ForEach(groupLayer.Add);
            ContentsChanged();
        }

        #endregion

        public void DeleteLayer(ILayer layer)
        {
            m_layers.Remove(layer);
            ContentsChanged();
        }

        public ISpatialReference SpatialReference
        {
            get { return m_spatialReference; }
            set
            {
                if (!SpatialReferenceLocked)
                {
                    m_spatialReference = value;
                    m_screenDisplay.Transformation.SpatialReference = value;
                }
            }
        }

        public bool SpatialReferenceLocked { get; set; }

        public esriUnits MapUnits { get; set; }

        public esriUnits DistanceUnits { get; set; }

        public double ReferenceScale { get; set; }

        /// <summary>The scale the display transformation shows.</summary>
        public double MapScale
        {
            get { return m_screenDisplay.Transformation.ScaleRatio; }
            set { m_screenDisplay.Transformation.ScaleRatio = value; }
        }

        public void ClearSelection()
        {
            SelectionChanged?.Invoke();
        }

        /// <summary>Tells the views' listeners that the selection changed.</summary>
        void ISelectionEvents.SelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        #endregion

        #region IActiveView

        public IMap FocusMap
        {
            get { return this; }
            set { }
        }

        public IScreenDisplay ScreenDisplay => m_screenDisplay;

        public IGraphicsContainer GraphicsContainer { get; }

        // ArcMap's map is its own graphics container (IGraphicsContainer): the calls go to GraphicsContainer.
        void IGraphicsContainer.AddElement(IElement Element, int zorder) => GraphicsContainer.AddElement(Element, zorder);
        void IGraphicsContainer.AddElements(IElementCollection Elements, int zorder) => GraphicsContainer.AddElements(Elements, zorder);
        void IGraphicsContainer.DeleteElement(IElement Element) => GraphicsContainer.DeleteElement(Element);
        void IGraphicsContainer.DeleteAllElements() => GraphicsContainer.DeleteAllElements();
        void IGraphicsContainer.UpdateElement(IElement Element) => GraphicsContainer.UpdateElement(Element);
        IElement IGraphicsContainer.Next() => GraphicsContainer.Next();
        void IGraphicsContainer.Reset() => GraphicsContainer.Reset();

        public IEnvelope Extent
        {
            get { return m_screenDisplay.Transformation.VisibleBounds; }
            set { m_screenDisplay.Transformation.VisibleBounds = value; }
        }

        public IEnvelope FullExtent
        {
            get { return m_screenDisplay.Transformation.Bounds; }
            set { m_screenDisplay.Transformation.Bounds = value; }
        }

        /// <summary>Redraws everything: the pane repaints and every phase's AfterDraw is raised.</summary>
        public void Refresh()
        {
            PartialRefresh(esriViewDrawPhase.esriViewAll, null, null);
        }

        /// <summary>Redraws the given phases: the pane repaints, and its painting raises AfterDraw for each phase (at once without a pane).</summary>
        public void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope)
        {
            ViewRefreshed?.Invoke(this, phase, data, envelope);
            if (m_screenDisplay.Painting)
            {
                m_screenDisplay.PendingPhases |= phase;
                m_screenDisplay.Pane.Invalidate();
            }
            else
            {
                RaiseAfterDraw(phase);
            }
        }

        /// <summary>Raises AfterDraw for each of the given phases, as the pane's drawing passes through them.</summary>
        internal void RaiseAfterDraw(esriViewDrawPhase phases)
        {
            var afterDraw = AfterDraw;
            if (afterDraw == null)
            {
                return;
            }
            foreach (esriViewDrawPhase phase in new[] { esriViewDrawPhase.esriViewBackground, esriViewDrawPhase.esriViewGeography,
                esriViewDrawPhase.esriViewGeoSelection, esriViewDrawPhase.esriViewGraphics, esriViewDrawPhase.esriViewGraphicSelection,
                esriViewDrawPhase.esriViewForeground })
            {
                if ((phases & phase) != 0)
                {
                    afterDraw(m_screenDisplay, phase);
                }
            }
        }

        /// <summary>Tells the view its layers changed.</summary>
        public void ContentsChanged()
        {
            ContentsChangedEvent?.Invoke();
        }

        public tagRECT ExportFrame
        {
            get { return m_screenDisplay.Transformation.DeviceFrame; }
            set { }
        }

        /// <summary>Draws the view into a device context: the stand-in draws nothing.</summary>
        public void Output(int hDC, int Dpi, ref tagRECT pixelBounds, IEnvelope visibleBounds, ITrackCancel trackCancel)
        {
        }

        #endregion

        #region IActiveViewEvents_Event

        public event IActiveViewEvents_ViewRefreshedEventHandler ViewRefreshed;

        public event IActiveViewEvents_AfterDrawEventHandler AfterDraw;

        public event IActiveViewEvents_FocusMapChangedEventHandler FocusMapChanged;

        public event IActiveViewEvents_SelectionChangedEventHandler SelectionChanged;

        #endregion

        /// <summary>Raised when layers are added, removed or moved.</summary>
        internal event Action ContentsChangedEvent;
    }
}
