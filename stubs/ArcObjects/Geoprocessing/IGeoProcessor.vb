' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.IGeoProcessor.

Namespace ESRI.ArcGIS.Geoprocessing
    <ComImport, Guid("57fb3f0c-efa3-5e51-ff33-452d5d66429d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoProcessor
        Property OverwriteOutput As Boolean
        Property AddOutputsToMap As Boolean
        Property LogHistory As Boolean
    End Interface
End Namespace
