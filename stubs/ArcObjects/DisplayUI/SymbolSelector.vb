' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DisplayUI.SymbolSelector.

Namespace ESRI.ArcGIS.DisplayUI
    <ComImport, Guid("66401010-8b7b-38b7-dd8e-ef26d932b709"), CoClass(GetType(SymbolSelectorClass))>
    Public Interface SymbolSelector
        Inherits ISymbolSelector
    End Interface
End Namespace
