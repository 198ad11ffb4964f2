' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.RgbColorClass.

Namespace ESRI.ArcGIS.Display
    Public Class RgbColorClass
        Implements RgbColor, IRgbColor, IColor

        Public Property Red As Integer Implements IRgbColor.Red
        Public Property Green As Integer Implements IRgbColor.Green
        Public Property Blue As Integer Implements IRgbColor.Blue
        Public Property RGB As Integer Implements IColor.RGB
        Public Property Transparency As Byte Implements IColor.Transparency
    End Class
End Namespace
