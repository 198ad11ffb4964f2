' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IGeometryDefEdit.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Setters for geometry type, reference, Z and M.
    ''' </summary>
    <ComImport, Guid("302946ba-160e-025f-f4f4-1d0c46c7874e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometryDefEdit
        Inherits IGeometryDef
        WriteOnly Property GeometryType_2 As esriGeometryType
        WriteOnly Property SpatialReference_2 As ISpatialReference
        WriteOnly Property HasZ_2 As Boolean
        WriteOnly Property HasM_2 As Boolean
    End Interface
End Namespace
