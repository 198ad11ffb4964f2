/*
 * A COM-visible entry point that exposes two read-only factories, one for context event emitters
 * and one for project updaters.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using Fog.LegacySupport.Intefaces;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("1A4168FB-CF7D-44E6-958B-9A24399AE45C")]
    [ComVisible(true)]
    public interface IFogLegacyExtension {
        IFogLegacyContextEventFactory EventFactory { get; }
        IFogLegacyProjectUpdaterFactory ProjectUpdaterFactory { get; }
    }
}
