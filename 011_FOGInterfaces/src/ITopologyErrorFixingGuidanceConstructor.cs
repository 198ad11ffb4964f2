/*
 * Adds fixing suggestions to a set of topology errors while reporting progress. It uses a settable
 * list of correction strategies and a settable spatial reference.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface ITopologyErrorFixingGuidanceConstructor
    {
        void AddErrorFixingSuggestions(IFogTopologyErrors errors, IFogProgressBar progressBar);
        ISpatialReference CalculationSpatialReference { get; set; }
        IList<IFogTopologyErrorCorrectionStrategy> ErrorCorrectionStrategies { get; set; }
    }
}
