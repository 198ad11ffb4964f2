' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeoDatabaseHelper.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("f887c2da-1d07-0d07-eb56-46e7371064aa"), CoClass(GetType(GeoDatabaseHelperClass))>
    Public Interface GeoDatabaseHelper
        Inherits IGeoDatabaseBridge2
    End Interface
End Namespace
