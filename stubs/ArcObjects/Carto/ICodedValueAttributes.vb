' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ICodedValueAttributes.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("6edffd32-77c6-27c9-c2c2-87affe2ee59b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICodedValueAttributes
        Property UseCodedValue As Boolean
    End Interface
End Namespace
