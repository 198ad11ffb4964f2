/*
 * A COM-visible, disposable callback contract for active-view events. It covers draw phases, view
 * refreshes with the refreshed envelope and extra data, focus map changes and selection changes.
 */
#pragma warning disable 1591

namespace Fog.LegacySupport.Intefaces {
    using System;
    using System.Runtime.InteropServices;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Geometry;
    
    
    [GuidAttribute("06987E19-0604-426A-8B49-41C6EE3C69A4")]
    [ComVisible(true)]
    public interface IFogActiveViewEventsConsumer : IDisposable {
        void AfterDraw(IDisplay display, esriViewDrawPhase phase);
        void ViewRefreshed(IActiveView view, esriViewDrawPhase phase, object data, IEnvelope envelope);
        void FocusMapChanged();
        void SelectionChanged();
    }
}
