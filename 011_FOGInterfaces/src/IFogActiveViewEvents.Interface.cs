/*
 * Exposes four active-view events: after draw, view refreshed, focus map changed and selection
 * changed. ChangeDocument takes another ArcGIS document, and Release ends its use.
 */
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    public interface IFogActiveViewEvents
    {
        event IFOGActiveViewEvents_AfterDrawEventHandler AfterDraw;
        event IFOGActiveViewEvents_ViewRefreshedEventHandler ViewRefreshed;
        event IFOGActiveViewEvents_FocusMapChangedEventHandler FocusMapChanged;
        event IFOGActiveViewEvents_SelectionChangedEventHandler SelectionChanged;

        void Release();
        void ChangeDocument(IDocument document);
    }
}
