' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IBivariateRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("b9efae3d-227f-b356-2112-653397913882"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IBivariateRenderer
    End Interface
End Namespace
