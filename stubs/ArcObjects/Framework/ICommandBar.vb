' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.ICommandBar.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Lacks CreateMenu and CreateMacroItem, which ArcObjects declares.
    ''' </summary>
    <ComImport, Guid("3a3bb455-668d-3a0a-76df-14ed49e495d6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICommandBar
        Default ReadOnly Property Item(Index As Object) As ICommandItem
        Function Find(identifier As Object, Optional noRecurse As Boolean = False) As ICommandItem
        Function Add(identifier As Object, Optional ByRef Index As Object = Nothing) As ICommandItem
        ReadOnly Property Count As Integer
        Sub Dock(dockFlags As esriDockFlags, Optional referenceBar As ICommandBar = Nothing)
        Function IsVisible() As Boolean
    End Interface
End Namespace
