' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IComPropertyPage.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("528c94d6-4104-a10b-2e12-3b8e3e62161d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IComPropertyPage
        Property Title As String
        ReadOnly Property Width As Integer
        ReadOnly Property Height As Integer
        WriteOnly Property PageSite As IComPropertyPageSite
        Function Applies(Objects As ISet) As Boolean
        Sub SetObjects(Objects As ISet)
        ReadOnly Property IsPageDirty As Boolean
        Function Activate() As Integer
        Sub Deactivate()
        Sub Apply()
        Sub Cancel()
        Sub Show()
        Sub Hide()
        ReadOnly Property HelpFile As String
        ReadOnly Property HelpContextID(controlID As Integer) As Integer
        Property Priority As Integer
    End Interface
End Namespace
