' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ElementCollection.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("62782366-f101-272d-79b4-2c54b3320446"), CoClass(GetType(ElementCollectionClass))>
    Public Interface ElementCollection
        Inherits IElementCollection
    End Interface
End Namespace
