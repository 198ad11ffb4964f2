' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.CodedValueDomain.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("3212a49a-40a1-b64b-15bf-9ac3e5878eeb"), CoClass(GetType(CodedValueDomainClass))>
    Public Interface CodedValueDomain
        Inherits ICodedValueDomain
    End Interface
End Namespace
