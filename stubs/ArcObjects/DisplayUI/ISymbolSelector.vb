' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DisplayUI.ISymbolSelector.

Namespace ESRI.ArcGIS.DisplayUI
    <ComImport, Guid("4658fc35-355f-33e9-a482-3e58baa70911"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISymbolSelector
        Function AddSymbol(Symbol As ISymbol) As Boolean
        Function SelectSymbol(hWnd As Integer) As Boolean
        Function GetSymbolAt(Index As Integer) As ISymbol
    End Interface
End Namespace
