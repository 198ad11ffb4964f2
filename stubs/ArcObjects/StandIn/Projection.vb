' Plain stand-in for ESRI ArcObjects: reprojecting coordinates between the stand-in's coordinate systems (through ProjNET).
Imports System.Text.RegularExpressions
Imports ProjNet.CoordinateSystems
Imports ProjNet.CoordinateSystems.Transformations

Namespace ArcObjectsStandIn
    ''' <summary>Coordinate transformations between two spatial references, made by ProjNET from the stand-in's projection
    ''' text. Datums without a shift in the text get the usual one to WGS 84 (DHDN: the 7-parameter set, position vector).</summary>
    Friend Module Projection
        ''' <summary>TOWGS84 parameters by ESRI datum name.</summary>
        Private ReadOnly DatumShifts As New Dictionary(Of String, String)(StringComparer.OrdinalIgnoreCase) From {
            {"D_WGS_1984", "0,0,0,0,0,0,0"},
            {"D_ETRS_1989", "0,0,0,0,0,0,0"},
            {"D_Deutsches_Hauptdreiecksnetz", "598.1,73.7,418.2,0.202,0.045,-2.455,6.7"}}

        Private ReadOnly Cache As New Dictionary(Of String, Func(Of Double, Double, Double()))

        ''' <summary>The change of every vertex from one spatial reference to another; Nothing where the coordinates stay as they
        ''' are: a missing, unknown or vertical system on either side, or the same system on both.</summary>
        Public Function Transformer(from As ISpatialReference, target As ISpatialReference) As Func(Of Vertex, Vertex)
            Dim f = Transform(from, target)
            If f Is Nothing Then Return Nothing
            Return Function(v)
                       Dim xy = f(v.X, v.Y)
                       Return v.MovedTo(xy(0), xy(1))
                   End Function
        End Function

        ''' <summary>The transformation of an x,y pair, or Nothing (see Transformer).</summary>
        Public Function Transform(from As ISpatialReference, target As ISpatialReference) As Func(Of Double, Double, Double())
            Dim a = TryCast(from, SpatialReferenceBase), b = TryCast(target, SpatialReferenceBase)
            If Not Projectable(a) OrElse Not Projectable(b) OrElse a.Text = b.Text OrElse (a.Code > 0 AndAlso a.Code = b.Code) Then Return Nothing
            Dim key = a.Text & "|" & b.Text, f As Func(Of Double, Double, Double()) = Nothing
            SyncLock Cache
                If Cache.TryGetValue(key, f) Then Return f
            End SyncLock
            f = Build(a, b)
            SyncLock Cache
                Cache(key) = f
            End SyncLock
            Return f
        End Function

        Private Function Projectable(sr As SpatialReferenceBase) As Boolean
            Return sr IsNot Nothing AndAlso (TypeOf sr Is IProjectedCoordinateSystem OrElse TypeOf sr Is IGeographicCoordinateSystem)
        End Function

        Private Function Build(a As SpatialReferenceBase, b As SpatialReferenceBase) As Func(Of Double, Double, Double())
            Dim fromConic = EquidistantConic.FromSystem(a), toConic = EquidistantConic.FromSystem(b)
            Dim source = If(fromConic Is Nothing, a.Text, fromConic.GeographicText)
            Dim target = If(toConic Is Nothing, b.Text, toConic.GeographicText)
            Dim mt As MathTransform = Nothing
            If source <> target Then
                Try
                    Dim csf As New CoordinateSystemFactory()
                    mt = New CoordinateTransformationFactory().CreateFromCoordinateSystems(csf.CreateFromWkt(ForProjNet(source)), csf.CreateFromWkt(ForProjNet(target))).MathTransform
                Catch ex As Exception
                    ' Any projection text that ProjNET cannot read or pair ends here in
                    ' NotSupportedException; that limit comes from ProjNET, not from the
                    ' ArcObjects projection engine.
                    Throw New NotSupportedException($"The stand-in cannot project from {a.Name} to {b.Name}: {ex.Message}", ex)
                End Try
            End If
            Return Function(x, y)
                       Dim p = {x, y}
                       If fromConic IsNot Nothing Then p = fromConic.Inverse(p(0), p(1))
                       If mt IsNot Nothing Then p = mt.Transform(p)
                       If toConic IsNot Nothing Then p = toConic.Forward(p(0), p(1))
                       Return p
                   End Function
        End Function

        ''' <summary>The projection text as ProjNET reads it: ESRI's Gauss_Kruger is its Transverse_Mercator, and a datum known by
        ''' name that has no TOWGS84 shift gets one.</summary>
        Private Function ForProjNet(text As String) As String
            text = Regex.Replace(text, "PROJECTION\[\s*""Gauss_Kruger""", "PROJECTION[""Transverse_Mercator""", RegexOptions.IgnoreCase)
            If text.IndexOf("TOWGS84", StringComparison.OrdinalIgnoreCase) >= 0 Then Return text
            Return Regex.Replace(text, "(DATUM\[\s*""([^""]*)""\s*,\s*SPHEROID\[[^\]]*\])",
                                 Function(m)
                                     Dim shift As String = Nothing
                                     Return If(DatumShifts.TryGetValue(m.Groups(2).Value, shift), m.Value & ",TOWGS84[" & shift & "]", m.Value)
                                 End Function, RegexOptions.IgnoreCase)
        End Function

        ''' <summary>Applies a transformation to every coordinate of a NetTopologySuite geometry.</summary>
        Friend Class CoordinateFilter
            Implements NetTopologySuite.Geometries.ICoordinateSequenceFilter
            Private ReadOnly _f As Func(Of Double, Double, Double())

            Public Sub New(f As Func(Of Double, Double, Double()))
                _f = f
            End Sub

            Public Sub Filter(seq As NetTopologySuite.Geometries.CoordinateSequence, i As Integer) Implements NetTopologySuite.Geometries.ICoordinateSequenceFilter.Filter
                Dim xy = _f(seq.GetX(i), seq.GetY(i))
                seq.SetX(i, xy(0))
                seq.SetY(i, xy(1))
            End Sub

            Public ReadOnly Property Done As Boolean Implements NetTopologySuite.Geometries.ICoordinateSequenceFilter.Done
                Get
                    Return False
                End Get
            End Property

            Public ReadOnly Property GeometryChanged As Boolean Implements NetTopologySuite.Geometries.ICoordinateSequenceFilter.GeometryChanged
                Get
                    Return True
                End Get
            End Property
        End Class

        ''' <summary>The ellipsoidal Equidistant Conic projection (Snyder, Map Projections, 16-1 to 16-11), which ProjNET lacks:
        ''' geographic degrees of its own geographic system to projected units and back.</summary>
        Private Class EquidistantConic
            Public GeographicText As String
            Private _a, _e2, _n, _g, _rho0, _lon0, _fe, _fn, _unit As Double

            Public Shared Function FromSystem(sr As SpatialReferenceBase) As EquidistantConic
                Dim pcs = TryCast(sr, ProjectedCoordinateSystemClass)
                If pcs Is Nothing Then Return Nothing
                Dim node = pcs.Node(), proj = node.Child("PROJECTION")
                If proj Is Nothing OrElse Not String.Equals(proj.Name, "Equidistant_Conic", StringComparison.OrdinalIgnoreCase) Then Return Nothing
                Dim par = Function(name As String, fallback As Double)
                              Dim p = node.Items.OfType(Of WktNode)().FirstOrDefault(Function(n) String.Equals(n.Keyword, "PARAMETER", StringComparison.OrdinalIgnoreCase) AndAlso
                                                                                            String.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase))
                              Return If(p Is Nothing, fallback, p.Number(1))
                          End Function
                Dim geo = DirectCast(pcs.GeographicCoordinateSystem, SpatialReferenceBase)
                Dim spheroid = geo.Node().Child("DATUM").Child("SPHEROID")
                Dim c As New EquidistantConic With {.GeographicText = geo.Text, ._unit = pcs.UnitInMeters}
                c._a = spheroid.Number(1)
                Dim invF = spheroid.Number(2), f = If(invF = 0, 0, 1 / invF)
                c._e2 = 2 * f - f * f
                Dim d = Math.PI / 180, phi1 = par("Standard_Parallel_1", 0) * d, phi2 = par("Standard_Parallel_2", par("Standard_Parallel_1", 0)) * d
                Dim m1 = c.SmallM(phi1), m2 = c.SmallM(phi2), bigM1 = c.BigM(phi1), bigM2 = c.BigM(phi2)
                c._n = If(Math.Abs(phi1 - phi2) < 0.0000000001, Math.Sin(phi1), c._a * (m1 - m2) / (bigM2 - bigM1))
                c._g = m1 / c._n + bigM1 / c._a
                c._rho0 = c._a * c._g - c.BigM(par("Latitude_Of_Origin", 0) * d)
                c._lon0 = par("Central_Meridian", 0) * d
                c._fe = par("False_Easting", 0) * c._unit
                c._fn = par("False_Northing", 0) * c._unit
                Return c
            End Function

            Private Function SmallM(phi As Double) As Double
                Return Math.Cos(phi) / Math.Sqrt(1 - _e2 * Math.Sin(phi) ^ 2)
            End Function

            Private Function BigM(phi As Double) As Double
                Dim e4 = _e2 * _e2, e6 = e4 * _e2
                Return _a * ((1 - _e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * phi - (3 * _e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * phi) +
                             (15 * e4 / 256 + 45 * e6 / 1024) * Math.Sin(4 * phi) - 35 * e6 / 3072 * Math.Sin(6 * phi))
            End Function

            Public Function Forward(lon As Double, lat As Double) As Double()
                Dim d = Math.PI / 180
                Dim rho = _a * _g - BigM(lat * d), theta = _n * NormalLongitude(lon * d - _lon0)
                Return {(_fe + rho * Math.Sin(theta)) / _unit, (_fn + _rho0 - rho * Math.Cos(theta)) / _unit}
            End Function

            Public Function Inverse(x As Double, y As Double) As Double()
                x = x * _unit - _fe : y = y * _unit - _fn
                Dim s = Math.Sign(_n), rho = s * Math.Sqrt(x * x + (_rho0 - y) ^ 2), theta = Math.Atan2(s * x, s * (_rho0 - y))
                Dim e4 = _e2 * _e2, e6 = e4 * _e2, r = Math.Sqrt(1 - _e2), e1 = (1 - r) / (1 + r)
                Dim mu = (_a * _g - rho) / (_a * (1 - _e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256))
                Dim phi = mu + (3 * e1 / 2 - 27 * e1 ^ 3 / 32) * Math.Sin(2 * mu) + (21 * e1 ^ 2 / 16 - 55 * e1 ^ 4 / 32) * Math.Sin(4 * mu) +
                          151 * e1 ^ 3 / 96 * Math.Sin(6 * mu) + 1097 * e1 ^ 4 / 512 * Math.Sin(8 * mu)
                Return {NormalLongitude(_lon0 + theta / _n) * 180 / Math.PI, phi * 180 / Math.PI}
            End Function

            Private Shared Function NormalLongitude(l As Double) As Double
                Return Math.IEEERemainder(l, 2 * Math.PI)
            End Function
        End Class
    End Module
End Namespace
