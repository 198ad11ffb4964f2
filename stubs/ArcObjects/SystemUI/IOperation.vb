' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.SystemUI.IOperation.

Namespace ESRI.ArcGIS.SystemUI
    <ComImport, Guid("783fd05f-1a12-d7e1-3650-a41067c5a70b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IOperation
        ReadOnly Property CanRedo As Boolean
        ReadOnly Property CanUndo As Boolean
        Sub [Do]()
        ReadOnly Property MenuString As String
        Sub Redo()
        Sub Undo()
    End Interface
End Namespace
