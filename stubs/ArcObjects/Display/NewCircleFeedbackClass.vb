' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewCircleFeedbackClass.

Namespace ESRI.ArcGIS.Display
    Public Class NewCircleFeedbackClass
        Implements INewCircleFeedback

        Public Sub Start(Point As IPoint) Implements INewCircleFeedback.Start
        End Sub
        Public Function [Stop]() As ICircularArc Implements INewCircleFeedback.Stop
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
