' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFieldChecker.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks InputWorkspace and ValidateTableName.
    ''' </summary>
    <ComImport, Guid("6089e992-1dd6-7fe7-993f-c6d59c2085e8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFieldChecker
        Property ValidateWorkspace As IWorkspace
        Sub Validate(Fields As IFields, <Out> ByRef [Error] As IEnumFieldError, <Out> ByRef fixedFields As IFields)
    End Interface
End Namespace
