' Plain stand-in for ESRI ArcObjects: the bridge between the stand-in geometries and NetTopologySuite.
Imports NetTopologySuite.Geometries
Imports NetTopologySuite.Algorithm
Imports EsriGeometry = ESRI.ArcGIS.Geometry.IGeometry

Namespace ArcObjectsStandIn
    ''' <summary>Turns stand-in geometries into NetTopologySuite geometries and back.</summary>
    Public Module NtsBridge
        ''' <summary>The factory every NetTopologySuite geometry of the stand-in is made with (floating precision).</summary>
        Public ReadOnly Property Factory As GeometryFactory = New GeometryFactory(New PrecisionModel(), 0)

        ''' <summary>A NetTopologySuite geometry in the coordinate system from, projected to target (as the geodatabase does)
        ''' where both are known and differ; else, or when projecting fails, as it is.</summary>
        Friend Function ProjectedBetween(g As NetTopologySuite.Geometries.Geometry, from As ISpatialReference, target As ISpatialReference) As NetTopologySuite.Geometries.Geometry
            If g Is Nothing OrElse g.IsEmpty Then Return g
            Try
                Dim f = Projection.Transform(from, target)
                If f Is Nothing Then Return g
                Dim copy = g.Copy()
                copy.Apply(New Projection.CoordinateFilter(f))
                Return copy
            Catch ex As Exception
                Return g
            End Try
        End Function

        ''' <summary>The geometry as a NetTopologySuite geometry (Nothing gives Nothing). Polygons are rebuilt from their rings by nesting.</summary>
        Public Function ToNts(geometry As EsriGeometry) As NetTopologySuite.Geometries.Geometry
            If geometry Is Nothing Then Return Nothing
            Dim own = TryCast(geometry, GeometryBase)
            If own IsNot Nothing Then Return own.ToNts()
            If TypeOf geometry Is IPoint Then
                Dim p = DirectCast(geometry, IPoint)
                If p.IsEmpty Then Return Factory.CreatePoint()
                Return Factory.CreatePoint(New CoordinateZ(p.X, p.Y, p.Z))
            End If
            If TypeOf geometry Is IEnvelope Then Return EnvelopeToNts(DirectCast(geometry, IEnvelope))
            If TypeOf geometry Is IGeometryBag Then
                Dim bag = DirectCast(geometry, IGeometryCollection), parts As New List(Of NetTopologySuite.Geometries.Geometry)
                For i = 0 To bag.GeometryCount - 1
                    parts.Add(ToNts(bag.Geometry(i)))
                Next
                Return Factory.CreateGeometryCollection(parts.ToArray())
            End If
            If TypeOf geometry Is ILine Then
                Dim l = DirectCast(geometry, ILine)
                Return Factory.CreateLineString({New CoordinateZ(l.FromPoint.X, l.FromPoint.Y, l.FromPoint.Z), New CoordinateZ(l.ToPoint.X, l.ToPoint.Y, l.ToPoint.Z)})
            End If
            If TypeOf geometry Is IMultipoint Then
                Return Factory.CreateMultiPointFromCoords(Coords(DirectCast(geometry, IPointCollection)))
            End If
            If TypeOf geometry Is IPolygon OrElse TypeOf geometry Is IPolyline Then
                Dim parts = DirectCast(geometry, IGeometryCollection), rings As New List(Of Coordinate())
                For i = 0 To parts.GeometryCount - 1
                    rings.Add(Coords(DirectCast(parts.Geometry(i), IPointCollection)))
                Next
                If TypeOf geometry Is IPolygon Then Return PolygonFromRings(rings)
                Return LinesFromParts(rings)
            End If
            If TypeOf geometry Is IPointCollection Then
                Dim c = Coords(DirectCast(geometry, IPointCollection))
                Return If(c.Length < 2, CType(Factory.CreateLineString(), NetTopologySuite.Geometries.Geometry), Factory.CreateLineString(c))
            End If
            Throw New NotSupportedException("No NetTopologySuite form for " & geometry.GetType().Name)
        End Function

        ''' <summary>A stand-in geometry made from a NetTopologySuite geometry, with the given spatial reference: points give a
        ''' point, multipoints a multipoint, lines a polyline, polygons a polygon, mixed collections a geometry bag.</summary>
        Public Function FromNts(geometry As NetTopologySuite.Geometries.Geometry, spatialReference As ISpatialReference) As EsriGeometry
            If geometry Is Nothing Then Return Nothing
            Dim result As EsriGeometry
            Select Case geometry.OgcGeometryType
                Case OgcGeometryType.Point
                    Dim p As IPoint = New PointClass()
                    If geometry.IsEmpty Then p.SetEmpty() Else SetCoords(p, geometry.Coordinate)
                    result = p
                Case OgcGeometryType.MultiPoint
                    Dim m As IPointCollection = New MultipointClass()
                    For Each c In geometry.Coordinates
                        m.AddPoint(NewPoint(c))
                    Next
                    result = DirectCast(m, EsriGeometry)
                Case OgcGeometryType.LineString, OgcGeometryType.MultiLineString
                    Dim l As IGeometryCollection = New PolylineClass()
                    For i = 0 To geometry.NumGeometries - 1
                        If geometry.GetGeometryN(i).IsEmpty Then Continue For
                        Dim part As IPointCollection = New PathClass()
                        For Each c In geometry.GetGeometryN(i).Coordinates
                            part.AddPoint(NewPoint(c))
                        Next
                        l.AddGeometry(DirectCast(part, EsriGeometry))
                    Next
                    result = DirectCast(l, EsriGeometry)
                Case OgcGeometryType.Polygon, OgcGeometryType.MultiPolygon
                    Dim pg As IGeometryCollection = New PolygonClass()
                    For i = 0 To geometry.NumGeometries - 1
                        Dim poly = DirectCast(geometry.GetGeometryN(i), Polygon)
                        If poly.IsEmpty Then Continue For
                        pg.AddGeometry(NewRing(poly.Shell, True))
                        For Each h In poly.Holes
                            pg.AddGeometry(NewRing(h, False))
                        Next
                    Next
                    result = DirectCast(pg, EsriGeometry)
                Case Else
                    Dim kinds = Enumerable.Range(0, geometry.NumGeometries).Select(Function(i) geometry.GetGeometryN(i).Dimension).Distinct().ToList()
                    If geometry.IsEmpty OrElse kinds.Count > 1 Then
                        Dim bag As IGeometryCollection = New GeometryBagClass()
                        For i = 0 To geometry.NumGeometries - 1
                            bag.AddGeometry(FromNts(geometry.GetGeometryN(i), spatialReference))
                        Next
                        result = DirectCast(bag, EsriGeometry)
                    Else
                        Return FromNts(PartsOfDimension(geometry, kinds(0)), spatialReference)
                    End If
            End Select
            result.SpatialReference = spatialReference
            Return result
        End Function

        Private Function NewPoint(c As Coordinate) As IPoint
            Dim p As IPoint = New PointClass()
            SetCoords(p, c)
            Return p
        End Function

        Private Sub SetCoords(p As IPoint, c As Coordinate)
            p.PutCoords(c.X, c.Y)
            If Not Double.IsNaN(c.Z) Then p.Z = c.Z
        End Sub

        ''' <summary>A ring in the stand-in's orientation: exterior rings clockwise, holes counter-clockwise.</summary>
        Private Function NewRing(r As LineString, exterior As Boolean) As EsriGeometry
            Dim c = r.Coordinates
            If Orientation.IsCCW(c) = exterior Then c = c.Reverse().ToArray()
            Dim ring As IPointCollection = New RingClass()
            For Each v In c
                ring.AddPoint(NewPoint(v))
            Next
            Return DirectCast(ring, EsriGeometry)
        End Function

        ''' <summary>The parts of the given dimension (0 points, 1 lines, 2 areas) of a NetTopologySuite geometry, as one geometry.</summary>
        Public Function PartsOfDimension(geometry As NetTopologySuite.Geometries.Geometry, dimension As Dimension) As NetTopologySuite.Geometries.Geometry
            Dim parts As New List(Of NetTopologySuite.Geometries.Geometry)
            CollectParts(geometry, dimension, parts)
            Select Case dimension
                Case Dimension.Point
                    Return Factory.CreateMultiPoint(parts.Cast(Of Point)().ToArray())
                Case Dimension.Curve
                    Return Factory.CreateMultiLineString(parts.Cast(Of LineString)().ToArray())
                Case Else
                    Return Factory.CreateMultiPolygon(parts.Cast(Of Polygon)().ToArray())
            End Select
        End Function

        Private Sub CollectParts(geometry As NetTopologySuite.Geometries.Geometry, dimension As Dimension, parts As List(Of NetTopologySuite.Geometries.Geometry))
            If geometry Is Nothing OrElse geometry.IsEmpty Then Return
            If TypeOf geometry Is GeometryCollection Then
                For i = 0 To geometry.NumGeometries - 1
                    CollectParts(geometry.GetGeometryN(i), dimension, parts)
                Next
            ElseIf geometry.Dimension = dimension Then
                parts.Add(geometry)
            End If
        End Sub

        Friend Function EnvelopeToNts(e As IEnvelope) As NetTopologySuite.Geometries.Geometry
            If e.IsEmpty Then Return Factory.CreatePolygon()
            Return Factory.ToGeometry(New Envelope(e.XMin, e.XMax, e.YMin, e.YMax))
        End Function

        Private Function Coords(points As IPointCollection) As Coordinate()
            Dim result(points.PointCount - 1) As Coordinate
            For i = 0 To points.PointCount - 1
                Dim p = points.Point(i)
                result(i) = New CoordinateZ(p.X, p.Y, p.Z)
            Next
            Return result
        End Function

        ''' <summary>Lines from vertex lists; lists of fewer than two vertices are dropped.</summary>
        Friend Function LinesFromParts(parts As IEnumerable(Of Coordinate())) As NetTopologySuite.Geometries.Geometry
            Dim lines = parts.Where(Function(c) c.Length >= 2).Select(Function(c) Factory.CreateLineString(c)).ToArray()
            If lines.Length = 1 Then Return lines(0)
            Return Factory.CreateMultiLineString(lines)
        End Function

        ''' <summary>A polygon from rings. Rings of both orientations are read as ESRI writes them: clockwise rings are
        ''' exterior, counter-clockwise ones holes of the smallest exterior ring around them. Rings all of one orientation
        ''' are nested instead: a ring inside an odd number of the others is a hole of the smallest one around it.</summary>
        Friend Function PolygonFromRings(rings As IEnumerable(Of Coordinate())) As NetTopologySuite.Geometries.Geometry
            Dim closed As New List(Of LinearRing)
            For Each c In rings
                If c.Length < 3 Then Continue For
                Dim list = c.ToList()
                If Not list(0).Equals2D(list(list.Count - 1)) Then list.Add(list(0).Copy())
                If list.Count < 4 Then Continue For
                closed.Add(Factory.CreateLinearRing(list.ToArray()))
            Next
            If closed.Count = 0 Then Return Factory.CreatePolygon()
            If closed.Count = 1 Then Return Factory.CreatePolygon(closed(0))
            closed.Sort(Function(a, b) Math.Abs(Area.OfRing(b.CoordinateSequence)).CompareTo(Math.Abs(Area.OfRing(a.CoordinateSequence))))
            Dim shells As New List(Of LinearRing), holes As New List(Of List(Of LinearRing))
            Dim clockwise = closed.Select(Function(r) Not Orientation.IsCCW(r.CoordinateSequence)).ToList()
            If clockwise.Contains(True) AndAlso clockwise.Contains(False) Then
                Dim shellAreas As New List(Of Polygon)
                For i = 0 To closed.Count - 1
                    If clockwise(i) Then shells.Add(closed(i)) : holes.Add(New List(Of LinearRing)) : shellAreas.Add(Factory.CreatePolygon(closed(i)))
                Next
                For i = closed.Count - 1 To 0 Step -1
                    If clockwise(i) Then Continue For
                    For k = shells.Count - 1 To 0 Step -1
                        If shellAreas(k).EnvelopeInternal.Contains(closed(i).EnvelopeInternal) AndAlso InsideRing(closed(i), shellAreas(k)) Then holes(k).Add(closed(i)) : Exit For
                    Next
                Next
            Else
                Dim placed As New List(Of (Ring As Polygon, Depth As Integer, Shell As Integer))
                For Each r In closed
                    Dim depth = 0, owner = -1
                    For Each p In placed
                        If p.Ring.EnvelopeInternal.Contains(r.EnvelopeInternal) AndAlso InsideRing(r, p.Ring) Then
                            If p.Depth + 1 > depth Then depth = p.Depth + 1 : owner = p.Shell
                        End If
                    Next
                    If depth Mod 2 = 0 Then
                        shells.Add(r) : holes.Add(New List(Of LinearRing))
                        placed.Add((Factory.CreatePolygon(r), depth, shells.Count - 1))
                    Else
                        holes(owner).Add(r)
                        placed.Add((Factory.CreatePolygon(r), depth, owner))
                    End If
                Next
            End If
            Dim polygons = shells.Select(Function(sh, i) Factory.CreatePolygon(sh, holes(i).ToArray())).ToArray()
            If polygons.Length = 1 Then Return polygons(0)
            Return Factory.CreateMultiPolygon(polygons)
        End Function

        Private Function InsideRing(r As LinearRing, outer As Polygon) As Boolean
            ' A vertex strictly inside decides; rings that share all their vertices with the outer ring count as outside.
            For Each c In r.Coordinates
                Dim loc = NetTopologySuite.Algorithm.Locate.SimplePointInAreaLocator.Locate(c, outer)
                If loc = Location.Interior Then Return True
                If loc = Location.Exterior Then Return False
            Next
            Return False
        End Function
    End Module
End Namespace
