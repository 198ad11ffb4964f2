' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IMultipoint.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("3056e13f-d1b8-f5f7-c3c3-2977d58b5835"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMultipoint
        Inherits IGeometry
    End Interface
End Namespace
