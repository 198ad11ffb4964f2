' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IEnumName.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("f431879b-8989-9043-6804-782f0734dfdd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumName
        Function [Next]() As IName
        Sub Reset()
    End Interface
End Namespace
