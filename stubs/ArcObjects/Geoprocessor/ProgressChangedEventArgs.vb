' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.ProgressChangedEventArgs.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Class ProgressChangedEventArgs
        Inherits EventArgs
    End Class
End Namespace
