/*
 * Holds partial row buffers keyed by their Id, so each id maps to at most one buffer; enumeration
 * yields the stored buffers.
 */
using System.Collections;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Objects.Row
{
    public class FogPartialRowBufferUniqueCollection : IFogPartialRowBufferUniqueCollection
    {
        public void Add(IFogPartialRowBuffer rowBuffer)
        {
            // Indexer assignment instead of Dictionary.Add means a second buffer with an equal Id
            // replaces the first rather than throwing.
            m_bufferById[rowBuffer.Id] = rowBuffer;
        }

        public IFogPartialRowBuffer this[IFogUniqueRowId id]
        {
            get
            {
                IFogPartialRowBuffer result;
                // An unknown id yields null rather than an exception.
                m_bufferById.TryGetValue(id, out result);
                return result;
            }
        }

        public IEnumerator<IFogPartialRowBuffer> GetEnumerator()
        {
            return (IEnumerator<IFogPartialRowBuffer>)m_bufferById.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        readonly Dictionary<IFogUniqueRowId, IFogPartialRowBuffer> m_bufferById = new Dictionary<IFogUniqueRowId, IFogPartialRowBuffer>();
    }
}
