' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.RingClass.

Namespace ESRI.ArcGIS.Geometry
    Public Class RingClass
        Inherits PathBase
        Implements IRing2, IArea

        ''' <summary>Adds the closing vertex (back at the first one) if it is missing.</summary>
        Public Sub Close() Implements IRing.Close
            If Pts.Count > 1 AndAlso Not Pts(0).SameXY(Pts(Pts.Count - 1)) Then Pts.Add(Pts(0))
        End Sub

        ''' <summary>Exterior rings run clockwise.</summary>
        Public ReadOnly Property IsExterior As Boolean Implements IRing.IsExterior
            Get
                Return Area > 0
            End Get
        End Property

        ''' <summary>The area, positive for a clockwise (exterior) ring, negative for a counter-clockwise one.</summary>
        Public ReadOnly Property Area As Double Implements IArea.Area
            Get
                Dim c = MeasuredParts()(0)
                If c.Count < 4 Then Return 0
                Return NetTopologySuite.Algorithm.Area.OfRingSigned(c.Select(Function(v) v.ToCoordinate()).ToArray())
            End Get
        End Property

        Public ReadOnly Property Centroid As IPoint Implements IArea.Centroid
            Get
                Return GeometryOps.FromNtsAs(AsPolygon().Centroid, esriGeometryType.esriGeometryPoint, SpatialReference)
            End Get
        End Property

        Public ReadOnly Property LabelPoint As IPoint Implements IArea.LabelPoint
            Get
                Return GeometryOps.FromNtsAs(AsPolygon().InteriorPoint, esriGeometryType.esriGeometryPoint, SpatialReference)
            End Get
        End Property

        Friend Function AsPolygon() As NetTopologySuite.Geometries.Geometry
            Return NtsBridge.PolygonFromRings({MeasuredParts()(0).Select(Function(v) v.ToCoordinate()).ToArray()})
        End Function

        Friend Overrides ReadOnly Property RingParts As Boolean
            Get
                Return True
            End Get
        End Property

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryRing
            End Get
        End Property

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New RingClass()
        End Function
    End Class
End Namespace
