' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldCheckerClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class FieldCheckerClass
        Implements IFieldChecker

        Public Property ValidateWorkspace As IWorkspace Implements IFieldChecker.ValidateWorkspace
        Public Sub Validate(Fields As IFields, <Out> ByRef [Error] As IEnumFieldError, <Out> ByRef fixedFields As IFields) Implements IFieldChecker.Validate
        End Sub
    End Class
End Namespace
