' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.SystemUI.ICompletionNotify.

Namespace ESRI.ArcGIS.SystemUI
    <ComImport, Guid("c6d0e1d0-2a93-51fa-3faf-8e689f6a5400"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICompletionNotify
        Sub SetComplete()
    End Interface
End Namespace
