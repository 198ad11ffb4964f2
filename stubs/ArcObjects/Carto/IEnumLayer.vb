' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IEnumLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("a5714b52-85f8-565c-a634-81b354d2068d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumLayer
        Function [Next]() As ILayer
        Sub Reset()
    End Interface
End Namespace
