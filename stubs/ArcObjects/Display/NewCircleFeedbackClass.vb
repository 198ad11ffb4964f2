' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewCircleFeedbackClass.

Namespace ESRI.ArcGIS.Display
    ''' <summary>The circle around the start point through the last point the mouse moved to (empty if it never moved away).</summary>
    Public Class NewCircleFeedbackClass
        Inherits DisplayFeedbackBase
        Implements INewCircleFeedback

        Private _center, _current As IPoint

        Public Sub Start(Point As IPoint) Implements INewCircleFeedback.Start
            _center = FeedbackGeometry.Copy(Point, Display)
            _current = _center
        End Sub
        Public Function [Stop]() As ICircularArc Implements INewCircleFeedback.Stop
            If _center Is Nothing Then Return Nothing
            Dim arc As New CircularArcClass()
            Dim radius = Math.Sqrt((_current.X - _center.X) ^ 2 + (_current.Y - _center.Y) ^ 2)
            If radius > 0 Then arc.ConstructCircle(_center, radius, False)
            arc.SpatialReference = _center.SpatialReference
            _center = Nothing
            Return arc
        End Function
        Public Overrides Sub MoveTo(Point As IPoint)
            If _center IsNot Nothing Then _current = FeedbackGeometry.Copy(Point, Display)
        End Sub
    End Class
End Namespace
