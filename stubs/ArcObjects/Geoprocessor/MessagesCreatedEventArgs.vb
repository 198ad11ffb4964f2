' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.MessagesCreatedEventArgs.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Class MessagesCreatedEventArgs
        Inherits EventArgs
    End Class
End Namespace
