' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialIndex.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("f77a6076-9e0c-6efd-ddb5-ebfa8fbb1794"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialIndex
        Property AllowIndexing As Boolean
        Sub Invalidate()
    End Interface
End Namespace
