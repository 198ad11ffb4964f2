' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IGeometryDef.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Geometry definition that lacks ArcObjects' AvgNumPoints property.
    ''' </summary>
    <ComImport, Guid("1f3212fe-45c3-9f15-1940-1622a8964ceb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryDef
        ReadOnly Property GeometryType As esriGeometryType
        ReadOnly Property SpatialReference As ISpatialReference
        ReadOnly Property HasZ As Boolean
        ReadOnly Property HasM As Boolean
        ReadOnly Property GridCount As Integer
        ReadOnly Property GridSize(Index As Integer) As Double
    End Interface
End Namespace
