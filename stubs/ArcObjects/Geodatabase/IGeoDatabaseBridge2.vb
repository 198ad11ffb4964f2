' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IGeoDatabaseBridge2.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Integer-array bridges for selections and features.
    ''' </summary>
    <ComImport, Guid("eac534a3-4c3d-483b-54f9-5c43510b7495"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoDatabaseBridge2
        Sub AddList(SelectionSet As ISelectionSet, ByRef fidlist As Integer())
        Sub RemoveList(SelectionSet As ISelectionSet, ByRef fidlist As Integer())
        Function GetFeatures(pFeatureClass As IFeatureClass, ByRef fids As Integer(), Recycling As Boolean) As IFeatureCursor
    End Interface
End Namespace
