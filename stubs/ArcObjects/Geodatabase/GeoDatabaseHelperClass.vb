' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeoDatabaseHelperClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class GeoDatabaseHelperClass
        Implements GeoDatabaseHelper, IGeoDatabaseBridge2

        Public Sub AddList(SelectionSet As ISelectionSet, ByRef fidlist As Integer()) Implements IGeoDatabaseBridge2.AddList
        End Sub
        Public Sub RemoveList(SelectionSet As ISelectionSet, ByRef fidlist As Integer()) Implements IGeoDatabaseBridge2.RemoveList
        End Sub
        Public Function GetFeatures(pFeatureClass As IFeatureClass, ByRef fids As Integer(), Recycling As Boolean) As IFeatureCursor Implements IGeoDatabaseBridge2.GetFeatures
            Return Nothing
        End Function
    End Class
End Namespace
