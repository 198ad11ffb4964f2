' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.CharacterMarkerSymbolClass.

Namespace ESRI.ArcGIS.Display
    Public Class CharacterMarkerSymbolClass
        Inherits SymbolBase
        Implements CharacterMarkerSymbol, ICharacterMarkerSymbol, IMarkerSymbol, ISymbol

        Public Property CharacterIndex As Integer Implements ICharacterMarkerSymbol.CharacterIndex
        Public Property Font As stdole.IFontDisp Implements ICharacterMarkerSymbol.Font
        Public Property Angle As Double Implements IMarkerSymbol.Angle
        Public Property Color As IColor Implements IMarkerSymbol.Color
        Public Property Size As Double Implements IMarkerSymbol.Size
        Public Property XOffset As Double Implements IMarkerSymbol.XOffset
        Public Property YOffset As Double Implements IMarkerSymbol.YOffset
    End Class
End Namespace
