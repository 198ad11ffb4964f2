/*
 * Merges selected areas within a settable structure, gated by a can-merge flag.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogCatchmentMerger
    {
        IFogStructure Structure { get; set; }        
        bool CanMergeSelectedFeatures { get; }
        void MergeSelectedAreas();
    }
}
