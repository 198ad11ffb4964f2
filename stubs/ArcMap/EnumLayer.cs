// Plain stand-in for the ArcMap host: the layer cursor (IEnumLayer) a map's get_Layers gives.
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;

namespace ArcMap
{
    /// <summary>Walks a fixed list of layers; Next gives null past the end.</summary>
    public class EnumLayer : IEnumLayer
    {
        private readonly List<ILayer> m_layers;
        private int m_next;

        public EnumLayer(List<ILayer> layers)
        {
            m_layers = layers;
        }

        public ILayer Next()
        {
            return m_next < m_layers.Count ? m_layers[m_next++] : null;
        }

        public void Reset()
        {
            m_next = 0;
        }
    }
}
