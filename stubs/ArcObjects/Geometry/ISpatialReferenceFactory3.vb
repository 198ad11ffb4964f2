' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialReferenceFactory3.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("7c8ef7f4-511b-68be-acec-5c8e31c42fcc"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReferenceFactory3
        Inherits ISpatialReferenceFactory2
        Function CreateVerticalCoordinateSystem(vcsType As Integer) As IVerticalCoordinateSystem
    End Interface
End Namespace
