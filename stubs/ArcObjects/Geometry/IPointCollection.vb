' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPointCollection.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("566e8e7f-0294-b041-22e3-6684a67589c0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPointCollection
        ReadOnly Property PointCount As Integer
        ReadOnly Property Point(i As Integer) As IPoint
        Sub UpdatePoint(i As Integer, p As IPoint)
        Sub AddPoint(inPoint As IPoint, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing)
    End Interface
End Namespace
