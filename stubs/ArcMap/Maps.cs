// Plain stand-in for the ArcMap host: the document's maps (IMaps); the stand-in document holds one map.
using ESRI.ArcGIS.Carto;

namespace ArcMap
{
    /// <summary>The list of the document's maps: its focus map.</summary>
    public class Maps : IMaps
    {
        private readonly IMap m_map;
        private int m_next;

        public Maps(IMap map)
        {
            m_map = map;
        }

        public int Count => 1;

        public IMap this[int index] => index == 0 ? m_map : null;

        public IMap Next()
        {
            return m_next++ == 0 ? m_map : null;
        }

        public void Reset()
        {
            m_next = 0;
        }
    }
}
