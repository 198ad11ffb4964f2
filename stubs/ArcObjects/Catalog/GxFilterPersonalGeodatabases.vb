' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.GxFilterPersonalGeodatabases.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("8b608fbc-4be3-6f41-0fb6-61bdb34b08ce"), CoClass(GetType(GxFilterPersonalGeodatabasesClass))>
    Public Interface GxFilterPersonalGeodatabases
        Inherits IGxObjectFilter
    End Interface
End Namespace
