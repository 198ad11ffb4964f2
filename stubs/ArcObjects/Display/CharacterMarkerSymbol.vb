' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.CharacterMarkerSymbol.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("b6957163-34ff-93d9-bbcf-4932c263e040"), CoClass(GetType(CharacterMarkerSymbolClass))>
    Public Interface CharacterMarkerSymbol
        Inherits ICharacterMarkerSymbol
    End Interface
End Namespace
