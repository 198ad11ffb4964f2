' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IEnumIDs.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("1f20cbd4-a0c7-0782-197f-ab195761c163"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumIDs
        Function [Next]() As Integer
        Sub Reset()
    End Interface
End Namespace
