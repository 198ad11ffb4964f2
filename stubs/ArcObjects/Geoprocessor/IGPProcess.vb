' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.IGPProcess.

Namespace ESRI.ArcGIS.Geoprocessor
    <ComImport, Guid("fc62224f-2b3b-1b51-fea0-e31328ad7cdd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGPProcess
        ReadOnly Property ToolName As String
        ReadOnly Property ToolboxName As String
    End Interface
End Namespace
