' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.XMLSerializerClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class XMLSerializerClass
        Implements IXMLSerializer

        ''' <summary>The object written as XML: a record set or a dataset's data element (see GdbXml.Serialize).</summary>
        Public Function SaveToString(obj As Object, info As IPropertySet, Properties As IPropertySet) As String Implements IXMLSerializer.SaveToString
            Return ArcObjectsStandIn.GdbXml.Serialize(obj)
        End Function
    End Class
End Namespace
