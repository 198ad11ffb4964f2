' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IXMLSerializer.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("e8d64f74-d8ea-b6d5-e95c-daee93480829"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IXMLSerializer
        Function SaveToString(obj As Object, info As IPropertySet, Properties As IPropertySet) As String
    End Interface
End Namespace
