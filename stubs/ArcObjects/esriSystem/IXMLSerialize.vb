' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IXMLSerialize.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("ebb24d2f-eb26-2c0b-11b9-9041aaec9652"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IXMLSerialize
        Sub Deserialize(data As IXMLSerializeData)
        Sub Serialize(data As IXMLSerializeData)
    End Interface
End Namespace
