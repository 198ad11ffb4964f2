' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometryFactory.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("f1102eb3-0cda-b6ed-5dbc-0b3339b1315b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryFactory
        Function CreateGeometryFromEnumerator(enumGeometries As IEnumGeometry) As IGeometry
    End Interface
End Namespace
