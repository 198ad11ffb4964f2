' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeoDatabaseHelperClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>Adds object id lists to selection sets and reads features by id lists.</summary>
    Public Class GeoDatabaseHelperClass
        Implements GeoDatabaseHelper, IGeoDatabaseBridge2

        Public Sub AddList(SelectionSet As ISelectionSet, ByRef fidlist As Integer()) Implements IGeoDatabaseBridge2.AddList
            If fidlist Is Nothing Then Return
            For Each id In fidlist
                SelectionSet.Add(id)
            Next
        End Sub
        Public Sub RemoveList(SelectionSet As ISelectionSet, ByRef fidlist As Integer()) Implements IGeoDatabaseBridge2.RemoveList
            If fidlist Is Nothing Then Return
            For Each id In fidlist
                Dim one = id
                SelectionSet.RemoveList(1, one)
            Next
        End Sub
        Public Function GetFeatures(pFeatureClass As IFeatureClass, ByRef fids As Integer(), Recycling As Boolean) As IFeatureCursor Implements IGeoDatabaseBridge2.GetFeatures
            Return pFeatureClass.GetFeatures(fids, Recycling)
        End Function
    End Class
End Namespace
