' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.MultipartToSinglepart.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class MultipartToSinglepart
        Implements IGPProcess

    End Class
End Namespace
