' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.PolygonClass.

Namespace ESRI.ArcGIS.Geometry
    ''' <summary>Rings as parts: exterior rings run clockwise, interior rings (holes) counter-clockwise.</summary>
    Public Class PolygonClass
        Inherits PolycurveBase
        Implements IPolygon4, IArea

        Public Sub Close() Implements IPolygon.Close
            For Each r In Parts
                DirectCast(r, RingClass).Close()
            Next
        End Sub

        Private ReadOnly Property Rings As IEnumerable(Of RingClass)
            Get
                Return Parts.Cast(Of RingClass)()
            End Get
        End Property

        Public ReadOnly Property ExteriorRingCount As Integer Implements IPolygon.ExteriorRingCount
            Get
                Return Rings.Count(Function(r) r.IsExterior)
            End Get
        End Property

        Public ReadOnly Property ExteriorRingBag As IGeometryBag Implements IPolygon4.ExteriorRingBag
            Get
                Return RingBag(Rings.Where(Function(r) r.IsExterior))
            End Get
        End Property

        Public ReadOnly Property InteriorRingBag(exteriorRing As IRing) As IGeometryBag Implements IPolygon4.InteriorRingBag
            Get
                Return RingBag(Holes(exteriorRing))
            End Get
        End Property

        Public ReadOnly Property InteriorRingCount(exteriorRing As IRing) As Integer Implements IPolygon4.InteriorRingCount
            Get
                Return Holes(exteriorRing).Count
            End Get
        End Property

        ''' <summary>The smallest exterior ring around the interior ring.</summary>
        Public Function FindExteriorRing(interiorRing As IRing) As IRing Implements IPolygon4.FindExteriorRing
            Dim inner = DirectCast(interiorRing, RingClass)
            Dim test = NtsBridge.Factory.CreatePoint(inner.AsPolygon().InteriorPoint.Coordinate)
            Return Rings.Where(Function(r) r.IsExterior AndAlso r.AsPolygon().Covers(test)).OrderBy(Function(r) r.Area).FirstOrDefault()
        End Function

        Private Function Holes(exteriorRing As IRing) As List(Of RingClass)
            Return Rings.Where(Function(r) Not r.IsExterior AndAlso r.PointCount > 2 AndAlso FindExteriorRing(r) Is exteriorRing).ToList()
        End Function

        Private Function RingBag(rings As IEnumerable(Of RingClass)) As IGeometryBag
            Dim bag As New GeometryBagClass With {.SpatialReference = SpatialReference}
            For Each r In rings
                r.SpatialReference = SpatialReference
                bag.AddGeometry(r)
            Next
            Return bag
        End Function

        Public Sub SimplifyEx(allowRingsWithHoles As Boolean, removeIntersections As Boolean, allowMultipleParts As Boolean) Implements IPolygon4.SimplifyEx
            ' All three arguments are ignored here, and the polygon gets the same Simplify as
            ' always, whereas in ArcObjects these flags change the result.
            Simplify()
        End Sub

        ''' <summary>Crossing rings are mended and the rings are turned the right way round (exterior clockwise).</summary>
        Public Overrides Sub Simplify()
            SetFromNts(GeometryOps.Valid(ToNts()))
            MyBase.Simplify()
        End Sub

        ''' <summary>The area: exterior rings add, interior rings subtract (by their orientation).</summary>
        Public ReadOnly Property Area As Double Implements IArea.Area
            Get
                Return Rings.Sum(Function(r) r.Area)
            End Get
        End Property

        Public ReadOnly Property Centroid As IPoint Implements IArea.Centroid
            Get
                Return GeometryOps.FromNtsAs(ToNts().Centroid, esriGeometryType.esriGeometryPoint, SpatialReference)
            End Get
        End Property

        Public ReadOnly Property LabelPoint As IPoint Implements IArea.LabelPoint
            Get
                Return GeometryOps.FromNtsAs(GeometryOps.Valid(ToNts()).InteriorPoint, esriGeometryType.esriGeometryPoint, SpatialReference)
            End Get
        End Property

        Public Overrides ReadOnly Property GeometryType As esriGeometryType
            Get
                Return esriGeometryType.esriGeometryPolygon
            End Get
        End Property

        Friend Overrides ReadOnly Property RingParts As Boolean
            Get
                Return True
            End Get
        End Property

        Friend Overrides Function NewPart() As PathBase
            Return New RingClass()
        End Function

        Friend Overrides Function ToNts() As NetTopologySuite.Geometries.Geometry
            Return NtsBridge.PolygonFromRings(Parts.Select(Function(p) p.Pts.Select(Function(v) v.ToCoordinate()).ToArray()))
        End Function

        Friend Overrides Sub SetFromNts(g As NetTopologySuite.Geometries.Geometry)
            Dim areas = NtsBridge.PartsOfDimension(g, NetTopologySuite.Geometries.Dimension.Surface)
            Dim rings As New List(Of List(Of Vertex))
            For i = 0 To areas.NumGeometries - 1
                Dim poly = DirectCast(areas.GetGeometryN(i), NetTopologySuite.Geometries.Polygon)
                If poly.IsEmpty Then Continue For
                rings.Add(Oriented(poly.Shell, True))
                For Each h In poly.Holes
                    rings.Add(Oriented(h, False))
                Next
            Next
            SetParts(rings)
        End Sub

        Private Shared Function Oriented(r As NetTopologySuite.Geometries.LineString, exterior As Boolean) As List(Of Vertex)
            Dim c = r.Coordinates
            If NetTopologySuite.Algorithm.Orientation.IsCCW(c) = exterior Then c = c.Reverse().ToArray()
            Return c.Select(Function(v) Vertex.FromCoordinate(v)).ToList()
        End Function

        Protected Overrides Function NewEmpty() As GeometryBase
            Return New PolygonClass()
        End Function
    End Class
End Namespace
