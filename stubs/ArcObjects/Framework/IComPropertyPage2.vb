' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IComPropertyPage2.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("d0606990-efda-e2ab-d8b5-8cf42a443d75"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IComPropertyPage2
        Inherits IComPropertyPage
        ' Redeclares the members of IComPropertyPage, as the interop assembly does.
        Shadows Property Title As String
        Shadows ReadOnly Property Width As Integer
        Shadows ReadOnly Property Height As Integer
        Shadows WriteOnly Property PageSite As IComPropertyPageSite
        Shadows Function Applies(Objects As ISet) As Boolean
        Shadows Sub SetObjects(Objects As ISet)
        Shadows ReadOnly Property IsPageDirty As Boolean
        Shadows Function Activate() As Integer
        Shadows Sub Deactivate()
        Shadows Sub Apply()
        Shadows Sub Cancel()
        Shadows Sub Show()
        Shadows Sub Hide()
        Shadows ReadOnly Property HelpFile As String
        Shadows ReadOnly Property HelpContextID(controlID As Integer) As Integer
        Shadows Property Priority As Integer
        Function QueryCancel() As Boolean
    End Interface
End Namespace
