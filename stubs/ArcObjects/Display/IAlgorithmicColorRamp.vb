' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IAlgorithmicColorRamp.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("97a7d98b-418a-6f57-2032-48a65a105e75"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAlgorithmicColorRamp
        Inherits IColorRamp
        Property FromColor As IColor
        Property ToColor As IColor
        Property Algorithm As esriColorRampAlgorithm
    End Interface
End Namespace
