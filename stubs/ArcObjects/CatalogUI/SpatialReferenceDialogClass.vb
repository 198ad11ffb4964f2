' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.SpatialReferenceDialogClass.

Namespace ESRI.ArcGIS.CatalogUI
    Public Class SpatialReferenceDialogClass
        Implements ISpatialReferenceDialog

        Public Function DoModalEdit(SpatialReference As ISpatialReference, isZOnly As Boolean, hasZ As Boolean, hasM As Boolean, readOnlyCoordSys As Boolean, readOnlyDomain As Boolean, hWnd As Integer) As ISpatialReference Implements ISpatialReferenceDialog.DoModalEdit
            ' Shows no dialog and always returns Nothing, unlike ArcObjects, which returns the
            ' edited spatial reference.
            Return Nothing
        End Function
    End Class
End Namespace
