/*
 * Row buffer identified by IFogUniqueRowId, whose field indices may each be undefined. ToRowBuffer
 * writes it into an ArcGIS IRowBuffer, and the collection looks buffers up by id.
 */
using System.Collections.Generic;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogPartialRowBuffer
    {
        IFogUniqueRowId Id { get; }
        IGeometry Shape { get; set; }
        bool IsUndefined(int index);
        object this[int index] { get; set; }
        void ToRowBuffer(IRowBuffer rowBuffer);
    }

    public interface IFogPartialRowBufferUniqueCollection:System.Collections.Generic.IEnumerable<IFogPartialRowBuffer>
    {
        void Add(IFogPartialRowBuffer rowBuffer);
        IFogPartialRowBuffer this[IFogUniqueRowId id] {get;}
    }
}
