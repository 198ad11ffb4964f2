' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IMouseCursor.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("aaf21c6f-d75a-9ebc-b17d-6088a7873794"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMouseCursor
        Sub SetCursor(cursor As Object)
    End Interface
End Namespace
