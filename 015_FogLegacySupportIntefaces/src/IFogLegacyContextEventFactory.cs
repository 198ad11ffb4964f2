/*
 * A COM-visible factory that builds each kind of event emitter from its ArcGIS source: an object
 * class, an editor or a document. The document-events emitter and the active-view-events emitter
 * are both created from an IDocument, and missing XML-doc warnings are turned off here.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using Fog.LegacySupport.Intefaces;
    using System.Runtime.InteropServices;
    using ESRI.ArcGIS.Editor;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.Geodatabase;
    
    
    [GuidAttribute("831BDF60-3291-4E39-8823-5160DE4D81DA")]
    [ComVisible(true)]
    public interface IFogLegacyContextEventFactory {
        IFogObjectClassEventsEmitter CreateObjectClassEventsEmitter(IObjectClass objectClass);
        IFogEditorEventsEmitter CreateEditorEventsEmitter(IEditor editor);
        IFogDocumentEventsEmitter CreateDocumentEventsEmitter(IDocument document);
        IFogActiveViewEventsEmitter CreateActiveViewEventsEmitter(IDocument document);
    }
}
