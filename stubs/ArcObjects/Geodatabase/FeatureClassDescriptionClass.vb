' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FeatureClassDescriptionClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FeatureClassDescriptionClass
        Implements FeatureClassDescription, IFeatureClassDescription, IObjectClassDescription

    End Class
End Namespace
