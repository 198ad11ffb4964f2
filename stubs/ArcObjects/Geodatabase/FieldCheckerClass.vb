' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldCheckerClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldCheckerClass
        Implements FieldChecker, IFieldChecker

    End Class
End Namespace
