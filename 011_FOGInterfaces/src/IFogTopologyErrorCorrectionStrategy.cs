/*
 * A named way of correcting topology errors. Given a spatial reference and caches of involved
 * areas and items, it adds fixing suggestions to a set of errors while reporting progress, and it
 * creates an error corrector.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogTopologyErrorCorrectionStrategy
    {
        ISpatialReference CalculationSpatialReference { get; set; }
        IFogAreaCacheForTopology InvolvedFogAreasCacheForTopology { get; set; }
        IFogTopologyInvolvedItemsCache FogTopologyInvolvedItems { get; set; }

        void AddErrorFixingSuggestions(IFogTopologyErrors errors, IFogProgressBar progressBar);

        string Name { get; }

        IFogTopologyErrorCorrector CreateErrorCorrector();
    }
}
