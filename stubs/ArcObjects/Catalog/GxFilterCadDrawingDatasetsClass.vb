' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterCadDrawingDatasetsClass.

Namespace ESRI.ArcGIS.Catalog
    Public Class GxFilterCadDrawingDatasetsClass
        Implements IGxObjectFilter

    End Class
End Namespace
