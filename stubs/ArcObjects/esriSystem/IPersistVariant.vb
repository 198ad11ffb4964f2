' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IPersistVariant.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("99392982-2255-6356-7aaa-258bf05336a9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPersistVariant
        ReadOnly Property ID As UID
        Sub Load(Stream As IVariantStream)
        Sub Save(Stream As IVariantStream)
    End Interface
End Namespace
