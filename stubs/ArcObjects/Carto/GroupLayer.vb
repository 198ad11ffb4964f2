' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.GroupLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("f13e6104-71d0-3352-d2f8-4662d0dd5694"), CoClass(GetType(GroupLayerClass))>
    Public Interface GroupLayer
        Inherits IGroupLayer
    End Interface
End Namespace
