' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.ExportPDF.

Namespace ESRI.ArcGIS.Output
    <ComImport, Guid("94d325c0-ba60-d12f-8f32-0942338d409b"), CoClass(GetType(ExportPDFClass))>
    Public Interface ExportPDF
        Inherits IExport
    End Interface
End Namespace
