' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.RandomColorRampClass.

Namespace ESRI.ArcGIS.Display
    Public Class RandomColorRampClass
        Inherits ColorRampBase
        Implements RandomColorRamp, IRandomColorRamp, IColorRamp

    End Class
End Namespace
