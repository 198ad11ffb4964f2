' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IStatusBar.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Lacks Visible and PlayAnimation, which ArcObjects declares.
    ''' </summary>
    <ComImport, Guid("b5813c34-c9cc-e61d-7bc6-4644361e8a45"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IStatusBar
        Property Message(pane As Integer) As String
        ReadOnly Property ProgressBar As IStepProgressor
        Sub ShowProgressBar(Message As String, min As Integer, max As Integer, [step] As Integer, onePanel As Boolean)
        Sub HideProgressBar()
        Sub StepProgressBar()
    End Interface
End Namespace
