' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometryCollection.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("544b432c-6d0e-b096-1750-ee634cacaf27"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryCollection
        ReadOnly Property GeometryCount As Integer
        ReadOnly Property Geometry(Index As Integer) As IGeometry
        Sub AddGeometry(inGeometry As IGeometry, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing)
        Sub AddGeometryCollection(newGeometries As IGeometryCollection)
        Sub RemoveGeometries(Index As Integer, count As Integer)
    End Interface
End Namespace
