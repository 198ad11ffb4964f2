' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DisplayUI.SymbolSelectorClass.

Namespace ESRI.ArcGIS.DisplayUI
    Public Class SymbolSelectorClass
        Implements ISymbolSelector

        Public Function AddSymbol(Symbol As ISymbol) As Boolean Implements ISymbolSelector.AddSymbol
            Return Nothing
        End Function
        ''' <summary>
        ''' Returns False without any dialog; ArcObjects shows one.
        ''' </summary>
        Public Function SelectSymbol(hWnd As Integer) As Boolean Implements ISymbolSelector.SelectSymbol
            Return Nothing
        End Function
        Public Function GetSymbolAt(Index As Integer) As ISymbol Implements ISymbolSelector.GetSymbolAt
            Return Nothing
        End Function
    End Class
End Namespace
