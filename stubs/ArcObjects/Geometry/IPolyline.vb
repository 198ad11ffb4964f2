' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPolyline.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("83c6fc9f-96ee-cf05-e337-2d4069d21ddf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPolyline
        Inherits IPolycurve
    End Interface
End Namespace
