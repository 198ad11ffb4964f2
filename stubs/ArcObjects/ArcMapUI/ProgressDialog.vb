' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.ProgressDialog.

Namespace ESRI.ArcGIS.ArcMapUI
    <ComImport, Guid("73097c8e-91fd-e85a-ee61-ba6efa582890"), CoClass(GetType(ProgressDialogClass))>
    Public Interface ProgressDialog
        Inherits IProgressDialog2
    End Interface
End Namespace
