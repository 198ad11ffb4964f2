' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IStepProgressor.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("e566bf91-421e-c031-a804-8d0d14edfb1e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IStepProgressor
        Inherits IProgressor
        Property MinRange As Integer
        Property MaxRange As Integer
        Property StepValue As Integer
        Property Position As Integer
        Function OffsetPosition(offsetValue As Integer) As Integer
    End Interface
End Namespace
