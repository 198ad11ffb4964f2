' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxDataset.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("f48d2968-60e7-4ea4-a4d7-548c4dc547a7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxDataset
        ReadOnly Property DatasetName As IDatasetName
        ReadOnly Property Type As esriDatasetType
        ReadOnly Property Dataset As IDataset
    End Interface
End Namespace
