' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IAngularUnit.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("3a93d6c1-0b55-0c47-7a16-a21901eaa527"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAngularUnit
        ReadOnly Property RadiansPerUnit As Double
    End Interface
End Namespace
