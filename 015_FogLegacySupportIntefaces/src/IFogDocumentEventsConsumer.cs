/*
 * A COM-visible, disposable callback contract for document lifecycle events: new, open, save and
 * close. BeforeCloseDocument returns a bool, so the consumer answers before the close happens.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using System;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("8596C6FF-16BA-474F-90CE-50E4DDCA3471")]
    [ComVisible(true)]
    public interface IFogDocumentEventsConsumer : IDisposable {
        void OnSaveDocument();
        void NewDocument();
        void OpenDocument();
        void CloseDocument();
        bool BeforeCloseDocument();
        void ActiveViewChanged();
        void SaveDocument();
    }
}
