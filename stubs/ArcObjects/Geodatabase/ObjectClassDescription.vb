' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ObjectClassDescription.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("b2c4e6dc-de41-d627-63f5-85b88dadb6b1"), CoClass(GetType(ObjectClassDescriptionClass))>
    Public Interface ObjectClassDescription
        Inherits IObjectClassDescription
    End Interface
End Namespace
