' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleLineSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("1c99b253-bfa6-bda1-8872-6522c2a7edaf"), CoClass(GetType(SimpleLineSymbolClass))>
    Public Interface SimpleLineSymbol
        Inherits ISimpleLineSymbol
    End Interface
End Namespace
