' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFeatureSelection.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("765303f5-ad8d-097e-1349-23c567fbdc38"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureSelection
        Property SelectionSet As ISelectionSet
        Sub Clear()
        Sub SelectionChanged()
        Sub SelectFeatures(filter As IQueryFilter, Method As esriSelectionResultEnum, justOne As Boolean)
    End Interface
End Namespace
