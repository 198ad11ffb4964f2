' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.IExportPDF.

Namespace ESRI.ArcGIS.Output
    <ComImport, Guid("b1b2260e-d6c6-3ae3-3bee-7a3549f09f39"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IExportPDF
        Property EmbedFonts As Boolean
    End Interface
End Namespace
