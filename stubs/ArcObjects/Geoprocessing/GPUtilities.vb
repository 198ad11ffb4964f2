' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessing.GPUtilities.

Namespace ESRI.ArcGIS.Geoprocessing
    <ComImport, Guid("5e7ccb71-37a5-5e4f-807e-c1a64e81c4ae"), CoClass(GetType(GPUtilitiesClass))>
    Public Interface GPUtilities
        Inherits IGPUtilities2
    End Interface
End Namespace
