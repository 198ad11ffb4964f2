' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IDockableWindow.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Lacks the ArcObjects ID property.
    ''' </summary>
    <ComImport, Guid("c61c66bb-201b-2234-7454-097c0dc0fb24"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDockableWindow
        Property Caption As String
        ReadOnly Property UserData As Object
        Sub Dock(dockFlags As esriDockFlags)
        Function IsVisible() As Boolean
        Sub Show(Show As Boolean)
    End Interface
End Namespace
