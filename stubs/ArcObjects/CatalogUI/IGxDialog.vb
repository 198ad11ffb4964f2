' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CatalogUI.IGxDialog.

Namespace ESRI.ArcGIS.CatalogUI
    <ComImport, Guid("3470ab54-cd78-bebd-8eff-ef3ef4b2816c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxDialog
        Property AllowMultiSelect As Boolean
        Property Title As String
        Property ButtonCaption As String
        Function DoModalOpen(parentWindow As Integer, <Out> ByRef Selection As IEnumGxObject) As Boolean
    End Interface
End Namespace
