' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.CircularArc.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("b7286025-90fb-5ba6-40ad-8ee119ee1c5c"), CoClass(GetType(CircularArcClass))>
    Public Interface CircularArc
        Inherits ICircularArc
    End Interface
End Namespace
