' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IPageLayout.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("c4c06bf2-955c-2bed-d028-16498b00cea9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPageLayout
        ReadOnly Property Page As IPage
    End Interface
End Namespace
