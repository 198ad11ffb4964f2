' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterFeatureDatasetsAndFeatureClassesClass.

Namespace ESRI.ArcGIS.Catalog
    Public Class GxFilterFeatureDatasetsAndFeatureClassesClass
        Implements IGxObjectFilter

    End Class
End Namespace
