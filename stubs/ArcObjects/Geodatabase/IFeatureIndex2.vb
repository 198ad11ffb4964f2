' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureIndex2.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Adds per-field output spatial reference.
    ''' </summary>
    <ComImport, Guid("1a3f114f-b387-9c0a-27b1-9e1f76a12b92"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureIndex2
        Inherits IFeatureIndex
        Property OutputSpatialReference(FieldName As String) As ISpatialReference
    End Interface
End Namespace
