' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IFeatureSnapAgent.

Namespace ESRI.ArcGIS.Editor
    <ComImport, Guid("f22a09bd-bb46-c710-0046-6aec6b159452"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureSnapAgent
        Property HitType As esriGeometryHitPartType
    End Interface
End Namespace
