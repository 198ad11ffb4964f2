' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.GPUtilitiesClass.

Namespace ESRI.ArcGIS.Geoprocessing
    Public Class GPUtilitiesClass
        Implements GPUtilities, IGPUtilities2, IGPUtilities

    End Class
End Namespace
