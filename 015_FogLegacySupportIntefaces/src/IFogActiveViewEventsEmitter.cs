/*
 * A COM-visible, disposable source of active-view events. Consumers register through Subscribe,
 * and ChangeDocument points the emitter at another ArcGIS document.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using System;
    using Fog.LegacySupport.Intefaces;
    using System.Runtime.InteropServices;
    using ESRI.ArcGIS.Framework;
    
    
    [GuidAttribute("2FD7474A-B25E-427C-BD39-21418642939C")]
    [ComVisible(true)]
    public interface IFogActiveViewEventsEmitter : IDisposable {
        void Subscribe(IFogActiveViewEventsConsumer consumer);
        void ChangeDocument(IDocument document);
    }
}
