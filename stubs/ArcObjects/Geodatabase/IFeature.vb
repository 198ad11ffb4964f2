' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeature.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Omits ArcObjects IFeature.FeatureType property.
    ''' </summary>
    <ComImport, Guid("907ed91f-4426-1e8e-26e1-ec8e4563466a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeature
        Inherits IObject
        Property Shape As IGeometry
        ReadOnly Property ShapeCopy As IGeometry
        ReadOnly Property Extent As IEnvelope
    End Interface
End Namespace
