' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IArea.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("a3504474-4ccc-4b2f-acc4-23b39b7050a6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IArea
        ReadOnly Property Area As Double
        ReadOnly Property Centroid As IPoint
        ReadOnly Property LabelPoint As IPoint
    End Interface
End Namespace
