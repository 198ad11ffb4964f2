' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ConversionTools.FeatureClassToFeatureClass.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.ConversionTools
    Public Class FeatureClassToFeatureClass
        Implements IGPProcess

    End Class
End Namespace
