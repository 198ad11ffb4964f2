' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.MarkerElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("521bc5a1-6e4c-eadc-d7e5-b819101ac4e7"), CoClass(GetType(MarkerElementClass))>
    Public Interface MarkerElement
        Inherits IMarkerElement
    End Interface
End Namespace
