/*
 * Binds the inherited active-view event handling to the active view of an ArcMap document, calling
 * the inherited Release before each rebinding; a document that is not an IMxDocument gets no view
 * attached.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Carto;

namespace FOG.Common.ArcGisSystem.Events
{
    public sealed partial class FogContextActiveViewEvents : FogActiveViewEvents, FOG.Interfaces.IFogActiveViewEvents
    {
        private IActiveView m_activeView;

        public FogContextActiveViewEvents(IDocument document)
        {
            ChangeDocument(document);
        }

        public void ChangeDocument(IDocument document)
        {
            Release();
            if (document is IMxDocument)
                AddEvents((((IMxDocument) document)).ActiveView);
        }
    }
}
