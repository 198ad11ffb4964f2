' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.GradientFillSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("a6aeb0af-9f6c-e749-369c-0c7d0741d721"), CoClass(GetType(GradientFillSymbolClass))>
    Public Interface GradientFillSymbol
        Inherits IGradientFillSymbol
    End Interface
End Namespace
