' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IBackground.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("7a0fda13-99cd-daa1-2858-e4dacf94b0f2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IBackground
    End Interface
End Namespace
