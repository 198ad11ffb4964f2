' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialReference3.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("6f146591-8ed6-bd4a-bd08-d762d2ec30f7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialReference3
        Inherits ISpatialReference
        ReadOnly Property VerticalCoordinateSystem As IVerticalCoordinateSystem
    End Interface
End Namespace
