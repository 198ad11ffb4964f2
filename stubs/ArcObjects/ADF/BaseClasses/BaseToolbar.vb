' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ADF.BaseClasses.BaseToolbar.

Namespace ESRI.ArcGIS.ADF.BaseClasses
    Public MustInherit Class BaseToolbar
        Inherits CommandBarItemList
    End Class
End Namespace
