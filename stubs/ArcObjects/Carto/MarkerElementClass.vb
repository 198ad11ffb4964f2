' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.MarkerElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class MarkerElementClass
        Inherits ElementBase
        Implements MarkerElement, IMarkerElement, IElement

        Public Property Symbol As IMarkerSymbol Implements IMarkerElement.Symbol
    End Class
End Namespace
