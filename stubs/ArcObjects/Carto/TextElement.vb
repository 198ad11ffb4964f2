' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.TextElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("0581031b-f7a1-c44e-47d9-a35be49e6b6f"), CoClass(GetType(TextElementClass))>
    Public Interface TextElement
        Inherits ITextElement
    End Interface
End Namespace
