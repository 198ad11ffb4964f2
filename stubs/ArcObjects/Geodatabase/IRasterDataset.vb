' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRasterDataset.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("c368f954-a56a-b403-3cae-6c16f11da87d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRasterDataset
    End Interface
End Namespace
