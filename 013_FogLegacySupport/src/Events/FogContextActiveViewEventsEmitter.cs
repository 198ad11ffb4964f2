/*
 * Emits active-view events for the active view of an ArcMap document to one subscribed consumer.
 * Both the constructor and ChangeDocument call Release before AddEvents, so switching documents
 * first detaches the emitter from the earlier view. Only the public Dispose calls Release; the
 * finalizer just drops the references.
 */
using System;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport.Events
{
    internal sealed partial class FogContextActiveViewEventsEmitter : FogActiveViewEventsEmitter, IFogActiveViewEventsEmitter, IDisposable
    {
        private IActiveView m_activeView;

        public FogContextActiveViewEventsEmitter(IDocument document)
        {
            ChangeDocument(document);
        }

        ~FogContextActiveViewEventsEmitter()
        {
            Dispose(false);
        }

        public void Subscribe(IFogActiveViewEventsConsumer consumer)
        {
            if (consumer == null)
            {
                throw new ArgumentNullException("consumer");
            }

            // A second call replaces the earlier consumer rather than adding to it.
            m_consumer = consumer;
        }

        public void ChangeDocument(IDocument document)
        {
            Release();

            // A document that is not an IMxDocument leaves the emitter detached after Release, and
            // no view events arrive until a later ChangeDocument call.
            var mxDocument = document as IMxDocument;
            if (mxDocument != null)
            {
                AddEvents(mxDocument.ActiveView);
            }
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

            m_activeView = null;
            m_consumer = null;
        }
        #endregion
    }
}
