namespace FOG.Common
{
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using FOG.Interfaces;

/// <summary>
/// ESRI return an instance each time the IActiveView is being accessed, thus we can
/// not use it as a listener of events. The IMxDocument returns always with the same
/// instance and hance can be used to register for the ActiveView events. This class
/// initializes the events for the ActiveView of a document and forwards them to its
/// own listeners.
/// </summary>
public sealed partial class FOGActiveViewEvents : IFogActiveViewEvents
{
    private IActiveView m_activeView;

    public FOGActiveViewEvents(IDocument document)
    {
        this.ChangeDocument(document);
    }

    #region IFogActiveViewEvents Members

    /// <summary>
    /// Event generated after the view has drawn a phase.
    /// </summary>
    public event IFOGActiveViewEvents_AfterDrawEventHandler AfterDraw;

    /// <summary>
    /// Event generated when the associated IActiveView interface has signalled that it has been refreshed after drawing phase
    /// </summary>
    public event IFOGActiveViewEvents_ViewRefreshedEventHandler ViewRefreshed;

    /// <summary>
    /// Event generated when the associated IActiveView interface has received a change to its focus map.
    /// </summary>
    public event IFOGActiveViewEvents_FocusMapChangedEventHandler FocusMapChanged;

    /// <summary>
    /// Event generated when the associated IActiveView  has experienced a change in its selection state
    /// </summary>
    public event IFOGActiveViewEvents_SelectionChangedEventHandler SelectionChanged;

    public void ChangeDocument(IDocument document)
    {
        // Events from the previous view are detached before attaching, so a handler is never
        // subscribed twice.
        this.Release();
        IMxDocument mxDoc = document as IMxDocument;
        // Documents that are not ArcMap documents leave the object with no view events.
        if (mxDoc != null)
            AddEvents(mxDoc.ActiveView);
    }

    #endregion

    #region Event Handlers

    private void OnViewRefreshed(IActiveView view, esriViewDrawPhase phase, object data,
        IEnvelope envelope)
    {
        // The other forwarders do not catch, so listener exceptions propagate back into the view's
        // event dispatch.
        if (ViewRefreshed != null)
            ViewRefreshed(view, phase, data, envelope);
    }

    private void OnAfterDraw(IDisplay display, esriViewDrawPhase phase)
    {
        // Exceptions from listeners are swallowed so that a failing handler does not disrupt the
        // map drawing.
        try
        {
            if (AfterDraw != null)
                AfterDraw(display, phase);
        }
        catch { }
    }

    private void OnFocusMapChanged()
    {
        if (FocusMapChanged != null)
            FocusMapChanged();
    }

    private void OnActiveViewSelectionChanged()
    {
        if (SelectionChanged != null)
            SelectionChanged();
    }

    #endregion
}
}
