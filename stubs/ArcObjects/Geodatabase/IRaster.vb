' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRaster.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("1bbf6d52-bd3f-4653-5fdd-bfac29d499e8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRaster
        Function CreateCursor() As IRasterCursor
    End Interface
End Namespace
