' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumDatasetName.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("b2d5d98e-e1b0-c780-6954-871d74fec247"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumDatasetName
        Function [Next]() As IDatasetName
        Sub Reset()
    End Interface
End Namespace
