' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewPolygonFeedbackClass.

Namespace ESRI.ArcGIS.Display
    ''' <summary>Collects the start point and the added points into a closed polygon (the point the mouse moves to is only drawn).</summary>
    Public Class NewPolygonFeedbackClass
        Inherits DisplayFeedbackBase
        Implements INewPolygonFeedback

        Private _polygon As PolygonClass

        Public Sub Start(Point As IPoint) Implements INewPolygonFeedback.Start
            _polygon = New PolygonClass With {.SpatialReference = FeedbackGeometry.SpatialReferenceOf(Display, Point)}
            _polygon.AddPoint(Point)
        End Sub
        Public Sub AddPoint(Point As IPoint) Implements INewPolygonFeedback.AddPoint
            _polygon?.AddPoint(Point)
        End Sub
        Public Function [Stop]() As IPolygon Implements INewPolygonFeedback.Stop
            Dim result = _polygon
            _polygon = Nothing
            result?.Close()
            Return result
        End Function
    End Class
End Namespace
