' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialReferenceFactory2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("36e7e5fa-c133-d81f-661e-330a38f42591"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReferenceFactory2
        Inherits ISpatialReferenceFactory
    End Interface
End Namespace
