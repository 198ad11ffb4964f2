' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILineElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("b1fc5bca-7aca-6274-759f-23c9fc10db2a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILineElement
        Inherits IElement
        Property Symbol As ILineSymbol
    End Interface
End Namespace
