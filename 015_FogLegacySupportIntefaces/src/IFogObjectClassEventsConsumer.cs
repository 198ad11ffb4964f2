/*
 * A COM-visible, disposable callback contract for object-class changes, where each callback
 * receives the geodatabase object that was created, changed or deleted.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using System;
    using Fog.LegacySupport.Intefaces;
    using System.Runtime.InteropServices;
    using ESRI.ArcGIS.Geodatabase;
    
    
    [GuidAttribute("54A3AAF2-3A3B-41CB-B0AC-7FFB7873027B")]
    [ComVisible(true)]
    public interface IFogObjectClassEventsConsumer : IDisposable {
        void OnChange(IObject objectInvolved);
        void OnCreate(IObject objectInvolved);
        void OnDelete(IObject objectInvolved);
    }
}
