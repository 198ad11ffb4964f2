' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILegendItem.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("933c4291-1e78-6089-9bfe-b1ab1e852695"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILegendItem
    End Interface
End Namespace
