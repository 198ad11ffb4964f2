' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IEnumNameEdit.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("22ca50a0-d138-11fa-c68e-801741d0f2e6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumNameEdit
        Inherits IEnumName
        Sub Add(Name As IName)
    End Interface
End Namespace
