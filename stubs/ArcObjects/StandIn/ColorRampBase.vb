' Plain stand-in for ESRI ArcObjects: the color ramp members shared by the stand-in color ramp classes.

Namespace ArcObjectsStandIn
    Public MustInherit Class ColorRampBase
        Implements IColorRamp

        Private _ramp As IColor()

        Public Property Size As Integer Implements IColorRamp.Size
        Public Property Colors As IEnumColors Implements IColorRamp.Colors
        Public ReadOnly Property Color(Index As Integer) As IColor Implements IColorRamp.Color
            Get
                Return _ramp(Index)
            End Get
        End Property

        ''' <summary>Makes Size colours (RampRgb of each index) and hands them out through Color and Colors; fails without a size.</summary>
        Public Overridable Sub CreateRamp(<Out> ByRef ok As Boolean) Implements IColorRamp.CreateRamp
            ok = Size > 0
            If Not ok Then Return
            _ramp = Enumerable.Range(0, Size).Select(Function(i) CType(New RgbColorClass With {.RGB = RampRgb(i)}, IColor)).ToArray()
            Colors = New RampColors(_ramp)
        End Sub

        ''' <summary>The colour (&HBBGGRR) at the index: hues spread evenly over the ramp.</summary>
        Protected Overridable Function RampRgb(index As Integer) As Integer
            ' The colours depend only on Size. Index i gets hue 360·i/Size at full saturation and
            ' brightness, so Size 4 gives red, (128,255,0), cyan and (128,0,255). ArcObjects ramps
            ' instead build their colours from their own settings, such as their from and to
            ' colours.
            Dim c = System.Drawing.ColorTranslator.ToWin32(HsvColor(360.0 * index / Size))
            Return c
        End Function

        Private Shared Function HsvColor(hue As Double) As System.Drawing.Color
            Dim f = hue / 60 - Math.Floor(hue / 60)
            Dim q = CInt(255 * (1 - f)), t = CInt(255 * f)
            Select Case CInt(Math.Floor(hue / 60)) Mod 6
                Case 0 : Return System.Drawing.Color.FromArgb(255, t, 0)
                Case 1 : Return System.Drawing.Color.FromArgb(q, 255, 0)
                Case 2 : Return System.Drawing.Color.FromArgb(0, 255, t)
                Case 3 : Return System.Drawing.Color.FromArgb(0, q, 255)
                Case 4 : Return System.Drawing.Color.FromArgb(t, 0, 255)
                Case Else : Return System.Drawing.Color.FromArgb(255, 0, q)
            End Select
        End Function

        Private Class RampColors
            Implements IEnumColors
            Private ReadOnly _colors As IColor()
            Private _next As Integer
            Public Sub New(colors As IColor())
                _colors = colors
            End Sub
            Public Function [Next]() As IColor Implements IEnumColors.Next
                If _next >= _colors.Length Then Return Nothing
                _next += 1
                Return _colors(_next - 1)
            End Function
            Public Sub Reset() Implements IEnumColors.Reset
                _next = 0
            End Sub
        End Class
    End Class
End Namespace
