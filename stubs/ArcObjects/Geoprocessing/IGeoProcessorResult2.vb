' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.IGeoProcessorResult2.

Namespace ESRI.ArcGIS.Geoprocessing
    <ComImport, Guid("4cf9f692-4461-577b-31b2-42ad06b4f2ca"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoProcessorResult2
        Inherits IGeoProcessorResult
    End Interface
End Namespace
