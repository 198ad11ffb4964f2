' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IElementProperties2.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("1b5a44f1-5a33-cce1-4d33-bcd9401753f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IElementProperties2
        Inherits IElementProperties
        Function CanRotate() As Boolean
        Property ReferenceScale As Double
    End Interface
End Namespace
