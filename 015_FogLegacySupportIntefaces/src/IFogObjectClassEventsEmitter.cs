/*
 * A COM-visible, disposable source of object-class events, where a consumer implementing
 * IFogObjectClassEventsConsumer registers through Subscribe.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using System;
    using Fog.LegacySupport.Intefaces;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("86007EA0-982C-42F2-836B-2D5520183D69")]
    [ComVisible(true)]
    public interface IFogObjectClassEventsEmitter : IDisposable {
        void Subscribe(IFogObjectClassEventsConsumer consumer);
    }
}
