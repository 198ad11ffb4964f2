' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewEnvelopeFeedback.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("6cf98c99-3c76-6eb8-851f-19547f5802ad"), CoClass(GetType(NewEnvelopeFeedbackClass))>
    Public Interface NewEnvelopeFeedback
        Inherits INewEnvelopeFeedback2
    End Interface
End Namespace
