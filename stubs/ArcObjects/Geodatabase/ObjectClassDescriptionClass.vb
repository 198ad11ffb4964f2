' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ObjectClassDescriptionClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class ObjectClassDescriptionClass
        Implements ObjectClassDescription, IObjectClassDescription

    End Class
End Namespace
