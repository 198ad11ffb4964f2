' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.TableSortClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class TableSortClass
        Implements TableSort, ITableSort

    End Class
End Namespace
