' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxObjectContainer.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("4bc0ed35-e1f9-e0b9-3e03-de66b37fa795"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxObjectContainer
        ReadOnly Property Children As IEnumGxObject
        ReadOnly Property HasChildren As Boolean
    End Interface
End Namespace
