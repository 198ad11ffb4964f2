' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.IGPUtilities.

Namespace ESRI.ArcGIS.Geoprocessing
    <ComImport, Guid("05178ecc-203d-c257-41b5-b0b9311d10fb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGPUtilities
        Function OpenFromString(catalogPath As String) As Object
        Sub RemoveInternalLayer(sLayerName As String)
        Function OpenDatasetFromLocation(catalogPath As String) As IDataset
    End Interface
End Namespace
