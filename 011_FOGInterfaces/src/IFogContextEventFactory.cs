using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    /// <summary>
    /// This interface is for creating objects that will help convert ESRI events
    /// to FOG events.
    /// </summary>
    public interface IFogContextEventFactory
    {
        /// <summary>
        /// Creates ObjectClassEvents emitter.
        /// </summary>
        /// <param name="objectClass">Object class to convert.</param>
        /// <returns>For table classes returns Object class events emitter.
        /// For feature class returns FeatureClass events emitter.</returns>
        IFogObjectClassEvents CreateObjectClassEventsEmitter(IObjectClass objectClass);

        /// <summary>
        /// Creates ESRI editor events converter.
        /// </summary>
        /// <returns>Ready to use editor event bridge.</returns>
        IFogEditorEvents CreateEditorEventsEmitter(IEditor editor, IFogExtension extension);

        /// <summary>
        /// Creates ESRI document events converter.
        /// </summary>
        IFogDocumentEvents CreateDocumentEventsEmitter(IDocument document);
        /// <summary>
        /// Makes the active view event emitter for a document.
        /// </summary>
        IFogActiveViewEvents CreateActiveViewEventsEmitter(IDocument document);
    }
}
