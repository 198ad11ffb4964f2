' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ADF.BaseClasses.BaseMenu.

Namespace ESRI.ArcGIS.ADF.BaseClasses
    Public MustInherit Class BaseMenu
        Inherits CommandBarItemList
    End Class
End Namespace
