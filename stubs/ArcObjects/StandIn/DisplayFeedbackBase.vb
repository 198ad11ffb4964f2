' Plain stand-in for ESRI ArcObjects: the display feedback members shared by the stand-in feedback classes (they draw nothing).

Namespace ArcObjectsStandIn
    Public MustInherit Class DisplayFeedbackBase
        Implements IDisplayFeedback

        Public Property Display As IScreenDisplay Implements IDisplayFeedback.Display
        Public Property Symbol As ISymbol Implements IDisplayFeedback.Symbol
        Public Overridable Sub MoveTo(Point As IPoint) Implements IDisplayFeedback.MoveTo
        End Sub
        Public Sub Refresh(hDC As Integer) Implements IDisplayFeedback.Refresh
        End Sub
    End Class
End Namespace
