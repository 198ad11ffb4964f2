' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.Polyline.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("fc6d90ea-0ff7-1a93-c15a-ad7428515083"), CoClass(GetType(PolylineClass))>
    Public Interface Polyline
        Inherits IPolyline
    End Interface
End Namespace
