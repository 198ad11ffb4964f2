' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FeatureClassDescriptionClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FeatureClassDescriptionClass
        Implements IFeatureClassDescription, IObjectClassDescription

        Public Property RequiredFields As IFields Implements IObjectClassDescription.RequiredFields
    End Class
End Namespace
