' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialReferenceFactory.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("90ce1f63-7198-8a5b-2abd-28223598b9ae"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReferenceFactory
        Function CreateGeographicCoordinateSystem(gcsType As Integer) As IGeographicCoordinateSystem
        Function CreateProjectedCoordinateSystem(pcsType As Integer) As IProjectedCoordinateSystem
    End Interface
End Namespace
