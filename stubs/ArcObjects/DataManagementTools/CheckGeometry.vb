' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.CheckGeometry.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class CheckGeometry
        Implements IGPProcess

    End Class
End Namespace
