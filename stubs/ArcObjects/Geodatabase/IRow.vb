' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRow.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Stored row with identity and table.
    ''' </summary>
    <ComImport, Guid("cbf96b3e-568e-72ef-a785-352cd404233d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRow
        Inherits IRowBuffer
        ReadOnly Property HasOID As Boolean
        ReadOnly Property OID As Integer
        ReadOnly Property Table As ITable
        Sub Store()
        Sub Delete()
    End Interface
End Namespace
