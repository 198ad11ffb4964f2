' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.ICommandBars.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Lacks HideAllToolbars and LargeIcons, which ArcObjects declares.
    ''' </summary>
    <ComImport, Guid("049a7bf2-65f3-c00f-00b5-94cfc62e0a7c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICommandBars
        Function Create(Name As String, barType As esriCmdBarType) As ICommandBar
        Function Find(identifier As Object, Optional noRecurse As Boolean = False, Optional noCreate As Boolean = False) As ICommandItem
    End Interface
End Namespace
