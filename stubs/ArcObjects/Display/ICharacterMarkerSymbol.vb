' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ICharacterMarkerSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("3dcd258a-934b-679b-4227-cae90a557a0b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICharacterMarkerSymbol
        Inherits IMarkerSymbol
        Property CharacterIndex As Integer
        Property Font As stdole.IFontDisp
    End Interface
End Namespace
