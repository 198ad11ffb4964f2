' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFeatureLayerDefinition.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("7baf517c-77d7-246c-7feb-3a4456b99e74"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureLayerDefinition
        Property DefinitionExpression As String
        Property RelationshipClass As IRelationshipClass
    End Interface
End Namespace
