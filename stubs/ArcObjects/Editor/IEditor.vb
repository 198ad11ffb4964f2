' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditor.

Namespace ESRI.ArcGIS.Editor
    ''' <summary>
    ''' Only part of IEditor; ArcObjects also declares Map and SelectionCount.
    ''' </summary>
    <ComImport, Guid("748a7277-bdd7-45fb-d7cf-ef64dc35d5ea"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEditor
        ReadOnly Property EditState As esriEditState
        ReadOnly Property EditWorkspace As IWorkspace
        ReadOnly Property Display As IScreenDisplay
        Sub StartEditing(workspace As IWorkspace)
        Sub StopEditing(saveChanges As Boolean)
        Sub StartOperation()
        Sub StopOperation(menuText As String)
        Sub AbortOperation()
        Function FindExtension(extensionID As UID) As IExtension
        Sub InvertAgent(loc As IPoint, hDC As Integer)
    End Interface
End Namespace
