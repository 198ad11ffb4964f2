' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CartoUI.ClassificationDialog.

Namespace ESRI.ArcGIS.CartoUI
    <ComImport, Guid("f19d8a41-c698-94d9-9456-7fb03efc1ec0"), CoClass(GetType(ClassificationDialogClass))>
    Public Interface ClassificationDialog
        Inherits IClassificationDialog
    End Interface
End Namespace
