' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ISimpleRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("aa1e8a68-cfe1-66b0-e631-1c64a287271a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISimpleRenderer
        Inherits IFeatureRenderer
        Property Symbol As ISymbol
        Property Label As String
    End Interface
End Namespace
