/*
 * Declares the call that makes an EPANET node locate its hydrant links.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.FOG4Epanet 
{
    internal interface IEpanetNodeObject
    {
        void LocateHydrantLinks();
    }
}
