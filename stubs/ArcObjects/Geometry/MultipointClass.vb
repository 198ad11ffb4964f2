' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.MultipointClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class MultipointClass
        Inherits GeometryBase
        Implements IMultipoint, IPointCollection4, IGeometryCollection

        Friend Pts As New List(Of Vertex)

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryMultipoint
            End Get
        End Property

        Public Overrides ReadOnly Property IsEmpty As Boolean
            Get
                Return Pts.Count = 0
            End Get
        End Property

        Public Overrides Sub SetEmpty()
            Pts.Clear()
        End Sub

        ''' <summary>Points standing twice are kept once.</summary>
        Public Overrides Sub Simplify()
            ' Duplicates are found only where X and Y are exactly equal, with no tolerance from
            ' the spatial reference, whereas ArcObjects simplifies a multipoint within the spatial
            ' reference's tolerance.
            Dim seen As New HashSet(Of (Double, Double))
            Pts = Pts.Where(Function(v) seen.Add((v.X, v.Y))).ToList()
            MyBase.Simplify()
        End Sub

        Public ReadOnly Property PointCount As Integer Implements IPointCollection.PointCount
            Get
                Return Pts.Count
            End Get
        End Property

        Public ReadOnly Property Point(i As Integer) As IPoint Implements IPointCollection.Point
            Get
                Return Pts(i).ToPoint(SpatialReference)
            End Get
        End Property

        Public Sub UpdatePoint(i As Integer, p As IPoint) Implements IPointCollection.UpdatePoint
            Pts(i) = Vertex.FromPoint(p)
        End Sub

        Public Sub AddPoint(inPoint As IPoint, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IPointCollection.AddPoint
            Pts.Insert(GeometryOps.InsertPosition(Pts.Count, before, after), Vertex.FromPoint(inPoint))
        End Sub

        ' ---- IGeometryCollection: the points, each a geometry of its own ----

        Public ReadOnly Property GeometryCount As Integer Implements IGeometryCollection.GeometryCount
            Get
                Return Pts.Count
            End Get
        End Property

        Public ReadOnly Property Geometry(Index As Integer) As IGeometry Implements IGeometryCollection.Geometry
            Get
                Return Pts(Index).ToPoint(SpatialReference)
            End Get
        End Property

        Public Sub AddGeometry(inGeometry As IGeometry, Optional ByRef before As Object = Nothing, Optional ByRef after As Object = Nothing) Implements IGeometryCollection.AddGeometry
            AddPoint(DirectCast(inGeometry, IPoint), before, after)
        End Sub

        Public Sub AddGeometryCollection(newGeometries As IGeometryCollection) Implements IGeometryCollection.AddGeometryCollection
            For i = 0 To newGeometries.GeometryCount - 1
                Pts.Add(Vertex.FromPoint(DirectCast(newGeometries.Geometry(i), IPoint)))
            Next
        End Sub

        Public Sub RemoveGeometries(Index As Integer, count As Integer) Implements IGeometryCollection.RemoveGeometries
            Pts.RemoveRange(Index, count)
        End Sub

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            Return NtsBridge.Factory.CreateMultiPointFromCoords(Pts.Select(Function(v) v.ToCoordinate()).ToArray())
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            Pts = NtsBridge.PartsOfDimension(g, NetTopologySuite.Geometries.Dimension.Point).Coordinates.Select(Function(c) Vertex.FromCoordinate(c)).ToList()
        End Sub

        Friend Overrides Function AllVertices() As IEnumerable(Of Vertex)
            Return Pts
        End Function

        Friend Overrides Sub MapVertices(f As Func(Of Vertex, Vertex))
            For i = 0 To Pts.Count - 1
                Pts(i) = f(Pts(i))
            Next
        End Sub

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New MultipointClass()
        End Function

        Protected Overrides Sub CopyContentFrom(source As GeometryBase)
            Pts = New List(Of Vertex)(DirectCast(source, MultipointClass).Pts)
        End Sub
    End Class
End Namespace
