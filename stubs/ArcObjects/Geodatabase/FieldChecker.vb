' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FieldChecker.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("420341f1-d54d-73ce-06ca-1f5bd4dc002d"), CoClass(GetType(FieldCheckerClass))>
    Public Interface FieldChecker
        Inherits IFieldChecker
    End Interface
End Namespace
