// Plain stand-in for the ArcMap host: the document's page layout (IPageLayout, IActiveView, IGraphicsContainer): the layout view
// over the same screen display, with its own graphics; it draws nothing.
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ArcMap
{
    /// <summary>The layout view of the document's map.</summary>
    public class PageLayout : IPageLayout, IActiveView, IGraphicsContainer
    {
        private readonly ScreenDisplay m_screenDisplay;
        private readonly HostMap m_map;

        public PageLayout(ScreenDisplay screenDisplay, HostMap map)
        {
            m_screenDisplay = screenDisplay;
            m_map = map;
            GraphicsContainer = new GraphicsContainer(this);
        }

        public IPage Page { get; } = new Page();

        public IMap FocusMap
        {
            get { return m_map; }
            // Setting FocusMap is ignored in this stub, unlike ArcMap, where it changes the
            // document's focus map; the getter always returns the map given to the constructor.
            set { }
        }

        public IScreenDisplay ScreenDisplay => m_screenDisplay;

        public IGraphicsContainer GraphicsContainer { get; }

        // ArcMap's page layout is its own graphics container (IGraphicsContainer): the calls go to GraphicsContainer.
        void IGraphicsContainer.AddElement(IElement Element, int zorder) => GraphicsContainer.AddElement(Element, zorder);
        void IGraphicsContainer.AddElements(IElementCollection Elements, int zorder) => GraphicsContainer.AddElements(Elements, zorder);
        void IGraphicsContainer.DeleteElement(IElement Element) => GraphicsContainer.DeleteElement(Element);
        void IGraphicsContainer.DeleteAllElements() => GraphicsContainer.DeleteAllElements();
        void IGraphicsContainer.UpdateElement(IElement Element) => GraphicsContainer.UpdateElement(Element);
        IElement IGraphicsContainer.Next() => GraphicsContainer.Next();
        void IGraphicsContainer.Reset() => GraphicsContainer.Reset();

        public IEnvelope Extent
        {
            get { return m_map.Extent; }
            set { m_map.Extent = value; }
        }

        public IEnvelope FullExtent
        {
            get { return m_map.FullExtent; }
            set { m_map.FullExtent = value; }
        }

        public void Refresh()
        {
            m_map.Refresh();
        }

        public void ContentsChanged()
        {
            m_map.ContentsChanged();
        }

        public tagRECT ExportFrame
        {
            get { return m_map.ExportFrame; }
            set { }
        }

        /// <summary>
        /// Output draws nothing in this stub, unlike ArcMap, which renders the layout to the given
        /// device context.
        /// </summary>
        public void Output(int hDC, int Dpi, ref tagRECT pixelBounds, IEnvelope visibleBounds, ITrackCancel trackCancel)
        {
        }

        public void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope)
        {
            m_map.PartialRefresh(phase, data, envelope);
        }
    }
}
