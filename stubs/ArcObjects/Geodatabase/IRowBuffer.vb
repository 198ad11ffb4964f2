' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRowBuffer.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Indexed field values declaration.
    ''' </summary>
    <ComImport, Guid("0bcb125f-7a92-89b2-60d3-28e7d91374d3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRowBuffer
        Property Value(Index As Integer) As Object
        ReadOnly Property Fields As IFields
    End Interface
End Namespace
