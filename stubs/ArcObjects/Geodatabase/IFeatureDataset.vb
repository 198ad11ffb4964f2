' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureDataset.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Declares only the Subsets property.
    ''' </summary>
    <ComImport, Guid("be01c989-f35b-b4ba-0c9a-4311de7b2709"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureDataset
        ReadOnly Property Subsets As IEnumDataset
    End Interface
End Namespace
