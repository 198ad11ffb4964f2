' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumIndex.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("8d768fd3-4d07-5abe-6689-5cb80cfd6574"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumIndex
        Function [Next]() As IIndex
        Sub Reset()
    End Interface
End Namespace
