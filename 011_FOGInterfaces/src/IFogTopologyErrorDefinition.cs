using ESRI.ArcGIS.Geometry;
using System.Linq;

namespace FOG.Interfaces
{
    /// <summary>
    /// What a topology error consists of: the broken rule, the error shape and the features
    /// involved.
    /// </summary>
    public interface IFogTopologyErrorDefinition
    {
        IFogTopologyRule Rule { get; }

        IGeometry Shape { get; }

        /// <summary>
        /// OIDs involved, grouped by topology class.
        /// </summary>
        ILookup<IFogTopologyFeatureClass, int> OidsGroupedByTopologyClass { get; }
    }
}
