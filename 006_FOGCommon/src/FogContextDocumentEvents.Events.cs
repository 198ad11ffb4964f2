using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;

namespace FOG.Common
{
    public sealed partial class FogContextDocumentEvents
    {
        /// <summary>
        /// A document that is not an IMxDocument leaves the object with no document events hooked.
        /// </summary>
        public FogContextDocumentEvents(IDocument document)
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

        /// <summary>
        /// Detaches the handlers from the document; a second call does nothing.
        /// </summary>
        public void Release()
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
            m_document = null;
        }
    }
}
