' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.RelQueryTableFactoryClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class RelQueryTableFactoryClass
        Implements IRelQueryTableFactory

        Public Function Open(relClass As IRelationshipClass, joinForward As Boolean, srcQueryFilter As IQueryFilter, srcSelectionSet As ISelectionSet, TargetColumns As String, DoNotPushJoinToDB As Boolean) As IRelationshipClass Implements IRelQueryTableFactory.Open
            Return Nothing
        End Function
    End Class
End Namespace
