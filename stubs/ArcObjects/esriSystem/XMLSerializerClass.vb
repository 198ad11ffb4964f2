' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.XMLSerializerClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class XMLSerializerClass
        Implements IXMLSerializer

        Public Function SaveToString(obj As Object, info As IPropertySet, Properties As IPropertySet) As String Implements IXMLSerializer.SaveToString
            Return Nothing
        End Function
    End Class
End Namespace
