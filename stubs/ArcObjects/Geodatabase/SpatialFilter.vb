' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.SpatialFilter.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("de8698f0-54db-08c9-1b28-fbf97175639a"), CoClass(GetType(SpatialFilterClass))>
    Public Interface SpatialFilter
        Inherits ISpatialFilter
    End Interface
End Namespace
