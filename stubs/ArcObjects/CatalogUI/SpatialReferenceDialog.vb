' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.SpatialReferenceDialog.

Namespace ESRI.ArcGIS.CatalogUI
    <ComImport, Guid("f92f04ee-df39-094e-a4c4-45ab6ebb27f2"), CoClass(GetType(SpatialReferenceDialogClass))>
    Public Interface SpatialReferenceDialog
        Inherits ISpatialReferenceDialog
    End Interface
End Namespace
