' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterTablesAndFeatureClassesClass.

Namespace ESRI.ArcGIS.Catalog
    Public Class GxFilterTablesAndFeatureClassesClass
        Implements IGxObjectFilter

    End Class
End Namespace
