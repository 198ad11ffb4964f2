' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IUnknownCoordinateSystem.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("c4c170b9-0f27-f6de-0ffd-1d1e1c48f736"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IUnknownCoordinateSystem
        Inherits ISpatialReference
    End Interface
End Namespace
