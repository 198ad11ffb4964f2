' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeometryBagClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class GeometryBagClass
        Implements GeometryBag, IGeometryBag, IGeometryCollection, IGeometry

        Private ReadOnly _geometries As New List(Of IGeometry)

        Public ReadOnly Property GeometryCount As Integer Implements IGeometryCollection.GeometryCount
            Get
                Return _geometries.Count
            End Get
        End Property

        Public ReadOnly Property Geometry(Index As Integer) As IGeometry Implements IGeometryCollection.Geometry
            Get
                Return _geometries(Index)
            End Get
        End Property

        Public Sub AddGeometry(inGeometry As IGeometry, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IGeometryCollection.AddGeometry
            _geometries.Add(inGeometry)
        End Sub

        Public Sub AddGeometryCollection(newGeometries As IGeometryCollection) Implements IGeometryCollection.AddGeometryCollection
            For i = 0 To newGeometries.GeometryCount - 1
                _geometries.Add(newGeometries.Geometry(i))
            Next
        End Sub

        Public Sub RemoveGeometries(Index As Integer, count As Integer) Implements IGeometryCollection.RemoveGeometries
            _geometries.RemoveRange(Index, count)
        End Sub

        Public Property GeometryType As esriGeometryType Implements IGeometry.GeometryType
        Public Property Dimension As esriGeometryDimension Implements IGeometry.Dimension
        Public Property SpatialReference As ISpatialReference Implements IGeometry.SpatialReference
        Public Property IsEmpty As Boolean Implements IGeometry.IsEmpty
        Public Sub SetEmpty() Implements IGeometry.SetEmpty
        End Sub
        Public Property Envelope As IEnvelope Implements IGeometry.Envelope
        Public Sub QueryEnvelope(outEnvelope As IEnvelope) Implements IGeometry.QueryEnvelope
        End Sub
        Public Sub Project(newReferenceSystem As ISpatialReference) Implements IGeometry.Project
        End Sub
        Public Sub SnapToSpatialReference() Implements IGeometry.SnapToSpatialReference
        End Sub
    End Class
End Namespace
