' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewLineFeedback.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("e007a60c-edfc-c200-2be1-f4b29e901fad"), CoClass(GetType(NewLineFeedbackClass))>
    Public Interface NewLineFeedback
        Inherits INewLineFeedback
    End Interface
End Namespace
