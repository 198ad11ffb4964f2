' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IPointPlacementPriorities.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("0c4d606e-3977-3102-63de-fb6d8de4d3e0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPointPlacementPriorities
        Property AboveCenter As Integer
        Property AboveLeft As Integer
        Property AboveRight As Integer
        Property BelowCenter As Integer
        Property BelowLeft As Integer
        Property BelowRight As Integer
        Property CenterLeft As Integer
        Property CenterRight As Integer
    End Interface
End Namespace
