' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IXMLSerializeData.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("a1bf31a4-5237-706b-4e37-3c22daa059ad"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IXMLSerializeData
        Sub AddBoolean(Name As String, b As Boolean)
        Function GetBoolean(Index As Integer) As Boolean
        Sub AddObject(Name As String, obj As Object)
        Function Find(Name As String) As Integer
        Function GetObject(Index As Integer, NamespaceURI As String, Type As String) As Object
    End Interface
End Namespace
