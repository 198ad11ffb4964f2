' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.MakeFeatureLayer.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class MakeFeatureLayer
        Implements IGPProcess

    End Class
End Namespace
