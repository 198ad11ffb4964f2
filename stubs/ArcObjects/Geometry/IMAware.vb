' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IMAware.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("83981112-bf96-0662-033c-153cbed1254f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMAware
        Property MAware As Boolean
        Sub DropMs()
    End Interface
End Namespace
