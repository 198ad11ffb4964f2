' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IIdentify.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("d06b74f7-b424-e024-b10f-f75d174840d3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IIdentify
        Function Identify(pGeom As IGeometry) As IArray
    End Interface
End Namespace
