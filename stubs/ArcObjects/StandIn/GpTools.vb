' Plain stand-in for ESRI ArcObjects: the geoprocessing tools the program runs, done on the stand-in geodatabase and geometry.
Imports System.Globalization
Imports System.IO
Imports NetTopologySuite.Geometries
Imports NetTopologySuite.Operation.Buffer
Imports NetTopologySuite.Operation.Overlay
Imports NtsGeometry = NetTopologySuite.Geometries.Geometry
Imports Analysis = ESRI.ArcGIS.AnalysisTools
Imports Management = ESRI.ArcGIS.DataManagementTools
Imports Conversion = ESRI.ArcGIS.ConversionTools

Namespace ArcObjectsStandIn
    ''' <summary>Runs a tool; returns its return value (the output's path, a layer's name). A failure is a GpToolException.</summary>
    Friend Module GpTools
        ''' <summary>
        ''' Only the tools tested below run here. Any other tool throws ERROR 000816, whereas the
        ''' real geoprocessor runs any tool it is given.
        ''' </summary>
        Friend Function Run(process As ESRI.ArcGIS.Geoprocessor.IGPProcess, ctx As GpContext) As Object
            If TypeOf process Is Analysis.Buffer Then Return RunBuffer(DirectCast(process, Analysis.Buffer), ctx)
            If TypeOf process Is Analysis.Clip Then Return RunClip(DirectCast(process, Analysis.Clip), ctx)
            If TypeOf process Is Analysis.Intersect Then
                Dim p = DirectCast(process, Analysis.Intersect)
                Return RunIntersect(p.in_features, p.out_feature_class, p.join_attributes, p.cluster_tolerance, p.output_type, ctx)
            End If
            If TypeOf process Is Analysis.Union Then Return RunUnion(DirectCast(process, Analysis.Union), ctx)
            If TypeOf process Is Management.MultipartToSinglepart Then Return RunMultipartToSinglepart(DirectCast(process, Management.MultipartToSinglepart), ctx)
            If TypeOf process Is Management.MakeFeatureLayer Then Return RunMakeFeatureLayer(DirectCast(process, Management.MakeFeatureLayer), ctx)
            If TypeOf process Is Management.AddSpatialIndex Then Return RunSpatialIndex(DirectCast(process, Management.AddSpatialIndex).in_features, DirectCast(process, Management.AddSpatialIndex), ctx)
            If TypeOf process Is Management.RemoveSpatialIndex Then Return RunSpatialIndex(DirectCast(process, Management.RemoveSpatialIndex).in_features, Nothing, ctx)
            If TypeOf process Is Management.CheckGeometry Then Return RunCheckGeometry(DirectCast(process, Management.CheckGeometry), ctx)
            If TypeOf process Is Management.CopyRaster Then Return RunCopyRaster(DirectCast(process, Management.CopyRaster), ctx)
            If TypeOf process Is Conversion.CADToGeodatabase Then Return GpCad.RunCadToGeodatabase(DirectCast(process, Conversion.CADToGeodatabase), ctx)
            If TypeOf process Is Conversion.FeatureClassToFeatureClass Then Return RunFeatureClassToFeatureClass(DirectCast(process, Conversion.FeatureClassToFeatureClass), ctx)
            Throw New GpToolException("ERROR 000816: The tool " & process.ToolName & " is not valid here: the stand-in does not run it.")
        End Function

        Private Function Features(input As GpInput, parameter As String) As GdbFeatureClass
            If input.FeatureClass Is Nothing Then Throw New GpToolException("ERROR 000840: " & parameter & ": The value is not a Feature Class.")
            Return input.FeatureClass
        End Function

        ''' <summary>Writes the output to its workspace's path now and gives its path.</summary>
        Private Function Finish(t As GdbTable) As String
            t.WorkspaceObj.SaveNow()
            Return PathOf(t)
        End Function

        ''' <summary>The input's attribute fields added to the output's fields; gives the input's field indexes in order.</summary>
        Private Function AddAttributes(list As FieldList, t As GdbTable, ws As GdbWorkspace, positions As List(Of Integer)) As List(Of Integer)
            Dim sources = AttributeIndexes(t)
            For Each i In sources
                Dim at = list.Add(OutputField(t.FieldsObj.Field(i), ws))
                positions?.Add(at)
            Next
            Return sources
        End Function

        ' ---- Buffer ----

        Private Function RunBuffer(p As Analysis.Buffer, ctx As GpContext) As Object
            Dim input = SingleInput(p.in_features, "Input Features", ctx)
            Dim fc = Features(input, "Input Features")
            Dim sr = fc.SpatialReferenceValue
            Dim distanceField = -1
            Dim constant = Distance(p.buffer_distance_or_field, sr)
            If Double.IsNaN(constant) Then
                Dim name = Text(p.buffer_distance_or_field)
                If Not String.IsNullOrEmpty(name) Then distanceField = fc.FieldsObj.FindField(name)
                If distanceField < 0 Then Throw New GpToolException("ERROR 000735: Distance [value or field]: Value is required")
            End If
            Dim side = Keyword(p.line_side, "FULL"), ends = Keyword(p.line_end_type, "ROUND"), dissolve = Keyword(p.dissolve_option, "NONE")
            Dim out = Output(p.out_feature_class, "Output Feature Class", ctx)
            Dim list As New FieldList(out.Workspace)
            Dim sources As New List(Of Integer)
            If dissolve = "NONE" Then
                sources = AddAttributes(list, fc, out.Workspace, Nothing)
                list.Add(NewField("BUFF_DIST", esriFieldType.esriFieldTypeDouble))
                list.Add(NewField("ORIG_FID", esriFieldType.esriFieldTypeInteger))
            ElseIf dissolve = "LIST" Then
                For Each name In SplitValues(If(Text(p.dissolve_field), ""))
                    Dim i = fc.FieldsObj.FindField(name)
                    If i < 0 Then Throw New GpToolException("ERROR 000728: Field " & name & " does not exist within table")
                    sources.Add(i)
                    list.Add(OutputField(fc.FieldsObj.Field(i), out.Workspace))
                Next
            End If
            Dim indexes As Integer() = Nothing
            Dim target = CreateFeatureClass(out, esriGeometryType.esriGeometryPolygon, sr, HasZ(fc), list, indexes)
            Dim groups As New Dictionary(Of String, KeyValuePair(Of Object(), List(Of NtsGeometry)))
            For k = 0 To input.Oids.Count - 1
                ctx.Step(k, input.Oids.Count)
                Dim oid = input.Oids(k)
                Dim g = input.Shape(oid)
                If g Is Nothing OrElse g.IsEmpty Then Continue For
                Dim d = If(distanceField >= 0, Distance(input.Value(oid, distanceField), sr), constant)
                If Double.IsNaN(d) Then Continue For
                Dim b = BufferOf(g, d, side, ends)
                If b.IsEmpty Then Continue For
                Dim values = sources.Select(Function(i) input.Value(oid, i)).ToList()
                If dissolve = "NONE" Then
                    values.Add(d)
                    values.Add(oid)
                    AddRow(target, b, indexes, values.ToArray())
                Else
                    Dim key = String.Join(ChrW(1), values.Select(Function(v) Convert.ToString(v, CultureInfo.InvariantCulture)))
                    If Not groups.ContainsKey(key) Then groups(key) = New KeyValuePair(Of Object(), List(Of NtsGeometry))(values.ToArray(), New List(Of NtsGeometry))
                    groups(key).Value.Add(b)
                End If
            Next
            For Each group In groups.Values
                AddRow(target, GpOverlay.UnionOf(group.Value), indexes, group.Key)
            Next
            ctx.AddMessage(0, target.Records.Count & " features written to " & PathOf(target))
            Return Finish(target)
        End Function

        Private Function BufferOf(g As NtsGeometry, d As Double, side As String, ends As String) As NtsGeometry
            Dim parameters As New BufferParameters() With {.QuadrantSegments = 16, .EndCapStyle = If(ends = "FLAT", EndCapStyle.Flat, EndCapStyle.Round)}
            g = GeometryOps.Valid(g)
            If (side = "LEFT" OrElse side = "RIGHT") AndAlso g.Dimension = Dimension.Curve Then
                parameters.IsSingleSided = True
                Return g.Buffer(If(side = "LEFT", d, -d), parameters)
            End If
            Dim b = g.Buffer(d, parameters)
            If side = "OUTSIDE_ONLY" AndAlso g.Dimension = Dimension.Surface Then Return GeometryOps.Overlay(b, g, SpatialFunction.Difference, 0)
            Return b
        End Function

        ' ---- Clip ----

        Private Function RunClip(p As Analysis.Clip, ctx As GpContext) As Object
            Dim input = SingleInput(p.in_features, "Input Features", ctx)
            Dim fc = Features(input, "Input Features")
            Dim clips = Inputs(p.clip_features, "Clip Features", ctx)
            Dim clipParts As New List(Of NtsGeometry)
            For Each c In clips
                Features(c, "Clip Features")
                For Each oid In c.Oids
                    Dim g = c.Shape(oid)
                    If g IsNot Nothing AndAlso Not g.IsEmpty Then clipParts.Add(GeometryOps.Valid(g))
                Next
            Next
            Dim tol = Tolerance(p.cluster_tolerance, fc.SpatialReferenceValue)
            Dim out = Output(p.out_feature_class, "Output Feature Class", ctx)
            Dim list As New FieldList(out.Workspace)
            Dim sources = AddAttributes(list, fc, out.Workspace, Nothing)
            Dim indexes As Integer() = Nothing
            Dim target = CreateFeatureClass(out, fc.ShapeType, fc.SpatialReferenceValue, HasZ(fc), list, indexes)
            If clipParts.Count > 0 Then
                Dim clipShape = GpOverlay.UnionOf(clipParts)
                Dim prepared = NetTopologySuite.Geometries.Prepared.PreparedGeometryFactory.Prepare(clipShape)
                For k = 0 To input.Oids.Count - 1
                    ctx.Step(k, input.Oids.Count)
                    Dim oid = input.Oids(k)
                    Dim g = input.Shape(oid)
                    If g Is Nothing OrElse g.IsEmpty OrElse Not prepared.Intersects(g) Then Continue For
                    Dim r = If(prepared.Covers(g), g, GeometryOps.Overlay(g, clipShape, SpatialFunction.Intersection, tol))
                    AddRow(target, r, indexes, sources.Select(Function(i) input.Value(oid, i)).ToArray())
                Next
            End If
            ctx.AddMessage(0, target.Records.Count & " features written to " & PathOf(target))
            Return Finish(target)
        End Function

        ' ---- Intersect ----

        Private Function RunIntersect(inFeatures As Object, outFeatureClass As Object, joinAttributes As Object, clusterTolerance As Object,
                                      outputType As Object, ctx As GpContext) As Object
            Dim inputs = GpSupportInputs(inFeatures, ctx)
            Dim natural = inputs.Min(Function(i) i.Dimension)
            Dim kind = Keyword(outputType, "INPUT")
            Dim want = natural
            If kind = "LINE" Then
                If natural = 0 Then Throw New GpToolException("ERROR 000366: Invalid geometry type: LINE output needs line or polygon inputs")
                want = 1
            ElseIf kind = "POINT" Then
                want = 0
            End If
            Dim shapeType As esriGeometryType
            Select Case want
                Case 2 : shapeType = esriGeometryType.esriGeometryPolygon
                Case 1 : shapeType = esriGeometryType.esriGeometryPolyline
                Case Else
                    shapeType = If(kind = "INPUT" AndAlso inputs.Any(Function(i) i.FeatureClass.ShapeType = esriGeometryType.esriGeometryPoint),
                                   esriGeometryType.esriGeometryPoint, esriGeometryType.esriGeometryMultipoint)
            End Select
            Dim first = inputs(0).FeatureClass
            Dim tol = Tolerance(clusterTolerance, first.SpatialReferenceValue)
            Dim out = Output(outFeatureClass, "Output Feature Class", ctx)
            Dim writer = New JoinedWriter(inputs, Keyword(joinAttributes, "ALL"), out, shapeType, first)

            If inputs.Count = 1 Then
                SelfIntersections(inputs(0), want, tol, writer, ctx)
            Else
                Dim combos = inputs(0).Oids.Select(Function(oid) New KeyValuePair(Of NtsGeometry, Integer())(inputs(0).Shape(oid), {oid})).
                                           Where(Function(c) c.Key IsNot Nothing AndAlso Not c.Key.IsEmpty).
                                           Select(Function(c) New KeyValuePair(Of NtsGeometry, Integer())(GeometryOps.Valid(c.Key), c.Value)).ToList()
                For k = 1 To inputs.Count - 1
                    Dim tree = GpOverlay.IndexOf(Pieces(inputs(k), k))
                    Dim stepWant = If(k = inputs.Count - 1, want, inputs.Take(k + 1).Min(Function(i) i.Dimension))
                    Dim nextCombos As New List(Of KeyValuePair(Of NtsGeometry, Integer()))
                    For c = 0 To combos.Count - 1
                        ctx.Step(c + (k - 1) * combos.Count, combos.Count * (inputs.Count - 1))
                        Dim combo = combos(c)
                        For Each candidate In tree.Query(combo.Key.EnvelopeInternal).OrderBy(Function(x) x.Oid)
                            Dim r = GpOverlay.IntersectAt(combo.Key, candidate.Shape, stepWant, tol)
                            If r.IsEmpty Then Continue For
                            nextCombos.Add(New KeyValuePair(Of NtsGeometry, Integer())(r, combo.Value.Concat({candidate.Oid}).ToArray()))
                        Next
                    Next
                    combos = nextCombos
                Next
                For Each c In combos
                    writer.Add(c.Key, c.Value)
                Next
            End If
            ctx.AddMessage(0, writer.Target.Records.Count & " features written to " & PathOf(writer.Target))
            Return Finish(writer.Target)
        End Function

        Private Function GpSupportInputs(value As Object, ctx As GpContext) As List(Of GpInput)
            Dim inputs = Gp.Inputs(value, "Input Features", ctx)
            For Each i In inputs
                Features(i, "Input Features")
            Next
            Return inputs
        End Function

        Private Function Pieces(input As GpInput, place As Integer) As List(Of GpPiece)
            Dim result As New List(Of GpPiece)
            For Each oid In input.Oids
                Dim g = input.Shape(oid)
                If g Is Nothing OrElse g.IsEmpty Then Continue For
                result.Add(New GpPiece With {.Input = place, .Oid = oid, .Shape = GeometryOps.Valid(g)})
            Next
            Return result
        End Function

        ''' <summary>Intersect of one input: where its features overlap, one feature per feature taking part, the ones with
        ''' the same overlap one after another.</summary>
        Private Sub SelfIntersections(input As GpInput, want As Integer, tol As Double, writer As JoinedWriter, ctx As GpContext)
            Dim all = Pieces(input, 0)
            If input.Dimension = 2 AndAlso want = 2 Then
                Dim groups As New Dictionary(Of String, KeyValuePair(Of Integer(), List(Of NtsGeometry)))
                For Each face In GpOverlay.Faces(all, ctx)
                    If face.Value.Count < 2 Then Continue For
                    Dim oids = face.Value.Select(Function(x) x.Oid).ToArray()
                    Dim key = String.Join(",", oids)
                    If Not groups.ContainsKey(key) Then groups(key) = New KeyValuePair(Of Integer(), List(Of NtsGeometry))(oids, New List(Of NtsGeometry))
                    groups(key).Value.Add(face.Key)
                Next
                For Each group In groups.Values
                    Dim shape = GpOverlay.UnionOf(group.Value)
                    For Each oid In group.Key
                        writer.Add(shape, {oid})
                    Next
                Next
                Return
            End If
            Dim tree = GpOverlay.IndexOf(all)
            For k = 0 To all.Count - 1
                ctx.Step(k, all.Count)
                Dim a = all(k)
                For Each b In tree.Query(a.Shape.EnvelopeInternal).Where(Function(x) x.Oid > a.Oid).OrderBy(Function(x) x.Oid)
                    Dim r = GpOverlay.IntersectAt(a.Shape, b.Shape, want, tol)
                    If r.IsEmpty Then Continue For
                    writer.Add(r, {a.Oid})
                    writer.Add(r, {b.Oid})
                Next
            Next
        End Sub

        ''' <summary>The output of Intersect and Union: per input a FID_name field (-1 where no feature of it takes part) and
        ''' its attributes, as join_attributes ALL, NO_FID or ONLY_FID asks.</summary>
        Private Class JoinedWriter
            Friend ReadOnly Target As GdbFeatureClass
            Private ReadOnly _inputs As List(Of GpInput)
            Private ReadOnly _fidAt As New List(Of Integer)
            Private ReadOnly _attributes As New List(Of List(Of Integer))
            Private ReadOnly _attributesAt As New List(Of List(Of Integer))
            Private ReadOnly _indexes As Integer()
            Private ReadOnly _count As Integer

            Friend Sub New(inputs As List(Of GpInput), join As String, out As GpOutput, shapeType As esriGeometryType, first As GdbFeatureClass)
                _inputs = inputs
                Dim list As New FieldList(out.Workspace)
                For Each source As GpInput In inputs
                    _fidAt.Add(If(join = "NO_FID", -1, list.Add(NewField("FID_" & source.Name, esriFieldType.esriFieldTypeInteger))))
                    Dim positions As New List(Of Integer)
                    _attributes.Add(If(join = "ONLY_FID", New List(Of Integer), AddAttributes(list, source.Table, out.Workspace, positions)))
                    _attributesAt.Add(positions)
                Next
                _count = list.Fields.Count
                Target = CreateFeatureClass(out, shapeType, first.SpatialReferenceValue, HasZ(first), list, _indexes)
            End Sub

            ''' <summary>Adds a feature made from the features (one object id per input, -1 for none).</summary>
            Friend Sub Add(shape As NtsGeometry, oids As Integer())
                Dim values(_count - 1) As Object
                For i = 0 To oids.Length - 1
                    If _fidAt(i) >= 0 Then values(_fidAt(i)) = oids(i)
                    If oids(i) < 0 Then Continue For
                    For k = 0 To _attributes(i).Count - 1
                        values(_attributesAt(i)(k)) = _inputs(i).Value(oids(i), _attributes(i)(k))
                    Next
                Next
                AddRow(Target, shape, _indexes, values)
            End Sub
        End Class

        ' ---- Union ----

        Private Function RunUnion(p As Analysis.Union, ctx As GpContext) As Object
            Dim inputs = GpSupportInputs(p.in_features, ctx)
            If inputs.Any(Function(i) i.Dimension <> 2) Then Throw New GpToolException("ERROR 000366: Invalid geometry type: Union takes polygon inputs only")
            Dim noGaps = Keyword(p.gaps, "GAPS") = "NO_GAPS"
            Dim out = Output(p.out_feature_class, "Output Feature Class", ctx)
            Dim writer = New JoinedWriter(inputs, Keyword(p.join_attributes, "ALL"), out, esriGeometryType.esriGeometryPolygon, inputs(0).FeatureClass)
            Dim all As New List(Of GpPiece)
            For i = 0 To inputs.Count - 1
                all.AddRange(Pieces(inputs(i), i))
            Next
            Dim groups As New Dictionary(Of String, KeyValuePair(Of Integer(), List(Of NtsGeometry)))
            For Each face In GpOverlay.Faces(all, ctx)
                If face.Value.Count = 0 AndAlso Not noGaps Then Continue For
                ' one output per combination of a feature (or none) of each input covering the face
                Dim combos As New List(Of Integer()) From {New Integer() {}}
                For i = 0 To inputs.Count - 1
                    Dim place = i
                    Dim covering = face.Value.Where(Function(x) x.Input = place).Select(Function(x) x.Oid).ToList()
                    If covering.Count = 0 Then covering.Add(-1)
                    combos = combos.SelectMany(Function(c) covering.Select(Function(oid) c.Concat({oid}).ToArray())).ToList()
                Next
                For Each combo In combos
                    Dim key = String.Join(",", combo)
                    If Not groups.ContainsKey(key) Then groups(key) = New KeyValuePair(Of Integer(), List(Of NtsGeometry))(combo, New List(Of NtsGeometry))
                    groups(key).Value.Add(face.Key)
                Next
            Next
            For Each group In groups.Values
                writer.Add(GpOverlay.UnionOf(group.Value), group.Key)
            Next
            ctx.AddMessage(0, writer.Target.Records.Count & " features written to " & PathOf(writer.Target))
            Return Finish(writer.Target)
        End Function

        ' ---- Multipart To Singlepart ----

        Private Function RunMultipartToSinglepart(p As Management.MultipartToSinglepart, ctx As GpContext) As Object
            Dim input = SingleInput(p.in_features, "Input Features", ctx)
            Dim fc = Features(input, "Input Features")
            Dim out = Output(p.out_feature_class, "Output Feature Class", ctx)
            Dim list As New FieldList(out.Workspace)
            Dim sources = AddAttributes(list, fc, out.Workspace, Nothing)
            list.Add(NewField("ORIG_FID", esriFieldType.esriFieldTypeInteger))
            Dim indexes As Integer() = Nothing
            Dim target = CreateFeatureClass(out, fc.ShapeType, fc.SpatialReferenceValue, HasZ(fc), list, indexes)
            For k = 0 To input.Oids.Count - 1
                ctx.Step(k, input.Oids.Count)
                Dim oid = input.Oids(k)
                Dim g = input.Shape(oid)
                If g Is Nothing OrElse g.IsEmpty Then Continue For
                Dim values = sources.Select(Function(i) input.Value(oid, i)).Concat({CObj(oid)}).ToArray()
                For i = 0 To g.NumGeometries - 1
                    If Not g.GetGeometryN(i).IsEmpty Then AddRow(target, g.GetGeometryN(i), indexes, values)
                Next
            Next
            ctx.AddMessage(0, target.Records.Count & " features written to " & PathOf(target))
            Return Finish(target)
        End Function

        ' ---- Feature Class To Feature Class ----

        Private Function RunFeatureClassToFeatureClass(p As Conversion.FeatureClassToFeatureClass, ctx As GpContext) As Object
            Dim input = SingleInput(p.in_features, "Input Features", ctx)
            Dim fc = Features(input, "Input Features")
            Dim where = Text(p.where_clause)
            ' Only where_clause narrows the copy here. field_mapping is never read, so every
            ' attribute field of the input is copied as it is, unlike the real tool, which builds
            ' the output fields from the field map.
            If Not String.IsNullOrEmpty(where) Then input.Oids = fc.Matching(New QueryFilterClass With {.WhereClause = where}, input.Oids)
            Dim folder = Text(p.out_path), name = Text(p.out_name)
            If String.IsNullOrEmpty(folder) Then Throw New GpToolException("ERROR 000735: Output Location: Value is required")
            If String.IsNullOrEmpty(name) Then Throw New GpToolException("ERROR 000735: Output Feature Class: Value is required")
            Dim out = Output(folder.TrimEnd("\"c, "/"c) & "\" & name, "Output Feature Class", ctx)
            Dim list As New FieldList(out.Workspace)
            Dim sources = AddAttributes(list, fc, out.Workspace, Nothing)
            Dim indexes As Integer() = Nothing
            Dim target = CreateFeatureClass(out, fc.ShapeType, fc.SpatialReferenceValue, HasZ(fc), list, indexes)
            target.AliasNameValue = If(out.Workspace.Kind = GdbKind.Shapefile, Nothing, fc.AliasNameValue)
            For k = 0 To input.Oids.Count - 1
                ctx.Step(k, input.Oids.Count)
                Dim oid = input.Oids(k)
                Dim g = input.Shape(oid)
                Dim values = sources.Select(Function(i) input.Value(oid, i)).ToArray()
                If g Is Nothing OrElse g.IsEmpty Then
                    ' a feature without a shape is copied without one
                    Dim record = target.DefaultRecord()
                    For i = 0 To indexes.Length - 1
                        record(indexes(i)) = target.ConvertValue(indexes(i), values(i))
                    Next
                    target.FillComputed(record)
                    target.AddRecord(record)
                Else
                    AddRow(target, g, indexes, values)
                End If
            Next
            ctx.AddMessage(0, target.Records.Count & " features written to " & PathOf(target))
            Return Finish(target)
        End Function

        ' ---- Make Feature Layer ----

        Private Function RunMakeFeatureLayer(p As Management.MakeFeatureLayer, ctx As GpContext) As Object
            Dim input = SingleInput(p.in_features, "Input Features", ctx)
            Dim fc = Features(input, "Input Features")
            Dim name = Text(p.out_layer)
            If String.IsNullOrEmpty(name) Then Throw New GpToolException("ERROR 000735: Output Layer: Value is required")
            Dim definition = String.Join(" AND ", {input.Definition, Text(p.where_clause)}.Where(Function(x) Not String.IsNullOrEmpty(x)).Select(Function(x) "(" & x & ")"))
            If Not String.IsNullOrEmpty(definition) Then fc.ParseWhere(definition)
            SyncLock Layers
                If Layers.ContainsKey(name) AndAlso Not ctx.OverwriteOutput Then Throw New GpToolException("ERROR 000725: Output Layer: Dataset " & name & " already exists.")
                Layers(name) = New ESRI.ArcGIS.Carto.FeatureLayerClass With {.FeatureClass = fc, .Name = name, .Visible = True, .Valid = True, .Selectable = True,
                                                                            .DefinitionExpression = If(definition.Length = 0, Nothing, definition)}
            End SyncLock
            Return name
        End Function

        ' ---- Add / Remove Spatial Index ----

        ''' <summary>AddSpatialIndex (tool given) or RemoveSpatialIndex (Nothing): the index on the shape field.</summary>
        Private Function RunSpatialIndex(inFeatures As Object, add As Management.AddSpatialIndex, ctx As GpContext) As Object
            Dim input = SingleInput(inFeatures, "Input Features", ctx)
            Dim fc = Features(input, "Input Features")
            Dim shapeName = fc.ShapeFieldName
            Dim existing = fc.IndexList.Where(Function(x) x.Fields IsNot Nothing AndAlso x.Fields.FindField(shapeName) >= 0).ToList()
            If add Is Nothing AndAlso existing.Count = 0 Then ctx.AddMessage(1, "WARNING 000584: " & PathOf(fc) & " does not have a spatial index")
            For Each index In existing
                fc.DeleteIndex(index)
            Next
            If add IsNot Nothing Then
                Dim fields As New FieldsClass()
                fields.AddField(fc.FieldsObj.Field(fc.ShapeIndex))
                fc.AddIndex(New IndexClass With {.Name = "FDO_" & shapeName, .Fields = fields})
                Dim def = TryCast(fc.FieldsObj.Field(fc.ShapeIndex).GeometryDef, GeometryDefClass)
                If def IsNot Nothing Then
                    ' Only the number of positive grid sizes is kept, as GridCount with a minimum
                    ' of 1. The sizes themselves are not stored, unlike the real tool, which sets
                    ' each spatial grid to the size given.
                    Dim grids = {add.spatial_grid_1, add.spatial_grid_2, add.spatial_grid_3}.Select(Function(v) Distance(v, Nothing)).ToList()
                    def.GridCount = Math.Max(1, grids.Where(Function(v) Not Double.IsNaN(v) AndAlso v > 0).Count())
                End If
            End If
            Return Finish(fc)
        End Function

        ' ---- Check Geometry ----

        Private Function RunCheckGeometry(p As Management.CheckGeometry, ctx As GpContext) As Object
            Dim inputs = GpSupportInputs(p.in_features, ctx)
            Dim out = Output(p.out_table, "Output Table", ctx)
            Dim list As New FieldList(out.Workspace)
            list.Add(NewField("CLASS", esriFieldType.esriFieldTypeString, 256))
            list.Add(NewField("FEATURE_ID", esriFieldType.esriFieldTypeInteger))
            list.Add(NewField("PROBLEM", esriFieldType.esriFieldTypeString, 256))
            Dim indexes As Integer() = Nothing
            Dim table = CreateTable(out, list, indexes)
            For Each source As GpInput In inputs
                Dim className = PathOf(source.Table)
                For k = 0 To source.Oids.Count - 1
                    ctx.Step(k, source.Oids.Count)
                    Dim problem = ProblemOf(source.Shape(source.Oids(k)))
                    If problem IsNot Nothing Then AddRow(table, Nothing, indexes, {className, source.Oids(k), problem})
                Next
            Next
            ctx.AddMessage(If(table.Records.Count > 0, 1, 0), table.Records.Count & " problems found")
            Return Finish(table)
        End Function

        ''' <summary>The problem CheckGeometry reports for a shape, or Nothing.</summary>
        Private Function ProblemOf(g As NtsGeometry) As String
            ' Only five problem texts come out here. Every invalidity that IsValidOp finds other
            ' than an unclosed ring, too few points or a bad coordinate is reported as self
            ' intersections. The real tool tells more kinds of problem apart, such as ring order
            ' and segment orientation.
            If g Is Nothing OrElse g.IsEmpty Then Return "null geometry"
            Dim op As New NetTopologySuite.Operation.Valid.IsValidOp(g)
            If op.IsValid Then Return Nothing
            Select Case op.ValidationError.ErrorType
                Case NetTopologySuite.Operation.Valid.TopologyValidationErrors.RingNotClosed : Return "unclosed rings"
                Case NetTopologySuite.Operation.Valid.TopologyValidationErrors.TooFewPoints : Return "empty parts"
                Case NetTopologySuite.Operation.Valid.TopologyValidationErrors.InvalidCoordinate : Return "bad envelope"
                Case Else : Return "self intersections"
            End Select
        End Function

        ' ---- Copy Raster ----

        ''' <summary>A raster kept as files is copied as files: the file (with the files beside it of the same name), or the
        ''' folder of a grid.</summary>
        Private Function RunCopyRaster(p As Management.CopyRaster, ctx As GpContext) As Object
            Dim source = Text(If(TryCast(p.in_raster, IDataset) IsNot Nothing, PathOfDataset(DirectCast(p.in_raster, IDataset)), p.in_raster))
            Dim target = Text(p.out_rasterdataset)
            If String.IsNullOrEmpty(source) Then Throw New GpToolException("ERROR 000735: Input Raster: Value is required")
            If String.IsNullOrEmpty(target) Then Throw New GpToolException("ERROR 000735: Output Raster Dataset: Value is required")
            source = GdbWorkspace.NormalizePath(source)
            target = GdbWorkspace.NormalizePath(target)
            ' The raster is copied file by file, byte for byte, and no format conversion is done.
            ' A target whose extension differs from the source therefore keeps the source's
            ' contents, whereas the real Copy Raster writes the format the output name asks for.
            If Directory.Exists(source) Then
                If Directory.Exists(target) Then
                    If Not ctx.OverwriteOutput Then Throw New GpToolException("ERROR 000725: Output Raster Dataset: Dataset " & target & " already exists.")
                    Directory.Delete(target, True)
                End If
                CopyFolder(source, target, ctx)
                Return target
            End If
            If Not File.Exists(source) Then Throw New GpToolException("ERROR 000865: Input Raster: " & source & " does not exist.")
            ' A target without an extension takes the source's extension here. The real tool
            ' writes an Esri Grid for such a name in a folder.
            If Not Path.HasExtension(target) Then target &= Path.GetExtension(source)
            If File.Exists(target) AndAlso Not ctx.OverwriteOutput Then Throw New GpToolException("ERROR 000725: Output Raster Dataset: Dataset " & target & " already exists.")
            Dim folder = Path.GetDirectoryName(target)
            If Not Directory.Exists(folder) Then Throw New GpToolException("ERROR 000733: Output Raster Dataset: The workspace " & folder & " does not exist")
            Dim sourceBase = Path.Combine(Path.GetDirectoryName(source), Path.GetFileNameWithoutExtension(source))
            Dim targetBase = Path.Combine(folder, Path.GetFileNameWithoutExtension(target))
            File.Copy(source, target, True)
            For Each beside In Directory.GetFiles(Path.GetDirectoryName(source), Path.GetFileNameWithoutExtension(source) & ".*")
                If String.Equals(beside, source, StringComparison.OrdinalIgnoreCase) Then Continue For
                ctx.CheckCancel()
                File.Copy(beside, targetBase & beside.Substring(sourceBase.Length), True)
            Next
            ctx.Step(1, 1)
            Return target
        End Function

        Private Function PathOfDataset(d As IDataset) As String
            If TypeOf d Is GdbTable Then Return PathOf(DirectCast(d, GdbTable))
            Return Path.Combine(d.Workspace.PathName, d.Name)
        End Function

        Private Sub CopyFolder(source As String, target As String, ctx As GpContext)
            Directory.CreateDirectory(target)
            For Each f In Directory.GetFiles(source)
                ctx.CheckCancel()
                File.Copy(f, Path.Combine(target, Path.GetFileName(f)), True)
            Next
            For Each d In Directory.GetDirectories(source)
                CopyFolder(d, Path.Combine(target, Path.GetFileName(d)), ctx)
            Next
        End Sub
    End Module
End Namespace
