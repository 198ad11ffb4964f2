' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.EnvelopeClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class EnvelopeClass
        Implements IEnvelope, IGeometry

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
            PutCoords(Math.Min(XMin, inEnvelope.XMin), Math.Min(YMin, inEnvelope.YMin), Math.Max(XMax, inEnvelope.XMax), Math.Max(YMax, inEnvelope.YMax))
        End Sub

        Public Property XMin As Double Implements IEnvelope.XMin
        Public Property YMin As Double Implements IEnvelope.YMin
        Public Property XMax As Double Implements IEnvelope.XMax
        Public Property YMax As Double Implements IEnvelope.YMax
        Public Sub Intersect(inEnvelope As IEnvelope) Implements IEnvelope.Intersect
        End Sub
        Public Property LowerLeft As IPoint Implements IEnvelope.LowerLeft
        Public Property LowerRight As IPoint Implements IEnvelope.LowerRight
        Public Property UpperLeft As IPoint Implements IEnvelope.UpperLeft
        Public Property UpperRight As IPoint Implements IEnvelope.UpperRight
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
