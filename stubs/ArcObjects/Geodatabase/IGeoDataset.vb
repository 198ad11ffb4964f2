' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IGeoDataset.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Extent and spatial reference declaration.
    ''' </summary>
    <ComImport, Guid("33d0d224-62d6-e2b5-89dc-af7c81e5865d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoDataset
        ReadOnly Property Extent As IEnvelope
        ReadOnly Property SpatialReference As ISpatialReference
    End Interface
End Namespace
