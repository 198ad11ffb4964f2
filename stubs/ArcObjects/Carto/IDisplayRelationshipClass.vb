' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IDisplayRelationshipClass.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("12588a93-2c44-1a66-ac8e-bd70b843aa30"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDisplayRelationshipClass
        ReadOnly Property RelationshipClass As IRelationshipClass
        ReadOnly Property JoinType As esriJoinType
        Sub DisplayRelationshipClass(relClass As IRelationshipClass, JoinType As esriJoinType)
    End Interface
End Namespace
