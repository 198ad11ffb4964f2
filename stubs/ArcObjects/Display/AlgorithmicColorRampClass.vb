' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.AlgorithmicColorRampClass.

Namespace ESRI.ArcGIS.Display
    Public Class AlgorithmicColorRampClass
        Inherits ColorRampBase
        Implements AlgorithmicColorRamp, IAlgorithmicColorRamp

        Public Property FromColor As IColor Implements IAlgorithmicColorRamp.FromColor
        Public Property ToColor As IColor Implements IAlgorithmicColorRamp.ToColor
        Public Property Algorithm As esriColorRampAlgorithm Implements IAlgorithmicColorRamp.Algorithm
    End Class
End Namespace
