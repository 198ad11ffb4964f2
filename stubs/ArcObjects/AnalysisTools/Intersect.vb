' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.AnalysisTools.Intersect.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.AnalysisTools
    Public Class Intersect
        Implements IGPProcess

    End Class
End Namespace
