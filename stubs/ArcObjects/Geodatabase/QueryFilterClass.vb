' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.QueryFilterClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class QueryFilterClass
        Inherits QueryFilterBase
        Implements QueryFilter, IQueryFilter
    End Class
End Namespace
