' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.ToolExecutingEventArgs.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Class ToolExecutingEventArgs
        Inherits EventArgs
    End Class
End Namespace
