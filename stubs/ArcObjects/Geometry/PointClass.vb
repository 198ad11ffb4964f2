' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.PointClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class PointClass
        Inherits GeometryBase
        Implements IPoint, IConstructPoint

        Public Sub PutCoords(X As Double, Y As Double) Implements IPoint.PutCoords
            Me.X = X
            Me.Y = Y
        End Sub

        Public Sub QueryCoords(<Out> ByRef X As Double, <Out> ByRef Y As Double) Implements IPoint.QueryCoords
            X = Me.X
            Y = Me.Y
        End Sub

        ' A new point is empty: its coordinates are NaN until they are set.
        Public Property X As Double = Double.NaN Implements IPoint.X
        Public Property Y As Double = Double.NaN Implements IPoint.Y
        Public Property Z As Double = Double.NaN Implements IPoint.Z
        Public Property M As Double = Double.NaN Implements IPoint.M
        Public Property ID As Integer Implements IPoint.ID

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryPoint
            End Get
        End Property

        Public Overrides ReadOnly Property IsEmpty As Boolean
            Get
                Return Double.IsNaN(X) OrElse Double.IsNaN(Y)
            End Get
        End Property

        Public Overrides Sub SetEmpty()
            X = Double.NaN : Y = Double.NaN : Z = Double.NaN : M = Double.NaN
        End Sub

        Friend Sub SetVertex(v As Vertex)
            X = v.X : Y = v.Y : Z = v.Z : M = v.M : ID = v.ID
        End Sub

        ''' <summary>Puts a vertex into any IPoint.</summary>
        Friend Shared Sub Fill(p As IPoint, v As Vertex, sr As ISpatialReference)
            Dim own = TryCast(p, PointClass)
            If own IsNot Nothing Then
                own.SetVertex(v)
            Else
                p.PutCoords(v.X, v.Y) : p.Z = v.Z : p.M = v.M
            End If
            p.SpatialReference = sr
        End Sub

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            If IsEmpty Then Return NtsBridge.Factory.CreatePoint()
            Return NtsBridge.Factory.CreatePoint(New NetTopologySuite.Geometries.CoordinateZ(X, Y, Z))
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            If g.IsEmpty Then SetEmpty() Else SetVertex(Vertex.FromCoordinate(g.Coordinate))
        End Sub

        Friend Overrides Function AllVertices() As IEnumerable(Of Vertex)
            If IsEmpty Then Return New Vertex() {}
            Return {New Vertex(X, Y, Z, M, ID)}
        End Function

        Friend Overrides Sub MapVertices(f As Func(Of Vertex, Vertex))
            If Not IsEmpty Then SetVertex(f(New Vertex(X, Y, Z, M, ID)))
        End Sub

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New PointClass()
        End Function

        Protected Overrides Sub CopyContentFrom(source As GeometryBase)
            Dim p = DirectCast(source, PointClass)
            X = p.X : Y = p.Y : Z = p.Z : M = p.M : ID = p.ID
        End Sub

        Public Sub ConstructAlong(curve As ICurve, extension As esriSegmentExtension, distance As Double, asRatio As Boolean) Implements IConstructPoint.ConstructAlong
            curve.QueryPoint(extension, distance, asRatio, Me)
        End Sub
    End Class
End Namespace
