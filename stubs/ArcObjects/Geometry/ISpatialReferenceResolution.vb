' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialReferenceResolution.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("cb5cf476-6a95-1e66-cecf-95aff717f551"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReferenceResolution
        Property XYResolution(bStandardUnits As Boolean) As Double
    End Interface
End Namespace
