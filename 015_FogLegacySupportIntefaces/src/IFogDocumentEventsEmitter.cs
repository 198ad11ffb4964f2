/*
 * A COM-visible, disposable source of document events, where an IFogDocumentEventsConsumer
 * registers through Subscribe.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using System;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("34B7B311-6D89-43D4-B1D5-99AF8E9BCA8B")]
    [ComVisible(true)]
    public interface IFogDocumentEventsEmitter : IDisposable {
        void Subscribe(IFogDocumentEventsConsumer consumer);
    }
}
