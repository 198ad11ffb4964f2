' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ElementCollectionClass.

Namespace ESRI.ArcGIS.Carto
    Public Class ElementCollectionClass
        Implements ElementCollection, IElementCollection

    End Class
End Namespace
