' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IPage.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("1f65d0bd-174f-eeff-7c4c-57e2961db361"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPage
        ReadOnly Property PrintableBounds As IEnvelope
    End Interface
End Namespace
