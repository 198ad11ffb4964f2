' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IGraphicsContainer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("c49d7c2f-fa92-d33f-4821-cea70c98f09f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGraphicsContainer
    End Interface
End Namespace
