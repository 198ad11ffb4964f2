' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.CartoUI.IRendererPropertyPage.

Namespace ESRI.ArcGIS.CartoUI
    <ComImport, Guid("1c204483-fab3-5945-bd2f-cda7d07a5fa7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRendererPropertyPage
        Function CanEdit(Renderer As IFeatureRenderer) As Boolean
        ReadOnly Property ClassID As UID
        ReadOnly Property Description As String
        ReadOnly Property Name As String
        ReadOnly Property PreviewImage As Integer
        ReadOnly Property Priority As Integer
        ReadOnly Property RendererClassID As UID
        ReadOnly Property Type As String
    End Interface
End Namespace
