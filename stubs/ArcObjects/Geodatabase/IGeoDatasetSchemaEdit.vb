' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IGeoDatasetSchemaEdit.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Spatial reference alteration declaration.
    ''' </summary>
    <ComImport, Guid("baf8636c-6aa0-1cf3-3e8d-38f60a453240"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoDatasetSchemaEdit
        Sub AlterSpatialReference(SpatialReference As ISpatialReference)
        ReadOnly Property CanAlterSpatialReference As Boolean
    End Interface
End Namespace
