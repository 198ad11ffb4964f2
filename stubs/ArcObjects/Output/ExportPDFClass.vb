' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.ExportPDFClass.

Namespace ESRI.ArcGIS.Output
    Public Class ExportPDFClass
        Implements IExport, IExportPDF, IExportPDF2

        Public Property ExportFileName As String Implements IExport.ExportFileName
        Public Property Resolution As Double Implements IExport.Resolution
        Public Property PixelBounds As IEnvelope Implements IExport.PixelBounds
        Public Function StartExporting() As Integer Implements IExport.StartExporting
            Return Nothing
        End Function
        Public Sub FinishExporting() Implements IExport.FinishExporting
        End Sub
        Public Sub Cleanup() Implements IExport.Cleanup
        End Sub
        Public Property EmbedFonts As Boolean Implements IExportPDF.EmbedFonts
        Public Property ExportPDFLayersAndFeatureAttributes As esriExportPDFLayerOptions Implements IExportPDF2.ExportPDFLayersAndFeatureAttributes
    End Class
End Namespace
