' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IIndex.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Attribute index metadata declaration.
    ''' </summary>
    <ComImport, Guid("e421ee4b-a5c6-8794-79f9-14cdb38a4f6d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IIndex
        ReadOnly Property Name As String
        ReadOnly Property IsAscending As Boolean
        ReadOnly Property IsUnique As Boolean
        ReadOnly Property Fields As IFields
    End Interface
End Namespace
