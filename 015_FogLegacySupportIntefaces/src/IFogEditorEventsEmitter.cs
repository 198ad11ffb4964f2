/*
 * A COM-visible, disposable source of editor events, where an IFogEditorEventsConsumer registers
 * through Subscribe.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using System;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("561F1E86-F303-462E-A505-AA055C9FB142")]
    [ComVisible(true)]
    public interface IFogEditorEventsEmitter : IDisposable {
        void Subscribe(IFogEditorEventsConsumer consumer);
    }
}
