' Plain stand-in for ESRI ArcObjects: a folder of ASCII DXF drawings as a read-only CAD workspace, read by a small own DXF reader.
Imports System.Globalization
Imports System.IO
Imports System.Text
Imports NetTopologySuite.Geometries

Namespace ArcObjectsStandIn
    ''' <summary>A folder holding .dxf files is a CAD workspace: each drawing a feature dataset (named as the file) with the
    ''' classes Point, Polyline, Polygon and Annotation (those it has features for), fields FID, Shape, Entity, Handle, Layer,
    ''' Color, Elevation, Text. The reader takes the ENTITIES section: POINT, LINE, LWPOLYLINE, POLYLINE/VERTEX/SEQEND, TEXT,
    ''' MTEXT (straight segments; bulges, extrusion directions and blocks are not read).</summary>
    Friend Module GdbCad
        ' the folder's workspace, and the files' names, sizes and times it was read from
        Private ReadOnly Opened As New Dictionary(Of String, KeyValuePair(Of String, GdbWorkspace))(StringComparer.OrdinalIgnoreCase)
        ''' <summary>
        ''' ArcObjects' CAD feature datasets also hold a MultiPatch class, which has no counterpart
        ''' here.
        ''' </summary>
        Private ReadOnly ClassNames As String() = {"Point", "Polyline", "Polygon", "Annotation"}

        ''' <summary>
        ''' Only .dxf files count here, whereas ArcObjects' CAD workspace also opens DWG and DGN
        ''' drawings.
        ''' </summary>
        Private Function Drawings(folder As String) As String()
            If Not Directory.Exists(folder) Then Return New String() {}
            Return Directory.GetFiles(folder).Where(Function(f) f.EndsWith(".dxf", StringComparison.OrdinalIgnoreCase)).
                OrderBy(Function(f) f, StringComparer.OrdinalIgnoreCase).ToArray()
        End Function

        ''' <summary>True when the path is a folder holding a .dxf drawing.</summary>
        Friend Function IsCadFolder(path As String) As Boolean
            Return Not String.IsNullOrEmpty(path) AndAlso Drawings(GdbWorkspace.NormalizePath(path)).Length > 0
        End Function

        ''' <summary>The CAD workspace of the folder (read again when its drawings changed).</summary>
        Friend Function Open(path As String, factory As IWorkspaceFactory) As GdbWorkspace
            Dim key = GdbWorkspace.NormalizePath(path)
            If Not IsCadFolder(key) Then Throw New COMException("Not a CAD workspace: " & path, &H80040228)
            Dim files = Drawings(key)
            Dim stamp = String.Join("|", files.Select(Function(f) f & "*" & New FileInfo(f).Length & "*" & File.GetLastWriteTimeUtc(f).Ticks))
            SyncLock Opened
                Dim known As KeyValuePair(Of String, GdbWorkspace) = Nothing
                If Opened.TryGetValue(key, known) AndAlso known.Key = stamp Then Return known.Value
                Dim ws As New GdbWorkspace(GdbKind.Cad, key, factory)
                For Each f In files
                    Try
                        LoadDrawing(ws, f)
                    Catch ex As Exception
                        ' a drawing the reader does not take is not listed
                    End Try
                Next
                Opened(key) = New KeyValuePair(Of String, GdbWorkspace)(stamp, ws)
                Return ws
            End SyncLock
        End Function

        ''' <summary>The feature dataset of a drawing path (C:\x\net.dxf) in the CAD workspace of its folder, or Nothing.</summary>
        Friend Function OpenDrawing(path As String) As GdbFeatureDataset
            If String.IsNullOrEmpty(path) OrElse Not path.TrimEnd("\"c, "/"c).EndsWith(".dxf", StringComparison.OrdinalIgnoreCase) Then Return Nothing
            Dim file = GdbWorkspace.NormalizePath(path)
            If Not IO.File.Exists(file) Then Return Nothing
            Dim ws = Open(IO.Path.GetDirectoryName(file), New ESRI.ArcGIS.DataSourcesFile.CadWorkspaceFactoryClass())
            Return ws.FeatureDatasets.FirstOrDefault(Function(d) String.Equals(d.DatasetName, IO.Path.GetFileName(file), StringComparison.OrdinalIgnoreCase))
        End Function

        Private Sub LoadDrawing(ws As GdbWorkspace, file As String)
            Dim features = ReadFeatures(ReadEntities(file))
            ' Each drawing gets an unknown coordinate system here, whereas ArcObjects takes it
            ' from a .prj file named after the drawing when one exists.
            Dim sr As ISpatialReference = New UnknownCoordinateSystemClass()
            Dim dataset = ws.AddFeatureDataset(Path.GetFileName(file), sr)
            For c = 0 To ClassNames.Length - 1
                Dim kind = c
                Dim rows = features.Where(Function(f) f.Kind = kind).ToList()
                ' ArcObjects lists all its CAD classes for every drawing, empty ones included.
                If rows.Count = 0 Then Continue For
                Dim geometryType = {esriGeometryType.esriGeometryPoint, esriGeometryType.esriGeometryPolyline, esriGeometryType.esriGeometryPolygon, esriGeometryType.esriGeometryPoint}(c)
                Dim fields As New FieldsClass()
                ' ArcObjects' CAD classes carry more fields than these eight, such as Linetype,
                ' Thickness and the drawing's document name.
                fields.AddField(New FieldClass With {.Name = "FID", .AliasName = "FID", .Type = esriFieldType.esriFieldTypeOID, .Length = 4, .IsNullable = False, .Editable = False})
                fields.AddField(New FieldClass With {.Name = "Shape", .AliasName = "Shape", .Type = esriFieldType.esriFieldTypeGeometry,
                                                     .GeometryDef = New GeometryDefClass With {.GeometryType = geometryType, .HasZ = True, .SpatialReference = sr}})
                fields.AddField(New FieldClass With {.Name = "Entity", .AliasName = "Entity", .Type = esriFieldType.esriFieldTypeString, .Length = 16})
                fields.AddField(New FieldClass With {.Name = "Handle", .AliasName = "Handle", .Type = esriFieldType.esriFieldTypeString, .Length = 16})
                fields.AddField(New FieldClass With {.Name = "Layer", .AliasName = "Layer", .Type = esriFieldType.esriFieldTypeString, .Length = 255})
                fields.AddField(New FieldClass With {.Name = "Color", .AliasName = "Color", .Type = esriFieldType.esriFieldTypeInteger, .Length = 4})
                fields.AddField(New FieldClass With {.Name = "Elevation", .AliasName = "Elevation", .Type = esriFieldType.esriFieldTypeDouble, .Length = 8})
                fields.AddField(New FieldClass With {.Name = "Text", .AliasName = "Text", .Type = esriFieldType.esriFieldTypeString, .Length = 255})
                ' the classes of several drawings share their names, so they are added here, not through AddTable
                Dim fc As New GdbFeatureClass(ws, ClassNames(c), fields) With {.Dataset = dataset}
                fc.ClassId = ws.NewClassId()
                For oid = 0 To rows.Count - 1
                    Dim r = rows(oid)
                    fc.Records(oid) = New Object() {oid, r.Shape, r.Entity, If(r.Handle, CObj(DBNull.Value)), r.Layer, r.Color, r.Elevation, If(r.Text, CObj(DBNull.Value))}
                Next
                fc.NextOid = rows.Count
                ws.Tables.Add(fc)
                fc.Dirty = False
            Next
        End Sub

        ' ---- the DXF reader ----

        Private Class DxfEntity
            Public Name As String
            Public ReadOnly Pairs As New List(Of KeyValuePair(Of Integer, String))

            Public Function Value(code As Integer) As String
                For Each p In Pairs
                    If p.Key = code Then Return p.Value
                Next
                Return Nothing
            End Function

            Public Function Number(code As Integer, Optional defaultValue As Double = 0) As Double
                Dim s = Value(code)
                Dim d As Double
                Return If(s IsNot Nothing AndAlso Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, d), d, defaultValue)
            End Function
        End Class

        Private Class CadFeature
            Public Kind As Integer ' index in ClassNames
            Public Shape As Geometry
            Public Entity, Handle, Layer, Text As String
            Public Color As Integer
            Public Elevation As Double
        End Class

        ''' <summary>The entities of the ENTITIES section, each with its group code/value pairs.</summary>
        Private Function ReadEntities(file As String) As List(Of DxfEntity)
            Dim bytes = IO.File.ReadAllBytes(file)
            Dim text As String
            Try
                text = New UTF8Encoding(False, True).GetString(bytes)
            Catch ex As DecoderFallbackException
                text = Encoding.GetEncoding(28591).GetString(bytes)
            End Try
            text = text.TrimStart(ChrW(&HFEFF))
            If text.StartsWith("AutoCAD Binary DXF", StringComparison.Ordinal) Then Throw New InvalidDataException("Binary DXF is not read: " & file)
            Dim lines = text.Split({vbCrLf, vbLf, vbCr}, StringSplitOptions.None)
            Dim result As New List(Of DxfEntity)
            Dim section As String = Nothing, sectionStart = False
            Dim current As DxfEntity = Nothing
            For i = 0 To lines.Length - 2 Step 2
                If lines(i).Trim().Length = 0 Then Exit For
                Dim code = Integer.Parse(lines(i).Trim(), CultureInfo.InvariantCulture)
                Dim value = If(code = 1 OrElse code = 3, lines(i + 1), lines(i + 1).Trim())
                If code = 0 Then
                    current = Nothing
                    If value = "SECTION" Then
                        sectionStart = True
                    ElseIf value = "ENDSEC" Then
                        section = Nothing
                    ElseIf value = "EOF" Then
                        Exit For
                    ElseIf section = "ENTITIES" Then
                        current = New DxfEntity With {.Name = value}
                        result.Add(current)
                    End If
                ElseIf sectionStart AndAlso code = 2 Then
                    section = value
                    sectionStart = False
                ElseIf current IsNot Nothing Then
                    current.Pairs.Add(New KeyValuePair(Of Integer, String)(code, value))
                End If
            Next
            Return result
        End Function

        Private Function ReadFeatures(entities As List(Of DxfEntity)) As List(Of CadFeature)
            Dim result As New List(Of CadFeature)
            Dim f = NtsBridge.Factory
            Dim i = 0
            While i < entities.Count
                Dim e = entities(i)
                i += 1
                Dim feature As New CadFeature With {.Entity = e.Name, .Handle = e.Value(5), .Layer = If(e.Value(8), "0"), .Color = CInt(e.Number(62, 256))}
                Select Case e.Name
                    Case "POINT"
                        feature.Kind = 0
                        feature.Elevation = e.Number(30)
                        feature.Shape = f.CreatePoint(New CoordinateZ(e.Number(10), e.Number(20), e.Number(30)))
                    Case "TEXT", "MTEXT"
                        feature.Kind = 3
                        feature.Elevation = e.Number(30)
                        feature.Shape = f.CreatePoint(New CoordinateZ(e.Number(10), e.Number(20), e.Number(30)))
                        ' MTEXT holds its text in chunks of 250 characters: the 3 groups, then the 1 group
                        feature.Text = String.Concat(e.Pairs.Where(Function(p) p.Key = 3).Select(Function(p) p.Value)) & e.Value(1)
                        If e.Name = "MTEXT" Then feature.Text = feature.Text.Replace("\P", vbLf)
                    Case "LINE"
                        feature.Kind = 1
                        feature.Elevation = e.Number(30)
                        feature.Shape = f.CreateLineString({New CoordinateZ(e.Number(10), e.Number(20), e.Number(30)), New CoordinateZ(e.Number(11), e.Number(21), e.Number(31))})
                    Case "LWPOLYLINE"
                        feature.Elevation = e.Number(38)
                        Dim coords As New List(Of Coordinate)
                        For Each p In e.Pairs
                            If p.Key = 10 Then coords.Add(New CoordinateZ(Num(p.Value), 0, feature.Elevation))
                            If p.Key = 20 AndAlso coords.Count > 0 Then coords(coords.Count - 1).Y = Num(p.Value)
                        Next
                        SetLine(feature, coords, (CInt(e.Number(70)) And 1) <> 0)
                    Case "POLYLINE"
                        Dim flags = CInt(e.Number(70))
                        feature.Elevation = e.Number(30)
                        Dim coords As New List(Of Coordinate)
                        While i < entities.Count AndAlso entities(i).Name = "VERTEX"
                            Dim v = entities(i)
                            i += 1
                            Dim vertexFlags = CInt(v.Number(70))
                            ' spline frame points and polyface face records are no vertices of the line
                            If (vertexFlags And 16) <> 0 OrElse ((vertexFlags And 128) <> 0 AndAlso (vertexFlags And 64) = 0) Then Continue While
                            coords.Add(New CoordinateZ(v.Number(10), v.Number(20), If((flags And 8) <> 0, v.Number(30), feature.Elevation)))
                        End While
                        If i < entities.Count AndAlso entities(i).Name = "SEQEND" Then i += 1
                        ' polygon meshes and polyface meshes are no lines
                        If (flags And (16 Or 64)) = 0 Then SetLine(feature, coords, (flags And 1) <> 0)
                End Select
                If feature.Shape IsNot Nothing AndAlso Not feature.Shape.IsEmpty Then result.Add(feature)
            End While
            Return result
        End Function

        Private Function Num(s As String) As Double
            Dim d As Double
            Return If(Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, d), d, 0)
        End Function

        ''' <summary>A closed line of three or more vertices is a polygon, any other line of two or more a polyline.</summary>
        Private Sub SetLine(feature As CadFeature, coords As List(Of Coordinate), closed As Boolean)
            If closed AndAlso coords.Count >= 3 Then
                feature.Kind = 2
                feature.Shape = NtsBridge.PolygonFromRings({coords.ToArray()})
            ElseIf coords.Count >= 2 Then
                feature.Kind = 1
                If closed Then coords.Add(coords(0).Copy())
                feature.Shape = NtsBridge.Factory.CreateLineString(coords.ToArray())
            End If
        End Sub
    End Module
End Namespace
