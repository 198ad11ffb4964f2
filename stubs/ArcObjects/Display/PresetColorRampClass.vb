' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.PresetColorRampClass.

Namespace ESRI.ArcGIS.Display
    Public Class PresetColorRampClass
        Inherits ColorRampBase
        Implements IPresetColorRamp, IColorRamp

    End Class
End Namespace
