' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewEnvelopeFeedbackClass.

Namespace ESRI.ArcGIS.Display
    Public Class NewEnvelopeFeedbackClass
        Implements NewEnvelopeFeedback, INewEnvelopeFeedback2

        Public Sub Start(Point As IPoint) Implements INewEnvelopeFeedback2.Start
        End Sub
        Public Function [Stop]() As IEnvelope Implements INewEnvelopeFeedback2.Stop
            Return Nothing
        End Function
    End Class
End Namespace
