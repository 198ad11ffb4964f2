' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LineElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class LineElementClass
        Inherits ElementBase
        Implements LineElement, ILineElement, IElement

        Public Property Symbol As ILineSymbol Implements ILineElement.Symbol
    End Class
End Namespace
