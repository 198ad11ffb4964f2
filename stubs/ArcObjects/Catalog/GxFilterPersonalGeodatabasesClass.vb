' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterPersonalGeodatabasesClass.

Namespace ESRI.ArcGIS.Catalog
    Public Class GxFilterPersonalGeodatabasesClass
        Implements IGxObjectFilter

    End Class
End Namespace
