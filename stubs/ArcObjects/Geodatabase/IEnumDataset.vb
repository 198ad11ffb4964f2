' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumDataset.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("deb2d157-0fba-59c3-6839-6d001ad50753"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumDataset
        Function [Next]() As IDataset
        Sub Reset()
    End Interface
End Namespace
