' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Controls.ISnappingEnvironment.

Namespace ESRI.ArcGIS.Controls
    <ComImport, Guid("bff6ab82-b306-847c-a07b-c1e500a0ed69"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISnappingEnvironment
        Property Enabled As Boolean
    End Interface
End Namespace
