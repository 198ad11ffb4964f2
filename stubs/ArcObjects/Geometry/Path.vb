' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.Path.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("c3538ecc-a6f9-1204-ba42-0114cb8a3da2"), CoClass(GetType(PathClass))>
    Public Interface Path
        Inherits IPath
    End Interface
End Namespace
