' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.PolygonElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("a26974cb-51ab-69d4-8708-b61ba3e6ca5c"), CoClass(GetType(PolygonElementClass))>
    Public Interface PolygonElement
        Inherits IFillShapeElement
    End Interface
End Namespace
