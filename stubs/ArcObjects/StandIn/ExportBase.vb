' Plain stand-in for ESRI ArcObjects: the export members shared by the stand-in export classes. FinishExporting writes
' the export file through WriteFile (the PDF export: a blank page of the exported size; the others write nothing).

Namespace ArcObjectsStandIn
    Public MustInherit Class ExportBase
        Implements IExport

        Public Property ExportFileName As String Implements IExport.ExportFileName
        Public Property Resolution As Double Implements IExport.Resolution
        Public Property PixelBounds As IEnvelope Implements IExport.PixelBounds
        Public Function StartExporting() As Integer Implements IExport.StartExporting
            Return Nothing
        End Function
        Public Sub FinishExporting() Implements IExport.FinishExporting
            WriteFile()
        End Sub
        Public Sub Cleanup() Implements IExport.Cleanup
        End Sub

        Protected Overridable Sub WriteFile()
        End Sub
    End Class
End Namespace
