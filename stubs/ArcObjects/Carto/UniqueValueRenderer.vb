' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.UniqueValueRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("b0f8004c-cec1-dce7-8b18-9664f53f3e94"), CoClass(GetType(UniqueValueRendererClass))>
    Public Interface UniqueValueRenderer
        Inherits IUniqueValueRenderer
    End Interface
End Namespace
