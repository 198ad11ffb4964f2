' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.TextElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class TextElementClass
        Implements TextElement, ITextElement, IElement

        Public Property Geometry As IGeometry Implements IElement.Geometry
    End Class
End Namespace
