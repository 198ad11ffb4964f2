' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ILineDecoration.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("3d0c4def-4ff9-db12-0142-74b70cbf9679"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILineDecoration
        Sub AddElement(element As ILineDecorationElement)
        ReadOnly Property ElementCount As Integer
        ReadOnly Property Element(Index As Integer) As ILineDecorationElement
    End Interface
End Namespace
