' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.Fields.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("54a4ecf5-1d24-843a-663c-72f9a727b3db"), CoClass(GetType(FieldsClass))>
    Public Interface Fields
        Inherits IFields
    End Interface
End Namespace
