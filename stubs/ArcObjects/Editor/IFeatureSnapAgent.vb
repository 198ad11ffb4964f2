' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IFeatureSnapAgent.

Namespace ESRI.ArcGIS.Editor
    ''' <summary>
    ''' Lacks FeatureCache, which ArcObjects declares.
    ''' </summary>
    <ComImport, Guid("f22a09bd-bb46-c710-0046-6aec6b159452"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureSnapAgent
        Inherits ISnapAgent
        Property HitType As esriGeometryHitPartType
        Property FeatureClass As IFeatureClass
    End Interface
End Namespace
