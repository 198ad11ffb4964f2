' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometryFactory3.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("27931565-f015-eb18-8807-557ec638ed01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryFactory3
        Inherits IGeometryFactory
        Sub CreateEmptyGeometryByType(Type As esriGeometryType, <Out> ByRef outGeometry As IGeometry)
    End Interface
End Namespace
