' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewLineFeedbackClass.

Namespace ESRI.ArcGIS.Display
    Public Class NewLineFeedbackClass
        Implements INewLineFeedback

        Public Property Constraint As esriLineConstraints Implements INewLineFeedback.Constraint
        Public Sub Start(Point As IPoint) Implements INewLineFeedback.Start
        End Sub
        Public Sub AddPoint(Point As IPoint) Implements INewLineFeedback.AddPoint
        End Sub
        Public Function [Stop]() As IPolyline Implements INewLineFeedback.Stop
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
