' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IShadow.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("2e734e45-c90f-4f4a-166a-811c52ac900c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IShadow
    End Interface
End Namespace
