' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ISelectionSet.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks ArcObjects' Select, Target, Refresh and MakePermanent members.
    ''' </summary>
    <ComImport, Guid("076473e4-9d50-799d-9e12-8b9f0e4a4d62"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISelectionSet
        ReadOnly Property IDs As IEnumIDs
        ReadOnly Property Count As Integer
        Sub Search(QueryFilter As IQueryFilter, Recycling As Boolean, <Out> ByRef Cursor As ICursor)
        Sub Add(OID As Integer)
        Sub AddList(count As Integer, ByRef oidList As Integer)
        Sub RemoveList(count As Integer, ByRef oidList As Integer)
        Sub Combine(otherSet As ISelectionSet, setOp As esriSetOperation, <Out> ByRef resultSet As ISelectionSet)
    End Interface
End Namespace
