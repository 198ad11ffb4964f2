' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ISymbolBorder.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("e9552def-2df0-8a4f-aa19-6c7bcba82747"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISymbolBorder
        Inherits IBorder
        Property LineSymbol As ILineSymbol
    End Interface
End Namespace
