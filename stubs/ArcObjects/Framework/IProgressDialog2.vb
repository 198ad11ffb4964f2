' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IProgressDialog2.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("654d6efc-4d19-6b92-a099-ea7a3f09c8be"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IProgressDialog2
        Property CancelEnabled As Boolean
        Property Description As String
        Property Title As String
        Property Animation As esriProgressAnimationTypes
        Sub ShowDialog()
        Sub HideDialog()
    End Interface
End Namespace
