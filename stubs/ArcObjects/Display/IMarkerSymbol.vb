' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IMarkerSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("de5b13c7-b3d0-b9dd-b1bb-10299f571672"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMarkerSymbol
        Property Angle As Double
        Property Color As IColor
        Property Size As Double
        Property XOffset As Double
        Property YOffset As Double
    End Interface
End Namespace
