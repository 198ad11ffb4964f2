// Plain stand-in for the ArcMap host: the graphics of a view (IGraphicsContainer): a list of elements,
// kept and walked, drawn by nobody.
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;

namespace ArcMap
{
    /// <summary>The elements of a map or page layout.</summary>
    public class GraphicsContainer : IGraphicsContainer
    {
        private readonly IActiveView m_view;
        private readonly List<IElement> m_elements = new List<IElement>();
        private int m_next;

        public GraphicsContainer(IActiveView view)
        {
            m_view = view;
        }

        public void AddElement(IElement Element, int zorder)
        {
            m_elements.Add(Element);
        }

        /// <summary>Adds the elements of a collection: the stand-in collection (IElementCollection) gives no way to read them, so none are added.</summary>
        public void AddElements(IElementCollection Elements, int zorder)
        {
        }

        public void DeleteElement(IElement Element)
        {
            m_elements.Remove(Element);
        }

        public void DeleteAllElements()
        {
            m_elements.Clear();
        }

        public void UpdateElement(IElement Element)
        {
        }

        public void Reset()
        {
            m_next = 0;
        }

        public IElement Next()
        {
            return m_next < m_elements.Count ? m_elements[m_next++] : null;
        }
    }
}
