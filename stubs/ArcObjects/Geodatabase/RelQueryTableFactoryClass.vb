' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.RelQueryTableFactoryClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>Joins the two classes of a relationship class on their keys into one table (a feature class when the
    ''' source has shapes); fields are named class.field; the source filter and selection set limit the source rows.</summary>
    Public Class RelQueryTableFactoryClass
        Implements IRelQueryTableFactory

        ''' <summary>
        ''' TargetColumns, DoNotPushJoinToDB and TableOnLeft are ignored here, while in ArcObjects
        ''' TargetColumns limits which target fields are joined in.
        ''' </summary>
        Public Function Open(relClass As IRelationshipClass, joinForward As Boolean, srcQueryFilter As IQueryFilter, srcSelectionSet As ISelectionSet, TargetColumns As String, DoNotPushJoinToDB As Boolean, TableOnLeft As Boolean) As ITable Implements IRelQueryTableFactory.Open
            Dim rel = DirectCast(relClass, GdbRelationshipClass)
            Dim source = DirectCast(If(joinForward, rel.OriginClass, rel.DestinationClass), GdbTable)
            Dim target = DirectCast(If(joinForward, rel.DestinationClass, rel.OriginClass), GdbTable)
            Dim sourceKey = source.ResolveField(If(joinForward, rel.OriginKey, rel.DestinationKey))
            Dim targetKey = target.ResolveField(If(joinForward, rel.DestinationKey, rel.OriginKey))
            Dim joined = GdbJoin.Empty({source, target}.ToList())
            Dim ids As IEnumerable(Of Integer) = Nothing
            If srcSelectionSet IsNot Nothing Then ids = DirectCast(srcSelectionSet, GdbSelectionSet).Ids
            Dim byKey = target.Records.Values.Where(Function(r) Not GdbSql.IsNull(r(targetKey))).ToLookup(Function(r) Convert.ToString(r(targetKey), Globalization.CultureInfo.InvariantCulture))
            For Each id In source.Matching(Nothing, ids)
                Dim s = source.Records(id)
                If GdbSql.IsNull(s(sourceKey)) Then Continue For
                For Each t In byKey(Convert.ToString(s(sourceKey), Globalization.CultureInfo.InvariantCulture))
                    joined.AddRecord(s.Concat(t).ToArray())
                Next
            Next
            ' The filter runs on the joined rows after the join, not on the source rows as in
            ' ArcObjects.
            If srcQueryFilter IsNot Nothing AndAlso Not String.IsNullOrEmpty(srcQueryFilter.WhereClause) Then
                Dim keep = joined.Matching(srcQueryFilter)
                For Each id In joined.Records.Keys.Except(keep).ToList()
                    joined.Records.Remove(id)
                Next
            End If
            Return joined
        End Function
    End Class
End Namespace
