' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.PointClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class PointClass
        Implements IPoint, IGeometry, IZAware, IConstructPoint

        Public Sub PutCoords(X As Double, Y As Double) Implements IPoint.PutCoords
            Me.X = X
            Me.Y = Y
        End Sub

        Public Sub QueryCoords(<Out> ByRef X As Double, <Out> ByRef Y As Double) Implements IPoint.QueryCoords
            X = Me.X
            Y = Me.Y
        End Sub

        Public Property X As Double Implements IPoint.X
        Public Property Y As Double Implements IPoint.Y
        Public Property Z As Double Implements IPoint.Z
        Public Property M As Double Implements IPoint.M
        Public Property ID As Integer Implements IPoint.ID
        Public Property GeometryType As esriGeometryType Implements IGeometry.GeometryType
        Public Property Dimension As esriGeometryDimension Implements IGeometry.Dimension
        Public Property SpatialReference As ISpatialReference Implements IGeometry.SpatialReference
        Public Property IsEmpty As Boolean Implements IGeometry.IsEmpty
        Public Sub SetEmpty() Implements IGeometry.SetEmpty
        End Sub
        Public Property Envelope As IEnvelope Implements IGeometry.Envelope
        Public Sub QueryEnvelope(outEnvelope As IEnvelope) Implements IGeometry.QueryEnvelope
        End Sub
        Public Sub Project(newReferenceSystem As ISpatialReference) Implements IGeometry.Project
        End Sub
        Public Sub SnapToSpatialReference() Implements IGeometry.SnapToSpatialReference
        End Sub
        Public Property ZAware As Boolean Implements IZAware.ZAware
        Public Sub DropZs() Implements IZAware.DropZs
        End Sub
        Public Sub ConstructAlong(curve As ICurve, extension As esriSegmentExtension, distance As Double, asRatio As Boolean) Implements IConstructPoint.ConstructAlong
        End Sub
    End Class
End Namespace
