' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.SystemUI.IToolControl.

Namespace ESRI.ArcGIS.SystemUI
    <ComImport, Guid("42b88152-6efc-ee1c-3f98-36c708c10c4b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IToolControl
        ReadOnly Property hWnd As Integer
        Function OnDrop(barType As esriCmdBarType) As Boolean
        Sub OnFocus(complete As ICompletionNotify)
    End Interface
End Namespace
