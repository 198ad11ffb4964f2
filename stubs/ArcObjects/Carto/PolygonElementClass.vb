' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.PolygonElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class PolygonElementClass
        Implements PolygonElement, IFillShapeElement, IElement

        Public Property Geometry As IGeometry Implements IElement.Geometry
    End Class
End Namespace
