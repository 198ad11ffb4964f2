' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IRelationalOperator.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("9eb580f3-2370-cbf7-b6a2-b8c23cafc191"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRelationalOperator
        Function Contains(other As IGeometry) As Boolean
        Function Crosses(other As IGeometry) As Boolean
        Function Disjoint(other As IGeometry) As Boolean
        Function Equals(other As IGeometry) As Boolean
        Function Overlaps(other As IGeometry) As Boolean
        Function Touches(other As IGeometry) As Boolean
        Function Within(other As IGeometry) As Boolean
    End Interface
End Namespace
