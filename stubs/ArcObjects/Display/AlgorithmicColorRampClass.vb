' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.AlgorithmicColorRampClass.

Namespace ESRI.ArcGIS.Display
    Public Class AlgorithmicColorRampClass
        Inherits ColorRampBase
        Implements AlgorithmicColorRamp, IAlgorithmicColorRamp, IColorRamp

        Public Property FromColor As IColor Implements IAlgorithmicColorRamp.FromColor
        Public Property ToColor As IColor Implements IAlgorithmicColorRamp.ToColor
        Public Property Algorithm As esriColorRampAlgorithm Implements IAlgorithmicColorRamp.Algorithm

        ''' <summary>Size colours from FromColor to ToColor (see RampRgb); fails without both colours or a size.</summary>
        Public Overrides Sub CreateRamp(<Out> ByRef ok As Boolean)
            ok = FromColor IsNot Nothing AndAlso ToColor IsNot Nothing
            If ok Then MyBase.CreateRamp(ok)
        End Sub

        ''' <summary>The colour at the index: red, green and blue parts in even steps from FromColor to ToColor (whatever the algorithm).</summary>
        Protected Overrides Function RampRgb(index As Integer) As Integer
            Dim share = If(Size = 1, 0.0, index / (Size - 1.0))
            Dim rgb = 0
            For shift = 0 To 16 Step 8
                Dim fromPart = (FromColor.RGB >> shift) And &HFF
                Dim toPart = (ToColor.RGB >> shift) And &HFF
                rgb = rgb Or (CInt(Math.Round(fromPart + (toPart - fromPart) * share)) << shift)
            Next
            Return rgb
        End Function
    End Class
End Namespace
