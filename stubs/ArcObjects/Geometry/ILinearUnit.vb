' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ILinearUnit.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("242094d5-c627-0452-6029-6d58d411eee0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILinearUnit
        ReadOnly Property MetersPerUnit As Double
    End Interface
End Namespace
