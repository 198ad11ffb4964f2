using ESRI.ArcGIS.Geometry;
using System.Linq;

namespace FOG.Interfaces
{
    public interface IFogTopologyError
    {
        IFogTopologyRule Rule { get; }
        /// <summary>
        /// If true the error is accepted as an exception.
        /// </summary>
        bool IsException { get; set; }
        IGeometry Shape { get; }
        /// <summary>
        /// OIDs involved, grouped by topology class.
        /// </summary>
        ILookup<IFogTopologyFeatureClass, int> OidsGroupedByTopologyClass { get; }

        /// <summary>
        /// Suggested fix produced by the given strategy.
        /// </summary>
        IFogTopologyErrorFixingInfo GetErrorFixingSuggestion(IFogTopologyErrorCorrectionStrategy strategy);

        void AddErrorFixingSuggestion(IFogTopologyErrorFixingInfo errorFixingInfo);
    }
}
