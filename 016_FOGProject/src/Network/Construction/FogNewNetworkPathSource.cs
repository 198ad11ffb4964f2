/*
 * Settable holder for manholes to create, pipe polylines and one prototype manhole reference.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Network.Construction
{
    public class FogNewNetworkPathSource : INewNetworkPathSource
    {
        public IList<IManholeToCreate> Manholes { get; set; }
        public IList<IPolyline> PipeGeometries { get; set; }
        public IExistingManholeReference ManholePrototype { get; set; }
    }
}
