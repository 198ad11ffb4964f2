' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Declares the feature class members but, unlike ArcObjects IFeatureClass, omits
    ''' FeatureClassID; inherited members come from IObjectClass.
    ''' </summary>
    <ComImport, Guid("7fc4ade6-93ea-460d-f78b-9e852bc7f38d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureClass
        Inherits IObjectClass
        ReadOnly Property ShapeFieldName As String
        ReadOnly Property ShapeType As esriGeometryType
        ReadOnly Property FeatureType As esriFeatureType
        ReadOnly Property AreaField As IField
        ReadOnly Property LengthField As IField
        ReadOnly Property FeatureDataset As IFeatureDataset
        Function CreateFeature() As IFeature
        Function CreateFeatureBuffer() As IFeatureBuffer
        Function GetFeature(ID As Integer) As IFeature
        Function GetFeatures(fids As Object, Recycling As Boolean) As IFeatureCursor
        Function FeatureCount(QueryFilter As IQueryFilter) As Integer
        Function Insert(useBuffering As Boolean) As IFeatureCursor
        Function Search(filter As IQueryFilter, Recycling As Boolean) As IFeatureCursor
        Function Update(filter As IQueryFilter, Recycling As Boolean) As IFeatureCursor
        Function [Select](QueryFilter As IQueryFilter, selType As esriSelectionType, selOption As esriSelectionOption, selectionContainer As IWorkspace) As ISelectionSet
    End Interface
End Namespace
