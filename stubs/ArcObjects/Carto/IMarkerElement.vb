' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IMarkerElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("096e7527-849d-8198-68f5-d8939bffc277"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMarkerElement
        Inherits IElement
        Property Symbol As IMarkerSymbol
    End Interface
End Namespace
