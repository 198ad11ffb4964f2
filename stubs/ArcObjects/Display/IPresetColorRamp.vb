' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IPresetColorRamp.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("6d8d8491-dcea-d8e1-bb30-a8682b990318"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPresetColorRamp
        Inherits IColorRamp
    End Interface
End Namespace
