' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewEnvelopeFeedbackClass.

Namespace ESRI.ArcGIS.Display
    Public Class NewEnvelopeFeedbackClass
        Implements INewEnvelopeFeedback2

        Public Property Constraint As esriEnvelopeConstraints Implements INewEnvelopeFeedback2.Constraint
        Public Sub Start(Point As IPoint) Implements INewEnvelopeFeedback2.Start
        End Sub
        Public Function [Stop]() As IEnvelope Implements INewEnvelopeFeedback2.Stop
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
