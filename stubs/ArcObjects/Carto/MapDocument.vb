' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.MapDocument.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("ccdd4f0a-cca7-a980-6228-85a1089d7b9c"), CoClass(GetType(MapDocumentClass))>
    Public Interface MapDocument
        Inherits IMapDocument
    End Interface
End Namespace
