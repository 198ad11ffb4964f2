' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.BmpPictureElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("8326d258-0e88-244c-e047-b4f1ca9cca7f"), CoClass(GetType(BmpPictureElementClass))>
    Public Interface BmpPictureElement
        Inherits IPictureElement
    End Interface
End Namespace
