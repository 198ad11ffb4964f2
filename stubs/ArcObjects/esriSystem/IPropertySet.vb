' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IPropertySet.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("96aeddef-ae00-ec46-caa9-852be6992954"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPropertySet
    End Interface
End Namespace
