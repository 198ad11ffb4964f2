' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.SpatialReferenceDialogClass.

Namespace ESRI.ArcGIS.CatalogUI
    Public Class SpatialReferenceDialogClass
        Implements SpatialReferenceDialog, ISpatialReferenceDialog

    End Class
End Namespace
