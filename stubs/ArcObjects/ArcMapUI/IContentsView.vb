' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.IContentsView.

Namespace ESRI.ArcGIS.ArcMapUI
    <ComImport, Guid("9f16cc6f-c3f5-f0a0-ae9c-51ac987703e1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IContentsView
        Sub Refresh(Item As Object)
    End Interface
End Namespace
