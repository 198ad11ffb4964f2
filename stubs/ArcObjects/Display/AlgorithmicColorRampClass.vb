' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.AlgorithmicColorRampClass.

Namespace ESRI.ArcGIS.Display
    Public Class AlgorithmicColorRampClass
        Inherits ColorRampBase
        Implements AlgorithmicColorRamp, IAlgorithmicColorRamp, IColorRamp

        Private _ramp As IColor()

        Public Property FromColor As IColor Implements IAlgorithmicColorRamp.FromColor
        Public Property ToColor As IColor Implements IAlgorithmicColorRamp.ToColor
        Public Property Algorithm As esriColorRampAlgorithm Implements IAlgorithmicColorRamp.Algorithm

        ''' <summary>The colour at the index of the ramp made by CreateRamp.</summary>
        Public Shadows ReadOnly Property Color(Index As Integer) As IColor Implements IColorRamp.Color
            Get
                Return _ramp(Index)
            End Get
        End Property

        ''' <summary>Size colours from FromColor to ToColor, their red, green and blue parts in even steps (whatever the
        ''' algorithm); fails without both colours or a size.</summary>
        Public Shadows Sub CreateRamp(<Out> ByRef ok As Boolean) Implements IColorRamp.CreateRamp
            ok = FromColor IsNot Nothing AndAlso ToColor IsNot Nothing AndAlso Size > 0
            If Not ok Then Return
            _ramp = New IColor(Size - 1) {}
            For i = 0 To Size - 1
                Dim share = If(Size = 1, 0.0, i / (Size - 1.0))
                Dim rgb = 0
                For shift = 0 To 16 Step 8
                    Dim fromPart = (FromColor.RGB >> shift) And &HFF
                    Dim toPart = (ToColor.RGB >> shift) And &HFF
                    rgb = rgb Or (CInt(Math.Round(fromPart + (toPart - fromPart) * share)) << shift)
                Next
                _ramp(i) = New RgbColorClass With {.RGB = rgb}
            Next
        End Sub
    End Class
End Namespace
