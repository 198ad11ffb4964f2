' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.esriExportPDFLayerOptions.

Namespace ESRI.ArcGIS.Output
    Public Enum esriExportPDFLayerOptions
        esriExportPDFLayerOptionsNone = 0
        esriExportPDFLayersOnly = 1
        esriExportPDFGeospatialPDF = 2
    End Enum
End Namespace
