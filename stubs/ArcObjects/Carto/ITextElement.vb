' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ITextElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("7bd50b6b-4ebc-2169-f377-228d25338ac3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITextElement
        Inherits IElement
        Property Symbol As ITextSymbol
        Property Text As String
    End Interface
End Namespace
