' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxObjectFilterCollection.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("2a19a386-51cc-005b-1178-c8b74de5715e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxObjectFilterCollection
        Sub AddFilter(filter As IGxObjectFilter, defaultFilter As Boolean)
    End Interface
End Namespace
