/*
 * Declares handler types for active-view events. After-draw receives the display and draw phase,
 * focus-map and selection changes take no arguments, and view refresh receives the view, phase,
 * data and envelope.
 */
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public delegate void IFOGActiveViewEvents_AfterDrawEventHandler(IDisplay display, esriViewDrawPhase phase);
    public delegate void IFOGActiveViewEvents_FocusMapChangedEventHandler();
    public delegate void IFOGActiveViewEvents_SelectionChangedEventHandler();
    public delegate void IFOGActiveViewEvents_ViewRefreshedEventHandler(IActiveView view, esriViewDrawPhase phase, object Data, IEnvelope envelope);
}
