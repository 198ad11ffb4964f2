' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRasterWorkspaceEx.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Raster dataset opening declaration.
    ''' </summary>
    <ComImport, Guid("677d0d36-f5fc-6657-cc9d-2a9ac6de291d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRasterWorkspaceEx
        Function OpenRasterDataset(Name As String) As IRasterDataset
    End Interface
End Namespace
