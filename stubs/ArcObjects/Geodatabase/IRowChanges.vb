' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRowChanges.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("dd8778f3-03de-1835-eb99-264e52a05c3b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRowChanges
    End Interface
End Namespace
