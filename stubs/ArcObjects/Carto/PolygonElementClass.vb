' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.PolygonElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class PolygonElementClass
        Inherits ElementBase
        Implements PolygonElement, IFillShapeElement, IElement

        Public Property Symbol As IFillSymbol Implements IFillShapeElement.Symbol
    End Class
End Namespace
