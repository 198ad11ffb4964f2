' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeometryDefClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class GeometryDefClass
        Implements IGeometryDef, IGeometryDefEdit

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public WriteOnly Property GeometryType_2 As esriGeometryType Implements IGeometryDefEdit.GeometryType_2
            Set(value As esriGeometryType)
                GeometryType = value
            End Set
        End Property
        Public WriteOnly Property SpatialReference_2 As ISpatialReference Implements IGeometryDefEdit.SpatialReference_2
            Set(value As ISpatialReference)
                SpatialReference = value
            End Set
        End Property
        Public WriteOnly Property HasZ_2 As Boolean Implements IGeometryDefEdit.HasZ_2
            Set(value As Boolean)
                HasZ = value
            End Set
        End Property
        Public WriteOnly Property HasM_2 As Boolean Implements IGeometryDefEdit.HasM_2
            Set(value As Boolean)
                HasM = value
            End Set
        End Property

        Public Property GeometryType As esriGeometryType Implements IGeometryDef.GeometryType
        Public Property SpatialReference As ISpatialReference Implements IGeometryDef.SpatialReference
        Public Property HasZ As Boolean Implements IGeometryDef.HasZ
        Public Property HasM As Boolean Implements IGeometryDef.HasM
        Public Property GridCount As Integer Implements IGeometryDef.GridCount
        Public ReadOnly Property GridSize(Index As Integer) As Double Implements IGeometryDef.GridSize
            Get
                Return StandInBag.GetValue(Of Double)(_bag, "GridSize", Index)
            End Get
        End Property
    End Class
End Namespace
