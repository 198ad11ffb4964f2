' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxCachedObjects.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("cba2d4a7-d4ed-3082-0dc9-c6777bbb5a5f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxCachedObjects
        Sub ReleaseCachedObjects()
    End Interface
End Namespace
