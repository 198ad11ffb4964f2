' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspaceEdit.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("95d79586-5c5b-88f8-dae7-9997f70acca2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspaceEdit
        ''' <summary>
        ''' Lacks ArcObjects' UndoEditOperation, RedoEditOperation and HasEdits members.
        ''' </summary>
        Sub StartEditing(withUndoRedo As Boolean)
        Sub StopEditing(saveEdits As Boolean)
        Function IsBeingEdited() As Boolean
        Sub StartEditOperation()
        Sub StopEditOperation()
        Sub AbortEditOperation()
        Sub EnableUndoRedo()
        Sub DisableUndoRedo()
    End Interface
End Namespace
