' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IDockableWindowManager.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("3faca263-d602-452a-9a68-6952e2bfa56c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDockableWindowManager
        Function GetDockableWindow(dockWindowID As UID) As IDockableWindow
    End Interface
End Namespace
