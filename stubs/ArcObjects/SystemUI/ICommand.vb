' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.SystemUI.ICommand.

Namespace ESRI.ArcGIS.SystemUI
    <ComImport, Guid("025b1846-d039-72ab-454d-0ce3f83d2483"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICommand
        ReadOnly Property Bitmap As Integer
        ReadOnly Property Caption As String
        ReadOnly Property Category As String
        ReadOnly Property Checked As Boolean
        ReadOnly Property Enabled As Boolean
        ReadOnly Property HelpContextID As Integer
        ReadOnly Property HelpFile As String
        ReadOnly Property Message As String
        ReadOnly Property Name As String
        Sub OnClick()
        Sub OnCreate(hook As Object)
        ReadOnly Property Tooltip As String
    End Interface
End Namespace
