' Plain stand-in for ESRI ArcObjects: the export members shared by the stand-in export classes (they write nothing).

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
        End Sub
        Public Sub Cleanup() Implements IExport.Cleanup
        End Sub
    End Class
End Namespace
