' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.ToolExecutedEventArgs.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Class ToolExecutedEventArgs
        Inherits EventArgs
    End Class
End Namespace
