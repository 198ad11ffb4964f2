' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IDatum.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("7df881a9-474f-da99-a4b5-6912beeedad5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDatum
    End Interface
End Namespace
