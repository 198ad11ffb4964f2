/*
 * Collects OIDs per topology feature class, one or many at a time, and reports back the OIDs for a
 * class and the classes involved.
 */
using ESRI.ArcGIS.Geodatabase;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogTopologyInvolvedItemsCache
    {
        void AddItems(IFogTopologyFeatureClass topologyClass, IEnumerable<int> oids);
        void AddItem(IFogTopologyFeatureClass topologyClass, int oid);
        IEnumerable<int> GetInvolvedOids(IFogTopologyFeatureClass topologyClass);
        IEnumerable<IFogTopologyFeatureClass> InvolvedClasses { get; }
    }
}
