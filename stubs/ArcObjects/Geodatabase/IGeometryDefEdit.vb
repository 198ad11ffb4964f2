' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IGeometryDefEdit.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("302946ba-160e-025f-f4f4-1d0c46c7874e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryDefEdit
        Inherits IGeometryDef
    End Interface
End Namespace
