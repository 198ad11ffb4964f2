' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ISimpleLineDecorationElement.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("11a4630e-99db-32f6-2a8d-db042ed80c92"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISimpleLineDecorationElement
        Inherits ILineDecorationElement
        Property MarkerSymbol As IMarkerSymbol
        Sub AddPosition(Position As Double)
    End Interface
End Namespace
