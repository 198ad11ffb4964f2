' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPointCollection4.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("dc33174f-e592-8c7c-2cc0-2e8a9a1c1f67"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPointCollection4
        Inherits IPointCollection
    End Interface
End Namespace
