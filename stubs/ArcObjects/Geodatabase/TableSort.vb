' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.TableSort.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("9bcdd110-a186-f710-037e-42333ed95f61"), CoClass(GetType(TableSortClass))>
    Public Interface TableSort
        Inherits ITableSort
    End Interface
End Namespace
