' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.RandomColorRamp.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("28b0f0dc-fa1f-379c-3e87-a3e21db6a02f"), CoClass(GetType(RandomColorRampClass))>
    Public Interface RandomColorRamp
        Inherits IRandomColorRamp
    End Interface
End Namespace
