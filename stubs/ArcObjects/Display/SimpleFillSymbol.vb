' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleFillSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("e0c89094-4677-5a7f-1123-792ee364a7a2"), CoClass(GetType(SimpleFillSymbolClass))>
    Public Interface SimpleFillSymbol
        Inherits ISimpleFillSymbol
    End Interface
End Namespace
