' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumDomain.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("9243933a-9133-3c4c-e550-c289db2a9ab7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumDomain
        Function [Next]() As IDomain
        Sub Reset()
    End Interface
End Namespace
