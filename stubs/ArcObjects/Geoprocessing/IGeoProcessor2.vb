' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.IGeoProcessor2.

Namespace ESRI.ArcGIS.Geoprocessing
    <ComImport, Guid("4235c920-bc0d-2902-8d4b-2a1151ef4e39"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoProcessor2
        Inherits IGeoProcessor
        Property AddToResults As Boolean
    End Interface
End Namespace
