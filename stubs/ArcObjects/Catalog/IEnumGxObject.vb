' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IEnumGxObject.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("62d096ee-64b8-78d9-1b89-baa569821811"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumGxObject
        Function [Next]() As IGxObject
        Sub Reset()
    End Interface
End Namespace
