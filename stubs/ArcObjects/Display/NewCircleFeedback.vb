' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.NewCircleFeedback.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("fecbfe5d-58a1-089e-5bfd-af9a700a0290"), CoClass(GetType(NewCircleFeedbackClass))>
    Public Interface NewCircleFeedback
        Inherits INewCircleFeedback
    End Interface
End Namespace
