' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRelQueryTableFactory.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Joined relationship query table creation declaration.
    ''' </summary>
    <ComImport, Guid("b2ccd758-225a-1709-f205-a15ed8b2ff32"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRelQueryTableFactory
        Function Open(relClass As IRelationshipClass, joinForward As Boolean, srcQueryFilter As IQueryFilter, srcSelectionSet As ISelectionSet, TargetColumns As String, DoNotPushJoinToDB As Boolean, TableOnLeft As Boolean) As ITable
    End Interface
End Namespace
