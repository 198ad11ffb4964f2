' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.TOCSelectionViewClass.

Namespace ESRI.ArcGIS.ArcMapUI
    Public Class TOCSelectionViewClass
        Implements TOCSelectionView, IContentsView

    End Class
End Namespace
