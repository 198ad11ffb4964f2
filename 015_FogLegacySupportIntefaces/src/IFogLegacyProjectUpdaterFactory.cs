/*
 * A COM-visible factory whose single method hands out an IAttributeIndicesUpdater for updating
 * attribute indices.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using Fog.LegacySupport.Intefaces;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("CEA33EA8-E5E9-47D1-863E-4D91A9E3811F")]
    [ComVisible(true)]
    public interface IFogLegacyProjectUpdaterFactory {
        IAttributeIndicesUpdater CreateAttributeIndexUpdater();
    }
}
