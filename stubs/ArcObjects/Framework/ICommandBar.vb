' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.ICommandBar.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("3a3bb455-668d-3a0a-76df-14ed49e495d6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICommandBar
    End Interface
End Namespace
