' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.ExportPDFClass. It writes a one-page PDF of the exported
' size (pixel bounds at the resolution) with a blank page: the stand-in draws nothing.

Namespace ESRI.ArcGIS.Output
    Public Class ExportPDFClass
        Inherits ExportBase
        Implements IExport, IExportPDF, IExportPDF2

        ''' <summary>
        ''' In this stub, these two settings are only stored and WriteFile never reads them.
        ''' ArcObjects applies them to the PDF it writes, embedding fonts and exporting layers and
        ''' feature attributes.
        ''' </summary>
        Public Property EmbedFonts As Boolean Implements IExportPDF.EmbedFonts
        Public Property ExportPDFLayersAndFeatureAttributes As esriExportPDFLayerOptions Implements IExportPDF2.ExportPDFLayersAndFeatureAttributes

        Protected Overrides Sub WriteFile()
            Dim culture = System.Globalization.CultureInfo.InvariantCulture
            Dim dpi As Double = If(Resolution > 0, Resolution, 72)
            Dim width As Double = If(PixelBounds Is Nothing, 612, Math.Abs(PixelBounds.XMax - PixelBounds.XMin) * 72 / dpi)
            Dim height As Double = If(PixelBounds Is Nothing, 792, Math.Abs(PixelBounds.YMax - PixelBounds.YMin) * 72 / dpi)
            Dim objects As String() = {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                String.Format(culture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] >>", width, height)}
            Dim pdf As New System.Text.StringBuilder("%PDF-1.4" & vbLf)
            Dim offsets As New List(Of Integer)
            For i As Integer = 0 To objects.Length - 1
                offsets.Add(pdf.Length)
                pdf.Append(i + 1).Append(" 0 obj" & vbLf).Append(objects(i)).Append(vbLf & "endobj" & vbLf)
            Next
            Dim xref As Integer = pdf.Length
            pdf.Append("xref" & vbLf & "0 " & (objects.Length + 1) & vbLf & "0000000000 65535 f " & vbLf)
            For Each offset As Integer In offsets
                pdf.Append(offset.ToString("D10")).Append(" 00000 n " & vbLf)
            Next
            pdf.Append("trailer" & vbLf & "<< /Size " & (objects.Length + 1) & " /Root 1 0 R >>" & vbLf)
            pdf.Append("startxref" & vbLf & xref & vbLf & "%%EOF" & vbLf)
            System.IO.File.WriteAllText(ExportFileName, pdf.ToString(), System.Text.Encoding.ASCII)
        End Sub
    End Class
End Namespace
