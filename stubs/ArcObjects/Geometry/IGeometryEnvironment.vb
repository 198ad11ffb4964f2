' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometryEnvironment.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("0a80055b-ee01-8fda-8e59-fecdd7740e62"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryEnvironment
    End Interface
End Namespace
