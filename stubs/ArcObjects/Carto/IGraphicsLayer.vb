' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IGraphicsLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("1e276283-4511-a6d2-6ca1-9cb091e09682"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGraphicsLayer
    End Interface
End Namespace
