' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IActiveViewEvents_SelectionChangedEventHandler.

Namespace ESRI.ArcGIS.Carto
    Public Delegate Sub IActiveViewEvents_SelectionChangedEventHandler()
End Namespace
