' Plain stand-in for ESRI ArcObjects: spatial references (ESRI projection text, factory codes, domain, resolution, tolerance).
Imports System.Globalization
Imports System.Text

Namespace ArcObjectsStandIn
    ''' <summary>What every stand-in coordinate system shares: its ESRI projection text (WKT), name, factory code and
    ''' the XY domain, resolution and tolerance.</summary>
    Public MustInherit Class SpatialReferenceBase
        Implements ISpatialReference3, ISpatialReferenceResolution, ISpatialReferenceTolerance, IClone, ICompareCoordinateSystems, IESRISpatialReferenceGEN

        Friend Text As String = ""
        Friend SrName As String = ""
        Friend Code As Integer
        Friend Vcs As IVerticalCoordinateSystem
        Private _domain As Double()
        Private _resolution As Double = Double.NaN
        Private _tolerance As Double = Double.NaN

        Private _node As WktNode, _nodeText As String

        ''' <summary>The projection text read into nodes (kept until the text changes).</summary>
        Friend Function Node() As WktNode
            If _node Is Nothing OrElse _nodeText IsNot Text Then _node = SpatialReferenceText.Parse(Text) : _nodeText = Text
            Return _node
        End Function

        ''' <summary>The size of a coordinate unit in metres (degrees: about 111 km).</summary>
        Friend MustOverride ReadOnly Property UnitInMeters As Double

        Public ReadOnly Property Name As String Implements ISpatialReference.Name
            Get
                Return SrName
            End Get
        End Property

        Public ReadOnly Property FactoryCode As Integer Implements ISpatialReference.FactoryCode
            Get
                Return Code
            End Get
        End Property

        Public ReadOnly Property VerticalCoordinateSystem As IVerticalCoordinateSystem Implements ISpatialReference3.VerticalCoordinateSystem
            Get
                Return Vcs
            End Get
        End Property

        ''' <summary>True once a domain or a resolution has been set.</summary>
        Public Function HasXYPrecision() As Boolean Implements ISpatialReference.HasXYPrecision
            Return _domain IsNot Nothing OrElse Not Double.IsNaN(_resolution)
        End Function

        Private ReadOnly Property Resolution As Double
            Get
                Return If(Double.IsNaN(_resolution), 0.0001 / UnitInMeters, _resolution)
            End Get
        End Property

        Private ReadOnly Property Domain As Double()
            Get
                If _domain IsNot Nothing Then Return _domain
                Dim x0 = If(UnitInMeters > 1000, -400.0, -5120900.0), y0 = If(UnitInMeters > 1000, -400.0, -9998100.0), size = 9007199254740990.0 * Resolution
                Return {x0, x0 + size, y0, y0 + size}
            End Get
        End Property

        Public Sub GetDomain(<Out> ByRef XMin As Double, <Out> ByRef XMax As Double, <Out> ByRef YMin As Double, <Out> ByRef YMax As Double) Implements ISpatialReference.GetDomain
            Dim d = Domain
            XMin = d(0) : XMax = d(1) : YMin = d(2) : YMax = d(3)
        End Sub

        Public Sub SetDomain(XMin As Double, XMax As Double, YMin As Double, YMax As Double) Implements ISpatialReference.SetDomain
            _domain = {XMin, XMax, YMin, YMax}
        End Sub

        Public Sub GetFalseOriginAndUnits(<Out> ByRef falseX As Double, <Out> ByRef falseY As Double, <Out> ByRef xyUnits As Double) Implements ISpatialReference.GetFalseOriginAndUnits
            falseX = Domain(0) : falseY = Domain(2) : xyUnits = 1 / Resolution
        End Sub

        Public Sub IsPrecisionEqual(otherSR As ISpatialReference, <Out> ByRef IsPrecisionEqual As Boolean) Implements ISpatialReference.IsPrecisionEqual
            Dim o = TryCast(otherSR, SpatialReferenceBase)
            IsPrecisionEqual = o IsNot Nothing AndAlso o.Domain.SequenceEqual(Domain) AndAlso o.Resolution = Resolution AndAlso o.XYTolerance = XYTolerance
        End Sub

        Public Sub GetZDomain(<Out> ByRef outZMin As Double, <Out> ByRef outZMax As Double) Implements ISpatialReference.GetZDomain
            ' This stub gives this fixed range whatever the spatial reference holds. ArcObjects
            ' gives the Z domain stored in the spatial reference.
            outZMin = -100000 : outZMax = 900719825474.099
        End Sub

        Public Property XYResolution(bStandardUnits As Boolean) As Double Implements ISpatialReferenceResolution.XYResolution
            Get
                Return Resolution
            End Get
            Set(value As Double)
                _resolution = value
            End Set
        End Property

        Public Property XYTolerance As Double Implements ISpatialReferenceTolerance.XYTolerance
            Get
                Return If(Double.IsNaN(_tolerance), 0.001 / UnitInMeters, _tolerance)
            End Get
            Set(value As Double)
                _tolerance = value
            End Set
        End Property

        Public Property ZTolerance As Double = 0.001 Implements ISpatialReferenceTolerance.ZTolerance

        Public Function Clone() As IClone Implements IClone.Clone
            Dim c = DirectCast(MemberwiseClone(), SpatialReferenceBase)
            If _domain IsNot Nothing Then c._domain = DirectCast(_domain.Clone(), Double())
            Return c
        End Function

        Public Sub Assign(src As IClone) Implements IClone.Assign
            Dim s = DirectCast(src, SpatialReferenceBase)
            Text = s.Text : SrName = s.SrName : Code = s.Code : Vcs = s.Vcs : ZTolerance = s.ZTolerance
            _domain = If(s._domain Is Nothing, Nothing, DirectCast(s._domain.Clone(), Double()))
            _resolution = s._resolution : _tolerance = s._tolerance
        End Sub

        ''' <summary>The same coordinate system with the same precision.</summary>
        Public Function IsEqual(other As IClone) As Boolean Implements IClone.IsEqual
            Dim precise As Boolean
            IsPrecisionEqual(TryCast(other, ISpatialReference), precise)
            Return IsEqualNoVCS(TryCast(other, ISpatialReference)) AndAlso precise AndAlso
                Object.Equals(DirectCast(other, SpatialReferenceBase).Vcs?.Name, Vcs?.Name)
        End Function

        Public Function IsIdentical(other As IClone) As Boolean Implements IClone.IsIdentical
            Return other Is Me
        End Function

        Public Function IsEqualNoVCS(otherSR As ISpatialReference) As Boolean Implements ICompareCoordinateSystems.IsEqualNoVCS
            Dim o = TryCast(otherSR, SpatialReferenceBase)
            Return o IsNot Nothing AndAlso o.GetType() Is [GetType]() AndAlso o.Text = Text
        End Function

        Public Sub ExportToESRISpatialReference(<Out> ByRef str As String, <Out> ByRef cBytesWrote As Integer) Implements IESRISpatialReferenceGEN.ExportToESRISpatialReference
            Dim v = TryCast(Vcs, SpatialReferenceBase)
            str = If(v Is Nothing, Text, Text & "," & v.Text)
            cBytesWrote = str.Length
        End Sub
    End Class

    Friend Class StandInAngularUnit
        Implements IAngularUnit
        Public Property RadiansPerUnit As Double Implements IAngularUnit.RadiansPerUnit
    End Class

    Friend Class StandInLinearUnit
        Implements ILinearUnit
        Public Property MetersPerUnit As Double Implements ILinearUnit.MetersPerUnit
    End Class

    Friend Class StandInPrimeMeridian
        Implements IPrimeMeridian
        Public Property Longitude As Double Implements IPrimeMeridian.Longitude
    End Class

    Friend Class StandInDatum
        Implements IDatum
        Public Property Name As String
    End Class

    ''' <summary>A node of ESRI projection text: KEYWORD["name", values or nodes...].</summary>
    Friend Class WktNode
        Public Keyword As String
        Public Items As New List(Of Object)

        Public ReadOnly Property Name As String
            Get
                Return If(Items.Count > 0, TryCast(Items(0), String), Nothing)
            End Get
        End Property

        Public Function Child(keyword As String) As WktNode
            Return Items.OfType(Of WktNode)().FirstOrDefault(Function(n) String.Equals(n.Keyword, keyword, StringComparison.OrdinalIgnoreCase))
        End Function

        Public Function Number(index As Integer) As Double
            Return Double.Parse(CStr(Items(index)), CultureInfo.InvariantCulture)
        End Function
    End Class

    ''' <summary>ESRI projection text: reading, writing, and the coordinate systems known by factory code.</summary>
    Friend Module SpatialReferenceText
        Public Const UnknownText As String = "{B286C06B-0879-11D2-AACA-00C04FA33C20}"

        Private Function N(v As Double) As String
            Dim s = v.ToString("R", CultureInfo.InvariantCulture)
            Return If(s.Contains(".") OrElse s.Contains("E"), s, s & ".0")
        End Function

        Private Function Gcs(name As String, datum As String, spheroid As String, a As Double, invF As Double) As String
            Return $"GEOGCS[""{name}"",DATUM[""{datum}"",SPHEROID[""{spheroid}"",{N(a)},{N(invF)}]],PRIMEM[""Greenwich"",0.0],UNIT[""Degree"",0.0174532925199433]]"
        End Function

        Private ReadOnly Wgs84 As String = Gcs("GCS_WGS_1984", "D_WGS_1984", "WGS_1984", 6378137, 298.257223563)
        Private ReadOnly Etrs89 As String = Gcs("GCS_ETRS_1989", "D_ETRS_1989", "GRS_1980", 6378137, 298.257222101)
        Private ReadOnly Dhdn As String = Gcs("GCS_Deutsches_Hauptdreiecksnetz", "D_Deutsches_Hauptdreiecksnetz", "Bessel_1841", 6377397.155, 299.1528128)

        Private Function Pcs(name As String, geo As String, projection As String, ParamArray parameters As (String, Double)()) As String
            Dim sb As New StringBuilder($"PROJCS[""{name}"",{geo},PROJECTION[""{projection}""]")
            For Each p In parameters
                sb.Append($",PARAMETER[""{p.Item1}"",{N(p.Item2)}]")
            Next
            Return sb.Append(",UNIT[""Meter"",1.0]]").ToString()
        End Function

        Private Function TransverseMercator(name As String, geo As String, falseEasting As Double, falseNorthing As Double, centralMeridian As Double, scale As Double) As String
            Return Pcs(name, geo, "Transverse_Mercator", ("False_Easting", falseEasting), ("False_Northing", falseNorthing),
                       ("Central_Meridian", centralMeridian), ("Scale_Factor", scale), ("Latitude_Of_Origin", 0))
        End Function

        ''' <summary>The projection text of a coordinate system known by factory code, or Nothing.</summary>
        Public Function TextOf(code As Integer) As String
            Select Case code
                Case 4326 : Return Wgs84
                Case 4258 : Return Etrs89
                Case 4314 : Return Dhdn
                Case 32601 To 32660 : Return TransverseMercator($"WGS_1984_UTM_Zone_{code - 32600}N", Wgs84, 500000, 0, -183 + 6 * (code - 32600), 0.9996)
                Case 32701 To 32760 : Return TransverseMercator($"WGS_1984_UTM_Zone_{code - 32700}S", Wgs84, 500000, 10000000, -183 + 6 * (code - 32700), 0.9996)
                Case 25828 To 25838 : Return TransverseMercator($"ETRS_1989_UTM_Zone_{code - 25800}N", Etrs89, 500000, 0, -183 + 6 * (code - 25800), 0.9996)
                Case 31466 To 31469 : Return TransverseMercator($"DHDN_3_Degree_Gauss_Zone_{code - 31464}", Dhdn, (code - 31464) * 1000000.0 + 500000, 0, 3 * (code - 31464), 1)
                Case 31491 To 31495 : Return TransverseMercator($"Germany_Zone_{code - 31490}", Dhdn, (code - 31490) * 1000000.0 + 500000, 0, 3 * (code - 31490), 1)
                Case 54027 : Return Pcs("World_Equidistant_Conic", Wgs84, "Equidistant_Conic", ("False_Easting", 0), ("False_Northing", 0), ("Central_Meridian", 0),
                                        ("Standard_Parallel_1", 60), ("Standard_Parallel_2", 60), ("Latitude_Of_Origin", 0))
                Case 5103 : Return "VERTCS[""NAVD_1988"",VDATUM[""North_American_Vertical_Datum_1988""],PARAMETER[""Vertical_Shift"",0.0],PARAMETER[""Direction"",1.0],UNIT[""Meter"",1.0]]"
                Case 5102 : Return "VERTCS[""NGVD_1929"",VDATUM[""National_Geodetic_Vertical_Datum_1929""],PARAMETER[""Vertical_Shift"",0.0],PARAMETER[""Direction"",1.0],UNIT[""Meter"",1.0]]"
            End Select
            Return Nothing
        End Function

        Private _codesByName As Dictionary(Of String, Integer)

        ''' <summary>The factory code of a coordinate system known by name (0 when unknown).</summary>
        Private Function CodeOfName(name As String) As Integer
            If _codesByName Is Nothing Then
                Dim d As New Dictionary(Of String, Integer)(StringComparer.OrdinalIgnoreCase)
                For Each range In {(4326, 4326), (4258, 4258), (4314, 4314), (32601, 32660), (32701, 32760), (25828, 25838), (31466, 31469), (31491, 31495), (54027, 54027), (5102, 5103)}
                    For c = range.Item1 To range.Item2
                        Dim n = Parse(TextOf(c)).Name
                        If Not d.ContainsKey(n) Then d(n) = c
                    Next
                Next
                _codesByName = d
            End If
            Dim code = 0
            Return If(name IsNot Nothing AndAlso _codesByName.TryGetValue(name, code), code, 0)
        End Function

        ''' <summary>The coordinate system with a factory code; an unknown code throws, as the ESRI factory does.</summary>
        Public Function Create(code As Integer) As SpatialReferenceBase
            ' Only codes that TextOf lists are known here, so many codes the ESRI factory accepts
            ' throw in this stub.
            Dim t = TextOf(code)
            If t Is Nothing Then Throw New ArgumentException("The spatial reference factory code " & code & " is not known.")
            Dim sr = FromText(t)
            sr.Code = code
            Return sr
        End Function

        ''' <summary>The coordinate system of ESRI projection text (PROJCS, GEOGCS, VERTCS, or the unknown system).</summary>
        Public Function FromText(text As String) As SpatialReferenceBase
            text = If(text, "").Trim()
            If text = "" OrElse text = UnknownText Then Return New UnknownCoordinateSystemClass()
            Dim vertical = text.IndexOf("VERTCS[", StringComparison.OrdinalIgnoreCase), vcs As SpatialReferenceBase = Nothing
            If vertical > 0 Then
                vcs = FromText(text.Substring(vertical))
                text = text.Substring(0, vertical).Trim().TrimEnd(","c)
            End If
            Dim root = Parse(text)
            Dim result As SpatialReferenceBase
            Select Case root.Keyword.ToUpperInvariant()
                Case "GEOGCS" : result = New GeographicCoordinateSystemClass()
                Case "PROJCS" : result = New ProjectedCoordinateSystemClass()
                Case "VERTCS" : result = New VerticalCoordinateSystemClass()
                Case Else : Throw New ArgumentException("Not a spatial reference: " & text)
            End Select
            result.Text = text
            result.SrName = root.Name
            Dim authority = root.Child("AUTHORITY")
            result.Code = If(authority IsNot Nothing AndAlso authority.Items.Count > 1, CInt(authority.Number(1)), CodeOfName(root.Name))
            result.Vcs = TryCast(vcs, IVerticalCoordinateSystem)
            Return result
        End Function

        ''' <summary>Reads projection text into nodes.</summary>
        Public Function Parse(text As String) As WktNode
            Dim pos = 0
            Return ParseNode(text, pos)
        End Function

        Private Function ParseNode(s As String, ByRef pos As Integer) As WktNode
            SkipBlanks(s, pos)
            Dim start = pos
            While pos < s.Length AndAlso (Char.IsLetterOrDigit(s(pos)) OrElse s(pos) = "_"c)
                pos += 1
            End While
            Dim node As New WktNode With {.Keyword = s.Substring(start, pos - start)}
            SkipBlanks(s, pos)
            If pos >= s.Length OrElse (s(pos) <> "["c AndAlso s(pos) <> "("c) Then Throw New FormatException("Projection text expected at " & start)
            pos += 1
            Do
                SkipBlanks(s, pos)
                If pos >= s.Length Then Throw New FormatException("Projection text ends early")
                Dim c = s(pos)
                If c = "]"c OrElse c = ")"c Then pos += 1 : Exit Do
                If c = ","c Then pos += 1 : Continue Do
                If c = """"c Then
                    Dim e = s.IndexOf(""""c, pos + 1)
                    node.Items.Add(s.Substring(pos + 1, e - pos - 1))
                    pos = e + 1
                ElseIf Char.IsLetter(c) Then
                    node.Items.Add(ParseNode(s, pos))
                Else
                    Dim b = pos
                    While pos < s.Length AndAlso ",])".IndexOf(s(pos)) < 0
                        pos += 1
                    End While
                    node.Items.Add(s.Substring(b, pos - b).Trim())
                End If
            Loop
            Return node
        End Function

        Private Sub SkipBlanks(s As String, ByRef pos As Integer)
            While pos < s.Length AndAlso Char.IsWhiteSpace(s(pos))
                pos += 1
            End While
        End Sub
    End Module
End Namespace
