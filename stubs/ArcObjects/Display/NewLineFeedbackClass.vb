' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewLineFeedbackClass.

Namespace ESRI.ArcGIS.Display
    ''' <summary>Collects the start point and the added points into a polyline (the point the mouse moves to is only drawn).</summary>
    Public Class NewLineFeedbackClass
        Inherits DisplayFeedbackBase
        Implements INewLineFeedback

        Private _line As PolylineClass

        Public Property Constraint As esriLineConstraints Implements INewLineFeedback.Constraint
        Public Sub Start(Point As IPoint) Implements INewLineFeedback.Start
            _line = New PolylineClass With {.SpatialReference = FeedbackGeometry.SpatialReferenceOf(Display, Point)}
            _line.AddPoint(Point)
        End Sub
        Public Sub AddPoint(Point As IPoint) Implements INewLineFeedback.AddPoint
            _line?.AddPoint(Point)
        End Sub
        Public Function [Stop]() As IPolyline Implements INewLineFeedback.Stop
            Dim result = _line
            _line = Nothing
            Return result
        End Function
    End Class
End Namespace
