' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LegendClassClass.

Namespace ESRI.ArcGIS.Carto
    Public Class LegendClassClass
        Implements LegendClass, ILegendClass

    End Class
End Namespace
