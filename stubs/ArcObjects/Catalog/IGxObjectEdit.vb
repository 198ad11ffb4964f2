' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxObjectEdit.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("8e40695b-b597-60f6-f7f6-6fdbc46373dd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxObjectEdit
        Function CanDelete() As Boolean
        Sub Delete()
    End Interface
End Namespace
