' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.UnknownCoordinateSystem.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("f1bff726-894f-79ea-f011-89dc2bbcc006"), CoClass(GetType(UnknownCoordinateSystemClass))>
    Public Interface UnknownCoordinateSystem
        Inherits IUnknownCoordinateSystem
    End Interface
End Namespace
