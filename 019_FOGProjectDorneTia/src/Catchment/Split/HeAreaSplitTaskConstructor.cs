/*
 * During a split, each area being split gets its existing assignment copied into its construction
 * parameters as Connections, the value HeCoreAreaCreator.TryApplyConnectionTableRows checks.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Project.Catchment.Split;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment.Split
{
    class HeAreaSplitTaskConstructor : FogAreaSplitTaskConstructor 
    {
        protected override void ReadExistingConnectionsToArea(IFogElement areaElement, IEnumerable<string> splittedCatchmentIds, SplitCatchmentContext splitCatchmentContext)
        {
            foreach (string id in splittedCatchmentIds)
            {
                AreaToSplitDescription splitArea = splitCatchmentContext.TryGetAreaToSplit(id);
                splitArea.ConstructionParameters.Connections = splitArea.Assignment;
            }            
        }
    }
}
