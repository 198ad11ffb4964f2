' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Clip.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Clip
        Implements IGPProcess

    End Class
End Namespace
