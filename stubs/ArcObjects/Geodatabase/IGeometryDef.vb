' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IGeometryDef.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("1f3212fe-45c3-9f15-1940-1622a8964ceb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryDef
    End Interface
End Namespace
