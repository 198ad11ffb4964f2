' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.MarkerElementClass.

Namespace ESRI.ArcGIS.Carto
    Public Class MarkerElementClass
        Implements MarkerElement, IMarkerElement, IElement

        Public Property Geometry As IGeometry Implements IElement.Geometry
    End Class
End Namespace
