' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewPolygonFeedbackClass.

Namespace ESRI.ArcGIS.Display
    Public Class NewPolygonFeedbackClass
        Implements INewPolygonFeedback

        Public Sub Start(Point As IPoint) Implements INewPolygonFeedback.Start
        End Sub
        Public Sub AddPoint(Point As IPoint) Implements INewPolygonFeedback.AddPoint
        End Sub
        Public Function [Stop]() As IPolygon Implements INewPolygonFeedback.Stop
            Return Nothing
        End Function
        Public Property Display As IScreenDisplay Implements IDisplayFeedback.Display
        Public Property Symbol As ISymbol Implements IDisplayFeedback.Symbol
        Public Sub MoveTo(Point As IPoint) Implements IDisplayFeedback.MoveTo
        End Sub
        Public Sub Refresh(hDC As Integer) Implements IDisplayFeedback.Refresh
        End Sub
    End Class
End Namespace
