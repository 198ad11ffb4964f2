' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewLineFeedbackClass.

Namespace ESRI.ArcGIS.Display
    Public Class NewLineFeedbackClass
        Implements NewLineFeedback, INewLineFeedback

        Public Sub Start(Point As IPoint) Implements INewLineFeedback.Start
        End Sub
        Public Sub AddPoint(Point As IPoint) Implements INewLineFeedback.AddPoint
        End Sub
        Public Function [Stop]() As IPolyline Implements INewLineFeedback.Stop
            Return Nothing
        End Function
    End Class
End Namespace
