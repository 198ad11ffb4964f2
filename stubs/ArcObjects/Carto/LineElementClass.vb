' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LineElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class LineElementClass
        Implements LineElement, ILineElement, IElement

        Public Property Geometry As IGeometry Implements IElement.Geometry
    End Class
End Namespace
