' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CartoUI.ClassificationDialogClass.

Namespace ESRI.ArcGIS.CartoUI
    Public Class ClassificationDialogClass
        Implements ClassificationDialog, IClassificationDialog

        Public Property ClassBreaks As Object Implements IClassificationDialog.ClassBreaks
        Public Property Classification As UID Implements IClassificationDialog.Classification
        Public Sub SetHistogramData(pHistogram As IHistogram) Implements IClassificationDialog.SetHistogramData
        End Sub
        ''' <summary>
        ''' Shows nothing and returns False; ArcObjects shows the classification dialog.
        ''' </summary>
        Public Function DoModal(hWnd As Integer) As Boolean Implements IClassificationDialog.DoModal
            Return Nothing
        End Function
    End Class
End Namespace
