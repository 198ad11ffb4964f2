' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPath.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("6d20aacb-7b45-1cfd-90c4-b4778dee3782"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPath
        Inherits ICurve
        Sub Generalize(maxAllowableOffset As Double)
    End Interface
End Namespace
