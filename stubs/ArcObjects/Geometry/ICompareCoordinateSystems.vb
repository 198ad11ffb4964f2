' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ICompareCoordinateSystems.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("f93c1ebe-1c2c-1eeb-f4d9-0d51d3f52c19"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICompareCoordinateSystems
        Function IsEqualNoVCS(otherSR As ISpatialReference) As Boolean
    End Interface
End Namespace
