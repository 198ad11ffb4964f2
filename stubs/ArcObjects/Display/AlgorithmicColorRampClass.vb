' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.AlgorithmicColorRampClass.

Namespace ESRI.ArcGIS.Display
    Public Class AlgorithmicColorRampClass
        Implements AlgorithmicColorRamp, IAlgorithmicColorRamp

        Public Property Size As Integer Implements IColorRamp.Size
        Public Property Colors As IEnumColors Implements IColorRamp.Colors
        Public Sub CreateRamp(<Out> ByRef ok As Boolean) Implements IColorRamp.CreateRamp
        End Sub
    End Class
End Namespace
