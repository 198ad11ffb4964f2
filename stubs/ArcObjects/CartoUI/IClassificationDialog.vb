' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CartoUI.IClassificationDialog.

Namespace ESRI.ArcGIS.CartoUI
    <ComImport, Guid("10417501-2243-f538-c46e-323cec68a3c8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IClassificationDialog
        Property ClassBreaks As Object
        Property Classification As UID
        Sub SetHistogramData(pHistogram As IHistogram)
        Function DoModal(hWnd As Integer) As Boolean
    End Interface
End Namespace
