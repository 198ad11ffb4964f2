' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterFeatureClassesClass.

Namespace ESRI.ArcGIS.Catalog
    Public Class GxFilterFeatureClassesClass
        Implements IGxObjectFilter

    End Class
End Namespace
