' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterShapefilesClass.

Namespace ESRI.ArcGIS.Catalog
    Public Class GxFilterShapefilesClass
        Implements IGxObjectFilter

    End Class
End Namespace
