/*
 * A COM-visible contract for updating attribute indices, either on a single geodatabase dataset or
 * in a batch across a whole workspace.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces
{
    using Fog.LegacySupport.Intefaces;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using ESRI.ArcGIS.Geodatabase;
    
    
    [GuidAttribute("A3785D74-5132-4DD2-90AE-E2671EE05243")]
    [ComVisible(true)]
    public interface IAttributeIndicesUpdater
    {
        void Update(IDataset dataset);
        void BatchUpdate(IWorkspace workspace);
    }
}
