' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeometryBagClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class GeometryBagClass
        Implements GeometryBag, IGeometryBag, IGeometryCollection, IGeometry

        Private ReadOnly _bag As New Dictionary(Of String, Object)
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
        Public Property GeometryCount As Integer Implements IGeometryCollection.GeometryCount
        Public ReadOnly Property Geometry(Index As Integer) As IGeometry Implements IGeometryCollection.Geometry
            Get
                Return StandInBag.GetValue(Of IGeometry)(_bag, "Geometry", Index)
            End Get
        End Property
        Public Sub AddGeometry(inGeometry As IGeometry, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IGeometryCollection.AddGeometry
        End Sub
        Public Sub AddGeometryCollection(newGeometries As IGeometryCollection) Implements IGeometryCollection.AddGeometryCollection
        End Sub
        Public Sub RemoveGeometries(Index As Integer, count As Integer) Implements IGeometryCollection.RemoveGeometries
        End Sub
    End Class
End Namespace
