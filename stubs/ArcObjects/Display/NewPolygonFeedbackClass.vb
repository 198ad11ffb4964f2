' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewPolygonFeedbackClass.

Namespace ESRI.ArcGIS.Display
    ''' <summary>Collects the start point and the added points into a closed polygon (the point the mouse moves to is only drawn).</summary>
    Public Class NewPolygonFeedbackClass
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
        Public Property Display As IScreenDisplay Implements IDisplayFeedback.Display
        Public Property Symbol As ISymbol Implements IDisplayFeedback.Symbol
        Public Sub MoveTo(Point As IPoint) Implements IDisplayFeedback.MoveTo
        End Sub
        Public Sub Refresh(hDC As Integer) Implements IDisplayFeedback.Refresh
        End Sub
    End Class
End Namespace
