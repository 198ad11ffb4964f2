' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IWindowPosition.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Lacks the ArcObjects State property.
    ''' </summary>
    <ComImport, Guid("cdc4379c-3137-6e61-3200-68f49f0cb7c9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWindowPosition
        Sub Move(Left As Integer, Top As Integer, Width As Integer, Height As Integer)
        Property Left As Integer
        Property Top As Integer
        Property Width As Integer
        Property Height As Integer
    End Interface
End Namespace
