' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IIndexQuery2.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Spatial index queries returning feature IDs or cursors.
    ''' </summary>
    <ComImport, Guid("f9106640-3159-703c-81d9-883d6fa4e6ae"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IIndexQuery2
        Sub IntersectedFeatures(pGeometry As IGeometry, <Out> ByRef FIDs As Object)
        Sub NearestFeature(pGeometry As IGeometry, <Out> ByRef FID As Integer, <Out> ByRef distance As Double)
        Sub NearestFeatures(pGeometry As IGeometry, <Out> ByRef FIDs As Object, <Out> ByRef distance As Double)
        ReadOnly Property Within(pGeometry As IGeometry) As IFeatureCursor
    End Interface
End Namespace
