' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.TOCSelectionViewClass.

Namespace ESRI.ArcGIS.ArcMapUI
    Public Class TOCSelectionViewClass
        Implements TOCSelectionView, IContentsView

        Public Sub Refresh(Item As Object) Implements IContentsView.Refresh
        End Sub
    End Class
End Namespace
