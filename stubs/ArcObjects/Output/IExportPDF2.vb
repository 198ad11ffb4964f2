' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.IExportPDF2.

Namespace ESRI.ArcGIS.Output
    <ComImport, Guid("680819b7-4e0f-cdd4-f2e2-13ef490a0fb5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IExportPDF2
        Property ExportPDFLayersAndFeatureAttributes As esriExportPDFLayerOptions
    End Interface
End Namespace
