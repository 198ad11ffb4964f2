' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.SymbolBorderClass.

Namespace ESRI.ArcGIS.Carto
    Public Class SymbolBorderClass
        Implements ISymbolBorder, IBorder

        Public Property LineSymbol As ILineSymbol Implements ISymbolBorder.LineSymbol
        Public Property Name As String Implements IBorder.Name
        Public Property Gap As Double Implements IBorder.Gap
    End Class
End Namespace
