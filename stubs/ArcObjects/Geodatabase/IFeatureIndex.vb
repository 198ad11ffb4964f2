' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureIndex.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Spatial index build declaration.
    ''' </summary>
    <ComImport, Guid("e2585f36-aa47-55de-cb90-e0d6016a84d7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureIndex
        Property FeatureClass As IFeatureClass
        Property FeatureCursor As IFeatureCursor
        Sub Index(trackCancel As ITrackCancel, pEnvelope As IEnvelope)
    End Interface
End Namespace
