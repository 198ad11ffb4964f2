' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewPolygonFeedback.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("629e97a7-8635-9b81-661e-eec14f86ea63"), CoClass(GetType(NewPolygonFeedbackClass))>
    Public Interface NewPolygonFeedback
        Inherits INewPolygonFeedback
    End Interface
End Namespace
