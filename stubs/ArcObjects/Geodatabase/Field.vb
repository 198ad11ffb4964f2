' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.Field.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("7fad9ee6-46ad-0a70-d85e-f8ebf7a2a445"), CoClass(GetType(FieldClass))>
    Public Interface Field
        Inherits IField
    End Interface
End Namespace
