' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ObjectClassDescriptionClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class ObjectClassDescriptionClass
        Implements IObjectClassDescription

        Public Property RequiredFields As IFields Implements IObjectClassDescription.RequiredFields
    End Class
End Namespace
