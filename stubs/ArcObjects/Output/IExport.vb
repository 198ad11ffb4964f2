' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.IExport.

Namespace ESRI.ArcGIS.Output
    ''' <summary>
    ''' ArcObjects' IExport has more members than these, such as Filter and Name.
    ''' </summary>
    <ComImport, Guid("7a4f53b6-9ddf-7ff6-1e27-839a89128fc9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IExport
        Property ExportFileName As String
        Property Resolution As Double
        Property PixelBounds As IEnvelope
        Function StartExporting() As Integer
        Sub FinishExporting()
        Sub Cleanup()
    End Interface
End Namespace
