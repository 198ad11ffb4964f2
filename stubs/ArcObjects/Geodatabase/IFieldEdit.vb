' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFieldEdit.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("30dd33e8-8748-5d0b-85fb-32734c7cc556"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFieldEdit
        Inherits IField
    End Interface
End Namespace
