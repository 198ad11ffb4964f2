' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureChanges.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Original-shape change tracking declaration.
    ''' </summary>
    <ComImport, Guid("faea0280-1bd6-d94d-e666-0ce4b7cf188e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureChanges
        ReadOnly Property OriginalShape As IGeometry
        ReadOnly Property ShapeChanged As Boolean
    End Interface
End Namespace
