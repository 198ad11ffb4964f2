' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IGradientFillSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("ca39842d-438d-f6fd-8667-d63c96e0555f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGradientFillSymbol
        Inherits IFillSymbol
        Property ColorRamp As IColorRamp
        Property GradientAngle As Double
        Property GradientPercentage As Double
        Property IntervalCount As Integer
        Property Style As esriGradientFillStyle
    End Interface
End Namespace
