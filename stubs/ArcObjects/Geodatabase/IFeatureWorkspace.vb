' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureWorkspace.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Unlike ArcObjects, lacks CreateFeatureDataset, CreateRelationshipClass and OpenFeatureQuery.
    ''' </summary>
    <ComImport, Guid("869cda80-9502-037b-6d05-2bd22ba5ba6a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureWorkspace
        Function CreateFeatureClass(Name As String, Fields As IFields, CLSID As UID, EXTCLSID As UID, FeatureType As esriFeatureType, ShapeFieldName As String, ConfigKeyword As String) As IFeatureClass
        Function CreateTable(Name As String, Fields As IFields, CLSID As UID, EXTCLSID As UID, ConfigKeyword As String) As ITable
        Function OpenFeatureClass(Name As String) As IFeatureClass
        Function OpenTable(Name As String) As ITable
        Function OpenFeatureDataset(Name As String) As IFeatureDataset
        Function OpenRelationshipClass(Name As String) As IRelationshipClass
        Function CreateQueryDef() As IQueryDef
    End Interface
End Namespace
