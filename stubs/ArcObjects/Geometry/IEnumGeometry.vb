' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IEnumGeometry.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("9bcaf664-0121-2fa5-d013-781a7e12cbc3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumGeometry
        Function [Next]() As IGeometry
        Sub Reset()
        ReadOnly Property Count As Integer
    End Interface
End Namespace
