' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterContainersClass.

Namespace ESRI.ArcGIS.Catalog
    Public Class GxFilterContainersClass
        Implements IGxObjectFilter

    End Class
End Namespace
