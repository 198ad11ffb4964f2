/*
 * Document-event emitter that keeps one consumer and detaches through Release when it is disposed.
 * The finalizer path skips Release and only clears m_document and m_consumer, so detaching needs
 * an explicit Dispose call.
 */
using System;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport.Events
{
    internal sealed partial class FogContextDocumentEventsEmitter : FogDocumentEventsEmitter, IFogDocumentEventsEmitter, IDisposable
    {
        private IMxDocument m_document;

        ~FogContextDocumentEventsEmitter()
        {
            Dispose(false);
        }

        public void Subscribe(IFogDocumentEventsConsumer consumer)
        {
            if (consumer == null)
            {
                throw new ArgumentNullException("consumer");
            }

            // This replaces any earlier consumer; a null argument throws before the field changes.
            m_consumer = consumer;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                Release();
                GC.SuppressFinalize(this);
            }

            m_document = null;
            m_consumer = null;
        }
        #endregion
    }
}
