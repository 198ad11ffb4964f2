' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRecordSet.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("c94690d1-0787-1c41-704b-fa947bfc585d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRecordSet
    End Interface
End Namespace
