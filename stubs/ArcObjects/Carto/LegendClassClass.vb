' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LegendClassClass.

Namespace ESRI.ArcGIS.Carto
    Public Class LegendClassClass
        Implements ILegendClass

        Public Property Label As String Implements ILegendClass.Label
        Public Property Description As String Implements ILegendClass.Description
        Public Property Symbol As ISymbol Implements ILegendClass.Symbol
    End Class
End Namespace
