' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.GeometryBagClass.

Namespace ESRI.ArcGIS.Geometry
    ''' <summary>A list of geometries kept as they are (by reference), also enumerable as IEnumGeometry.</summary>
    Public Class GeometryBagClass
        Inherits GeometryBase
        Implements GeometryBag, IGeometryCollection, IEnumGeometry

        Private _geometries As New List(Of IGeometry)
        Private _next As Integer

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
            _geometries.Insert(GeometryOps.InsertPosition(_geometries.Count, before, after), inGeometry)
        End Sub

        Public Sub AddGeometryCollection(newGeometries As IGeometryCollection) Implements IGeometryCollection.AddGeometryCollection
            For i = 0 To newGeometries.GeometryCount - 1
                _geometries.Add(newGeometries.Geometry(i))
            Next
        End Sub

        Public Sub RemoveGeometries(Index As Integer, count As Integer) Implements IGeometryCollection.RemoveGeometries
            _geometries.RemoveRange(Index, count)
        End Sub

        Public Function [Next]() As IGeometry Implements IEnumGeometry.Next
            If _next >= _geometries.Count Then Return Nothing
            _next += 1
            Return _geometries(_next - 1)
        End Function

        Public Sub Reset() Implements IEnumGeometry.Reset
            _next = 0
        End Sub

        Public ReadOnly Property Count As Integer Implements IEnumGeometry.Count
            Get
                Return _geometries.Count
            End Get
        End Property

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryBag
            End Get
        End Property

        Friend Overrides ReadOnly Property TopoDimension As Integer
            Get
                Dim own = _geometries.OfType(Of GeometryBase)()
                Return If(own.Any(), own.Max(Function(g) g.TopoDimension), 2)
            End Get
        End Property

        Public Overrides ReadOnly Property IsEmpty As Boolean
            Get
                Return _geometries.All(Function(g) g Is Nothing OrElse g.IsEmpty)
            End Get
        End Property

        Public Overrides Sub SetEmpty()
            _geometries.Clear()
            _next = 0
        End Sub

        ''' <summary>Each geometry in the bag is projected too (one without a spatial reference of its own from the bag's).</summary>
        Public Overrides Sub Project(newReferenceSystem As ISpatialReference)
            For Each g In _geometries
                If g IsNot Nothing AndAlso g.SpatialReference Is Nothing Then g.SpatialReference = SpatialReference
                g?.Project(newReferenceSystem)
            Next
            SpatialReference = newReferenceSystem
        End Sub

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            Return NtsBridge.Factory.CreateGeometryCollection(_geometries.Where(Function(g) g IsNot Nothing).Select(Function(g) NtsBridge.ToNts(g)).ToArray())
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            SetEmpty()
            For i = 0 To g.NumGeometries - 1
                _geometries.Add(NtsBridge.FromNts(g.GetGeometryN(i), SpatialReference))
            Next
        End Sub

        Friend Overrides Function AllVertices() As IEnumerable(Of Vertex)
            Return _geometries.OfType(Of GeometryBase)().SelectMany(Function(g) g.AllVertices())
        End Function

        Friend Overrides Sub MapVertices(f As Func(Of Vertex, Vertex))
            For Each g In _geometries.OfType(Of GeometryBase)()
                g.MapVertices(f)
            Next
        End Sub

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New GeometryBagClass()
        End Function

        Protected Overrides Sub CopyContentFrom(source As GeometryBase)
            _geometries = DirectCast(source, GeometryBagClass)._geometries.Select(Function(g) If(TypeOf g Is GeometryBase, DirectCast(g, GeometryBase).CloneGeometry(), g)).ToList()
            _next = 0
        End Sub
    End Class
End Namespace
