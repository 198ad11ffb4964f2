' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeoDatabaseHelperClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class GeoDatabaseHelperClass
        Implements GeoDatabaseHelper, IGeoDatabaseBridge2

    End Class
End Namespace
