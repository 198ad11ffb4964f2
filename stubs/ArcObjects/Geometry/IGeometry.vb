' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IGeometry.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("9fe0fa68-58b3-1ef3-1138-8fdc46b68ab1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeometry
        ReadOnly Property GeometryType As esriGeometryType
        ReadOnly Property Dimension As esriGeometryDimension
        Property SpatialReference As ISpatialReference
        ReadOnly Property IsEmpty As Boolean
        Sub SetEmpty()
        ReadOnly Property Envelope As IEnvelope
        Sub QueryEnvelope(outEnvelope As IEnvelope)
        Sub Project(newReferenceSystem As ISpatialReference)
        Sub SnapToSpatialReference()
    End Interface
End Namespace
