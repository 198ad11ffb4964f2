' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.RgbColorClass.

Namespace ESRI.ArcGIS.Display
    Public Class RgbColorClass
        Implements RgbColor, IRgbColor, IColor

        Public Property Red As Integer Implements IRgbColor.Red
            Get
                Return RGB And &HFF
            End Get
            Set(value As Integer)
                RGB = (RGB And &HFFFF00) Or (value And &HFF)
            End Set
        End Property

        Public Property Green As Integer Implements IRgbColor.Green
            Get
                Return (RGB >> 8) And &HFF
            End Get
            Set(value As Integer)
                RGB = (RGB And &HFF00FF) Or ((value And &HFF) << 8)
            End Set
        End Property

        Public Property Blue As Integer Implements IRgbColor.Blue
            Get
                Return (RGB >> 16) And &HFF
            End Get
            Set(value As Integer)
                RGB = (RGB And &HFFFF) Or ((value And &HFF) << 16)
            End Set
        End Property

        Public Property RGB As Integer Implements IColor.RGB
        Public Property Transparency As Byte Implements IColor.Transparency
    End Class
End Namespace
