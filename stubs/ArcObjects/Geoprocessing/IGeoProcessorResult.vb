' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.IGeoProcessorResult.

Namespace ESRI.ArcGIS.Geoprocessing
    <ComImport, Guid("0b4e5557-d95b-ffb6-c338-ebbd1f61ec4a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoProcessorResult
        ReadOnly Property Status As esriJobStatus
        ReadOnly Property MaxSeverity As Integer
        ReadOnly Property ReturnValue As Object
        Function GetMessages(severity As Integer) As String
        Sub Cancel()
    End Interface
End Namespace
