' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.ExportPDFClass.

Namespace ESRI.ArcGIS.Output
    Public Class ExportPDFClass
        Inherits ExportBase
        Implements IExport, IExportPDF, IExportPDF2

        Public Property EmbedFonts As Boolean Implements IExportPDF.EmbedFonts
        Public Property ExportPDFLayersAndFeatureAttributes As esriExportPDFLayerOptions Implements IExportPDF2.ExportPDFLayersAndFeatureAttributes
    End Class
End Namespace
