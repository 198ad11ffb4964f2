' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILegend.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("0f07fd32-71bb-d890-70a7-0075ea7360e1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILegend
        Sub Refresh()
    End Interface
End Namespace
