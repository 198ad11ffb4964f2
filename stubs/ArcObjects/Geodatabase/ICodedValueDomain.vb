' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ICodedValueDomain.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("161cdc26-eb8d-00ab-7d4f-2a71eb2903cf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICodedValueDomain
        Inherits IDomain
        ReadOnly Property CodeCount As Integer
        ReadOnly Property Name(Index As Integer) As String
        ReadOnly Property Value(Index As Integer) As Object
        Sub AddCode(Value As Object, Name As String)
    End Interface
End Namespace
