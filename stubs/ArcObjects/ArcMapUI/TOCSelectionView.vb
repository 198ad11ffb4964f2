' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.TOCSelectionView.

Namespace ESRI.ArcGIS.ArcMapUI
    <ComImport, Guid("2ca96f9d-ea94-b2a1-90c3-64ba8998e7a1"), CoClass(GetType(TOCSelectionViewClass))>
    Public Interface TOCSelectionView
        Inherits IContentsView
    End Interface
End Namespace
