' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ITopologicalOperator4.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("41d948f5-8bdc-9b7f-ae5a-09d6bf6fb963"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITopologicalOperator4
        Inherits ITopologicalOperator3
        Function Cut2(cutter As IPolyline) As IGeometryCollection
    End Interface
End Namespace
