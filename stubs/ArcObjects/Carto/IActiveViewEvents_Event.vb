' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IActiveViewEvents_Event.

Namespace ESRI.ArcGIS.Carto
    <ComVisible(False)>
    Public Interface IActiveViewEvents_Event
        Event ViewRefreshed As IActiveViewEvents_ViewRefreshedEventHandler
        Event AfterDraw As IActiveViewEvents_AfterDrawEventHandler
        Event FocusMapChanged As IActiveViewEvents_FocusMapChangedEventHandler
        Event SelectionChanged As IActiveViewEvents_SelectionChangedEventHandler
    End Interface
End Namespace
