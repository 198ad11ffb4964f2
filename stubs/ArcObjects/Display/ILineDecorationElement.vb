' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ILineDecorationElement.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("80edd867-628f-c818-9c79-f1b61a7d6d0f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILineDecorationElement
        ReadOnly Property PositionCount As Integer
        ReadOnly Property Position(Index As Integer) As Double
    End Interface
End Namespace
