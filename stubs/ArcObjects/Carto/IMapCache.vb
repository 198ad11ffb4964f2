' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IMapCache.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("3c4e390c-7593-9def-9bf0-c498fe72d298"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMapCache
        Property AutoCacheActive As Boolean
        Sub RefreshAutoCache()
        Sub BuildCache()
        Sub EmptyCache()
    End Interface
End Namespace
