' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.AlgorithmicColorRamp.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("1ebdc86a-eb03-657b-0446-165c444e7359"), CoClass(GetType(AlgorithmicColorRampClass))>
    Public Interface AlgorithmicColorRamp
        Inherits IAlgorithmicColorRamp
    End Interface
End Namespace
