using System;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    /// <summary>
    /// Creates initializers for elements beyond the first initialization provides by the standard element creation
    /// </summary>
    public interface IFogRowInitializer : IDisposable
    {
        /// <summary>
        /// Dispose it once the extra values are set.
        /// </summary>
        object this[int index] { get; set; }
        int Oid { get; set; }
        IGeometry Shape { get; set; }
    }
}
