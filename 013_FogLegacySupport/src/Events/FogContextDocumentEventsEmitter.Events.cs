using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;

namespace Fog.LegacySupport.Events
{
    internal sealed partial class FogContextDocumentEventsEmitter
    {
        /// <summary>
        /// A document that is not an IMxDocument leaves the emitter with no document events hooked.
        /// </summary>
        public FogContextDocumentEventsEmitter(IDocument document)
        {
            m_document = document as IMxDocument;
            AddEvents();
        }

        private void AddEvents()
        {
            if (m_document == null)
            {
                return;
            }

            var events = (IDocumentEvents_Event)m_document;
            events.NewDocument += OnNewDocument;
            events.OpenDocument += OnOpenDocument;
            events.BeforeCloseDocument += OnBeforeCloseDocument;
            events.CloseDocument += OnCloseDocument;
            events.ActiveViewChanged += OnActiveViewChanged;
        }

        private void Release()
        {
            if (m_document == null)
            {
                return;
            }

            var events = (IDocumentEvents_Event)m_document;
            events.NewDocument -= OnNewDocument;
            events.OpenDocument -= OnOpenDocument;
            events.BeforeCloseDocument -= OnBeforeCloseDocument;
            events.CloseDocument -= OnCloseDocument;
            events.ActiveViewChanged -= OnActiveViewChanged;
        }
    }
}
