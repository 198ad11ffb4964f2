' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.SystemUI.ITool.

Namespace ESRI.ArcGIS.SystemUI
    <ComImport, Guid("29ef2bfc-bfbc-1a94-0a6e-1b1b043c3421"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITool
        ReadOnly Property Cursor As Integer
        Function Deactivate() As Boolean
        Function OnContextMenu(x As Integer, y As Integer) As Boolean
        Sub OnDblClick()
        Sub OnKeyDown(keyCode As Integer, shift As Integer)
        Sub OnKeyUp(keyCode As Integer, shift As Integer)
        Sub OnMouseDown(button As Integer, shift As Integer, x As Integer, y As Integer)
        Sub OnMouseMove(button As Integer, shift As Integer, x As Integer, y As Integer)
        Sub OnMouseUp(button As Integer, shift As Integer, x As Integer, y As Integer)
        Sub Refresh(hdc As Integer)
    End Interface
End Namespace
