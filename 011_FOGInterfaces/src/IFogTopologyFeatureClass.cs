/*
 * Wraps a geodatabase feature class with a flag for whether it may be edited.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogTopologyFeatureClass
    {
        IFeatureClass FeatureClass { get; }
        bool IsEditable { get; }
    }
}
