' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILegendClass.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("9c2e30fe-4107-d109-cbae-ae857b042897"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILegendClass
        Property Label As String
        Property Description As String
        Property Symbol As ISymbol
    End Interface
End Namespace
