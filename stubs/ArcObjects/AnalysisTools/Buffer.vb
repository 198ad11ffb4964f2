' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Buffer.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Buffer
        Implements IGPProcess

    End Class
End Namespace
