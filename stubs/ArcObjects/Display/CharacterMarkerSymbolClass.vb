' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.CharacterMarkerSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class CharacterMarkerSymbolClass
        Inherits MarkerSymbolBase
        Implements CharacterMarkerSymbol, ICharacterMarkerSymbol, IMarkerSymbol, ISymbol

        Public Property CharacterIndex As Integer Implements ICharacterMarkerSymbol.CharacterIndex
        Public Property Font As stdole.IFontDisp Implements ICharacterMarkerSymbol.Font
    End Class
End Namespace
