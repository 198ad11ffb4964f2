' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumNameMapping.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("77d6a35e-8145-db1b-3506-965f73103bfc"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumNameMapping
    End Interface
End Namespace
