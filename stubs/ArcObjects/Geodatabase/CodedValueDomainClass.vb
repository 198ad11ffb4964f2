' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.CodedValueDomainClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class CodedValueDomainClass
        Implements CodedValueDomain, ICodedValueDomain, IDomain

    End Class
End Namespace
