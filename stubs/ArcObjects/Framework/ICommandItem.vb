' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.ICommandItem.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Lacks Delete, Refresh and Style, which ArcObjects declares.
    ''' </summary>
    <ComImport, Guid("75ad510c-8bd4-327d-c09d-5734bf6e343e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICommandItem
        Property Caption As String
        Property Message As String
        Property Tooltip As String
        ReadOnly Property Command As ICommand
        ReadOnly Property Parent As ICommandBar
        ReadOnly Property Type As esriCommandTypes
        ReadOnly Property ID As UID
        Sub Execute()
    End Interface
End Namespace
