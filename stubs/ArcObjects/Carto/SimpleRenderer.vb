' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.SimpleRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("23dc2252-2281-fac6-4e2a-8320df8b18d4"), CoClass(GetType(SimpleRendererClass))>
    Public Interface SimpleRenderer
        Inherits ISimpleRenderer
    End Interface
End Namespace
