' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFieldsEdit.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("949ac2ef-403c-c3de-2d42-c6f8a7a75930"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFieldsEdit
        Inherits IFields
    End Interface
End Namespace
