' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRowChanges.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Per-field original value tracking.
    ''' </summary>
    <ComImport, Guid("dd8778f3-03de-1835-eb99-264e52a05c3b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRowChanges
        ReadOnly Property OriginalValue(Index As Integer) As Object
        ReadOnly Property ValueChanged(Index As Integer) As Boolean
    End Interface
End Namespace
