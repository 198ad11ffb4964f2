' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Union.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Union
        Implements IGPProcess

    End Class
End Namespace
