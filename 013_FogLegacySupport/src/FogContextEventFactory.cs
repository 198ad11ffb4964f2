/*
 * Each Create method builds a new emitter for the ArcGIS object it is given and returns it through
 * its interface, so callers never see the internal emitter classes. Nothing is cached: two calls
 * with the same document give two independent emitters. Each of those needs its own Subscribe and
 * Dispose.
 */
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using Fog.LegacySupport.Events;
using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport
{
    /// <summary>
    /// Creates emitters that project events originating from ArcGIS
    /// onto the consumer interfaces
    /// </summary>
    public class FogContextEventFactory : IFogLegacyContextEventFactory
    {
        #region IFogLegacyContextEventFactory Members

        public IFogObjectClassEventsEmitter CreateObjectClassEventsEmitter(
            IObjectClass objectClass)
        {
            return new FogObjectClassEventsEmitter(objectClass);
        }

        public IFogEditorEventsEmitter CreateEditorEventsEmitter(
            IEditor editor)
        {
            return new FogEditorEventsEmitter(editor);
        }

        public IFogDocumentEventsEmitter CreateDocumentEventsEmitter(
            IDocument document)
        {
            return new FogContextDocumentEventsEmitter(document);
        }

        /// <summary>
        /// The active-view emitter attaches to the document's active view inside its constructor,
        /// through ChangeDocument.
        /// </summary>
        public IFogActiveViewEventsEmitter CreateActiveViewEventsEmitter(
            IDocument document)
        {
            return new FogContextActiveViewEventsEmitter(document);
        }

        #endregion
    }
}
