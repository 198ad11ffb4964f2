' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IActiveViewEvents_FocusMapChangedEventHandler.

Namespace ESRI.ArcGIS.Carto
    Public Delegate Sub IActiveViewEvents_FocusMapChangedEventHandler()
End Namespace
