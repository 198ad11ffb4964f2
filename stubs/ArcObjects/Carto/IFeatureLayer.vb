' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFeatureLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("d8e68fbf-00fd-1335-a97d-1cd583fcdf38"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureLayer
        Inherits ILayer
        Property FeatureClass As IFeatureClass
        Property Selectable As Boolean
    End Interface
End Namespace
