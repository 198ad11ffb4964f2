/*
 * A named group of feature classes.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogTopologyGroup
    {
        string Name { get; }
        IEnumerable<IFeatureClass> Classes { get; }
    }
}
