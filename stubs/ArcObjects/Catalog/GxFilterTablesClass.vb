' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterTablesClass.

Namespace ESRI.ArcGIS.Catalog
    Public Class GxFilterTablesClass
        Implements IGxObjectFilter

    End Class
End Namespace
