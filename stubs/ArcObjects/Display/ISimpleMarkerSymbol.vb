' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ISimpleMarkerSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("0d357ff7-c67d-b552-61af-6d0b17d1d1e6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISimpleMarkerSymbol
        Inherits IMarkerSymbol
        Property Style As esriSimpleMarkerStyle
        Property Outline As Boolean
        Property OutlineColor As IColor
        Property OutlineSize As Double
    End Interface
End Namespace
