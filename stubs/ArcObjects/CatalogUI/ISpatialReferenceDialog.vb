' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.ISpatialReferenceDialog.

Namespace ESRI.ArcGIS.CatalogUI
    <ComImport, Guid("ff72a524-f282-566c-4af0-52e92ca46220"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReferenceDialog
        Function DoModalEdit(SpatialReference As ISpatialReference, isZOnly As Boolean, hasZ As Boolean, hasM As Boolean, readOnlyCoordSys As Boolean, readOnlyDomain As Boolean, hWnd As Integer) As ISpatialReference
    End Interface
End Namespace
