' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.EnvelopeClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class EnvelopeClass
        Inherits GeometryBase
        Implements IEnvelope, IArea

        Public Sub PutCoords(XMin As Double, YMin As Double, XMax As Double, YMax As Double) Implements IEnvelope.PutCoords
            Me.XMin = XMin
            Me.YMin = YMin
            Me.XMax = XMax
            Me.YMax = YMax
        End Sub

        Public Sub QueryCoords(<Out> ByRef XMin As Double, <Out> ByRef YMin As Double, <Out> ByRef XMax As Double, <Out> ByRef YMax As Double) Implements IEnvelope.QueryCoords
            XMin = Me.XMin
            YMin = Me.YMin
            XMax = Me.XMax
            YMax = Me.YMax
        End Sub

        Public Property Width As Double Implements IEnvelope.Width
            Get
                Return XMax - XMin
            End Get
            Set(value As Double)
                XMax = XMin + value
            End Set
        End Property

        Public Property Height As Double Implements IEnvelope.Height
            Get
                Return YMax - YMin
            End Get
            Set(value As Double)
                YMax = YMin + value
            End Set
        End Property

        Public Sub CenterAt(p As IPoint) Implements IEnvelope.CenterAt
            Dim w = Width, h = Height
            PutCoords(p.X - w / 2, p.Y - h / 2, p.X + w / 2, p.Y + h / 2)
        End Sub

        Public Sub Expand(dx As Double, dy As Double, asRatio As Boolean) Implements IEnvelope.Expand
            Dim w = If(asRatio, Width * dx, Width + 2 * dx), h = If(asRatio, Height * dy, Height + 2 * dy)
            Dim cx = (XMin + XMax) / 2, cy = (YMin + YMax) / 2
            PutCoords(cx - w / 2, cy - h / 2, cx + w / 2, cy + h / 2)
        End Sub

        Public Sub Union(inEnvelope As IEnvelope) Implements IEnvelope.Union
            If inEnvelope Is Nothing OrElse inEnvelope.IsEmpty Then Return
            If IsEmpty Then PutCoords(inEnvelope.XMin, inEnvelope.YMin, inEnvelope.XMax, inEnvelope.YMax) : Return
            PutCoords(Math.Min(XMin, inEnvelope.XMin), Math.Min(YMin, inEnvelope.YMin), Math.Max(XMax, inEnvelope.XMax), Math.Max(YMax, inEnvelope.YMax))
        End Sub

        ' A new envelope is empty: its coordinates are NaN until they are set.
        Public Property XMin As Double = Double.NaN Implements IEnvelope.XMin
        Public Property YMin As Double = Double.NaN Implements IEnvelope.YMin
        Public Property XMax As Double = Double.NaN Implements IEnvelope.XMax
        Public Property YMax As Double = Double.NaN Implements IEnvelope.YMax

        Public Sub Intersect(inEnvelope As IEnvelope) Implements IEnvelope.Intersect
            If IsEmpty OrElse inEnvelope Is Nothing OrElse inEnvelope.IsEmpty OrElse inEnvelope.XMin > XMax OrElse inEnvelope.XMax < XMin OrElse
               inEnvelope.YMin > YMax OrElse inEnvelope.YMax < YMin Then
                SetEmpty()
                Return
            End If
            PutCoords(Math.Max(XMin, inEnvelope.XMin), Math.Max(YMin, inEnvelope.YMin), Math.Min(XMax, inEnvelope.XMax), Math.Min(YMax, inEnvelope.YMax))
        End Sub

        Public Property LowerLeft As IPoint Implements IEnvelope.LowerLeft
            Get
                Return New Vertex(XMin, YMin).ToPoint(SpatialReference)
            End Get
            Set(value As IPoint)
                XMin = value.X : YMin = value.Y
            End Set
        End Property

        Public Property LowerRight As IPoint Implements IEnvelope.LowerRight
            Get
                Return New Vertex(XMax, YMin).ToPoint(SpatialReference)
            End Get
            Set(value As IPoint)
                XMax = value.X : YMin = value.Y
            End Set
        End Property

        Public Property UpperLeft As IPoint Implements IEnvelope.UpperLeft
            Get
                Return New Vertex(XMin, YMax).ToPoint(SpatialReference)
            End Get
            Set(value As IPoint)
                XMin = value.X : YMax = value.Y
            End Set
        End Property

        Public Property UpperRight As IPoint Implements IEnvelope.UpperRight
            Get
                Return New Vertex(XMax, YMax).ToPoint(SpatialReference)
            End Get
            Set(value As IPoint)
                XMax = value.X : YMax = value.Y
            End Set
        End Property

        Public ReadOnly Property Area As Double Implements IArea.Area
            Get
                Return If(IsEmpty, 0, Width * Height)
            End Get
        End Property

        Public ReadOnly Property Centroid As IPoint Implements IArea.Centroid
            Get
                If IsEmpty Then Return New PointClass With {.SpatialReference = SpatialReference}
                Return New Vertex((XMin + XMax) / 2, (YMin + YMax) / 2).ToPoint(SpatialReference)
            End Get
        End Property

        Public ReadOnly Property LabelPoint As IPoint Implements IArea.LabelPoint
            Get
                Return Centroid
            End Get
        End Property

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryEnvelope
            End Get
        End Property

        Public Overrides ReadOnly Property IsEmpty As Boolean
            Get
                Return Double.IsNaN(XMin) OrElse Double.IsNaN(YMin) OrElse Double.IsNaN(XMax) OrElse Double.IsNaN(YMax)
            End Get
        End Property

        Public Overrides Sub SetEmpty()
            XMin = Double.NaN : YMin = Double.NaN : XMax = Double.NaN : YMax = Double.NaN
        End Sub

        ''' <summary>Puts the corners in order (minimum below maximum).</summary>
        Public Overrides Sub Simplify()
            If Not IsEmpty Then PutCoords(Math.Min(XMin, XMax), Math.Min(YMin, YMax), Math.Max(XMin, XMax), Math.Max(YMin, YMax))
            MyBase.Simplify()
        End Sub

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            Return NtsBridge.EnvelopeToNts(Me)
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            If g.IsEmpty Then SetEmpty() Else PutCoords(g.EnvelopeInternal.MinX, g.EnvelopeInternal.MinY, g.EnvelopeInternal.MaxX, g.EnvelopeInternal.MaxY)
        End Sub

        Friend Overrides Function AllVertices() As IEnumerable(Of Vertex)
            If IsEmpty Then Return New Vertex() {}
            Return {New Vertex(XMin, YMin), New Vertex(XMax, YMax)}
        End Function

        ''' <summary>The corners are moved and the envelope is drawn around them again.</summary>
        Friend Overrides Sub MapVertices(f As Func(Of Vertex, Vertex))
            If IsEmpty Then Return
            Dim c = {f(New Vertex(XMin, YMin)), f(New Vertex(XMin, YMax)), f(New Vertex(XMax, YMax)), f(New Vertex(XMax, YMin))}
            PutCoords(c.Min(Function(v) v.X), c.Min(Function(v) v.Y), c.Max(Function(v) v.X), c.Max(Function(v) v.Y))
        End Sub

        ''' <summary>Projected, the envelope is drawn around its edges (16 points each), as their images bend.</summary>
        Friend Overrides Sub ProjectVertices(f As Func(Of Vertex, Vertex))
            Dim c As New List(Of Vertex)
            For i = 0 To 15
                Dim t = i / 16
                c.Add(f(New Vertex(XMin + t * Width, YMin))) : c.Add(f(New Vertex(XMax, YMin + t * Height)))
                c.Add(f(New Vertex(XMax - t * Width, YMax))) : c.Add(f(New Vertex(XMin, YMax - t * Height)))
            Next
            PutCoords(c.Min(Function(v) v.X), c.Min(Function(v) v.Y), c.Max(Function(v) v.X), c.Max(Function(v) v.Y))
        End Sub

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New EnvelopeClass()
        End Function

        Protected Overrides Sub CopyContentFrom(source As GeometryBase)
            Dim e = DirectCast(source, EnvelopeClass)
            PutCoords(e.XMin, e.YMin, e.XMax, e.YMax)
        End Sub
    End Class
End Namespace
