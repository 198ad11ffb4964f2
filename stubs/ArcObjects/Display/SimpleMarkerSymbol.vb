' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleMarkerSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("6283f9d9-4778-9553-81db-8c83fdd88108"), CoClass(GetType(SimpleMarkerSymbolClass))>
    Public Interface SimpleMarkerSymbol
        Inherits ISimpleMarkerSymbol
    End Interface
End Namespace
