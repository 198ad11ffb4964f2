' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.MultipointClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class MultipointClass
        Implements IMultipoint, IPointCollection, IGeometry, IZAware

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
        Public Property PointCount As Integer Implements IPointCollection.PointCount
        Public ReadOnly Property Point(i As Integer) As IPoint Implements IPointCollection.Point
            Get
                Return StandInBag.GetValue(Of IPoint)(_bag, "Point", i)
            End Get
        End Property
        Public Sub UpdatePoint(i As Integer, p As IPoint) Implements IPointCollection.UpdatePoint
        End Sub
        Public Sub AddPoint(inPoint As IPoint, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IPointCollection.AddPoint
        End Sub
        Public Property ZAware As Boolean Implements IZAware.ZAware
        Public Sub DropZs() Implements IZAware.DropZs
        End Sub
    End Class
End Namespace
