' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ISelectionSet2.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Adds an update cursor over the selection.
    ''' </summary>
    <ComImport, Guid("514408fa-c54c-136b-46db-b4b355d6ae01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISelectionSet2
        Inherits ISelectionSet
        Sub Update(QueryFilter As IQueryFilter, Recycling As Boolean, <Out> ByRef Cursor As ICursor)
    End Interface
End Namespace
