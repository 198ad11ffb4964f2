' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.GxDialog.

Namespace ESRI.ArcGIS.CatalogUI
    <ComImport, Guid("4f1bcbcb-2505-5c7d-a020-743cc077815f"), CoClass(GetType(GxDialogClass))>
    Public Interface GxDialog
        Inherits IGxDialog
    End Interface
End Namespace
