' Plain stand-in for ESRI ArcObjects: what the stand-in geoprocessing tools share (a tool run, inputs, outputs, internal layers).
Imports System.Globalization
Imports System.IO
Imports NetTopologySuite.Geometries
Imports NtsGeometry = NetTopologySuite.Geometries.Geometry

Namespace ArcObjectsStandIn
    ''' <summary>A tool failure: the message is the tool's error message.</summary>
    Friend Class GpToolException
        Inherits Exception
        Friend Sub New(message As String)
            MyBase.New(message)
        End Sub
    End Class

    ''' <summary>The run was cancelled through its cancel tracker.</summary>
    Friend Class GpCancelledException
        Inherits Exception
        Friend Sub New()
            MyBase.New("Cancelled function")
        End Sub
    End Class

    ''' <summary>One tool run: the geoprocessor's settings, its messages and progress.</summary>
    Friend Class GpContext
        Friend Environment As Dictionary(Of String, Object)
        Friend OverwriteOutput As Boolean
        Friend TrackCancel As ITrackCancel
        Friend ReadOnly Messages As New List(Of KeyValuePair(Of Integer, String))
        Friend Progress As Action(Of Integer)
        Private _lastPercent As Integer = -1

        Friend Sub AddMessage(severity As Integer, text As String)
            Messages.Add(New KeyValuePair(Of Integer, String)(severity, text))
        End Sub

        Friend Sub CheckCancel()
            If TrackCancel IsNot Nothing AndAlso Not TrackCancel.Continue() Then Throw New GpCancelledException()
        End Sub

        ''' <summary>Reports done of total steps (as a percentage, when it changes) and stops a cancelled run.</summary>
        Friend Sub [Step](done As Integer, total As Integer)
            CheckCancel()
            Dim percent = If(total <= 0, 100, CInt(Math.Min(100, done * 100L \ total)))
            If percent <> _lastPercent Then
                _lastPercent = percent
                Progress?.Invoke(percent)
            End If
        End Sub

        Friend Function EnvironmentText(name As String) As String
            Dim v As Object = Nothing
            If Environment Is Nothing OrElse Not Environment.TryGetValue(name, v) OrElse v Is Nothing Then Return Nothing
            Return Convert.ToString(v, CultureInfo.InvariantCulture)
        End Function
    End Class

    ''' <summary>An input of a tool: a feature class (or table) and the rows the tool works on (a layer's selection and
    ''' definition query are honoured).</summary>
    Friend Class GpInput
        Friend Table As GdbTable
        Friend Oids As List(Of Integer)
        ''' <summary>The definition query of the layer it came from.</summary>
        Friend Definition As String

        Friend ReadOnly Property FeatureClass As GdbFeatureClass
            Get
                Return TryCast(Table, GdbFeatureClass)
            End Get
        End Property

        Friend ReadOnly Property Name As String
            Get
                Return Table.TableName
            End Get
        End Property

        Friend Function Shape(oid As Integer) As NtsGeometry
            Return TryCast(Table.Records(oid)(FeatureClass.ShapeIndex), NtsGeometry)
        End Function

        Friend Function Value(oid As Integer, index As Integer) As Object
            Return Table.Records(oid)(index)
        End Function

        ''' <summary>0 points, 1 lines, 2 areas.</summary>
        Friend ReadOnly Property Dimension As Integer
            Get
                Return Gp.DimensionOf(FeatureClass.ShapeType)
            End Get
        End Property
    End Class

    ''' <summary>Where a tool writes its output: a workspace, a name in it and the feature dataset (if any).</summary>
    Friend Class GpOutput
        Friend Workspace As GdbWorkspace
        Friend Name As String
        Friend Dataset As GdbFeatureDataset
        Friend Path As String
    End Class

    ''' <summary>The helpers of the stand-in tools.</summary>
    Friend Module Gp
        ''' <summary>The layers MakeFeatureLayer made, by name (the geoprocessor's internal layers).</summary>
        Friend ReadOnly Layers As New Dictionary(Of String, ESRI.ArcGIS.Carto.IFeatureLayer)(StringComparer.OrdinalIgnoreCase)

        Friend Function DimensionOf(type As esriGeometryType) As Integer
            Select Case type
                Case esriGeometryType.esriGeometryPoint, esriGeometryType.esriGeometryMultipoint : Return 0
                Case esriGeometryType.esriGeometryPolygon, esriGeometryType.esriGeometryEnvelope : Return 2
                Case Else : Return 1
            End Select
        End Function

        Friend Function Text(value As Object) As String
            If value Is Nothing OrElse TypeOf value Is DBNull Then Return Nothing
            Return Convert.ToString(value, CultureInfo.InvariantCulture).Trim()
        End Function

        ''' <summary>The value of a keyword parameter in upper case, or the default when it is not set.</summary>
        Friend Function Keyword(value As Object, defaultValue As String) As String
            Dim s = Text(value)
            If String.IsNullOrEmpty(s) OrElse s = "#" Then Return defaultValue
            Return s.ToUpperInvariant()
        End Function

        ''' <summary>The catalog path of a table: workspace, feature dataset, name (a shapefile with .shp).</summary>
        Friend Function PathOf(t As GdbTable) As String
            Dim ws = t.WorkspaceObj
            If ws Is Nothing Then Return t.TableName
            Dim fc = TryCast(t, GdbFeatureClass)
            Dim folder = If(fc IsNot Nothing AndAlso fc.Dataset IsNot Nothing, IO.Path.Combine(ws.PathValue, fc.Dataset.DatasetName), ws.PathValue)
            Return IO.Path.Combine(folder, t.TableName & If(ws.Kind = GdbKind.Shapefile AndAlso fc IsNot Nothing, ".shp", ""))
        End Function

        ''' <summary>The values of a multivalue parameter: "a;b", "a #;b #", "'C:\x y\a.shp' 1;b".</summary>
        Friend Function SplitValues(value As String) As List(Of String)
            Dim result As New List(Of String)
            For Each part In value.Split(";"c)
                Dim s = part.Trim()
                If s.Length = 0 Then Continue For
                If s.StartsWith("'") OrElse s.StartsWith("""") Then
                    Dim close = s.IndexOf(s(0), 1)
                    If close > 0 Then s = s.Substring(1, close - 1)
                Else
                    Dim space = s.LastIndexOf(" "c)
                    If space > 0 Then
                        Dim tail = s.Substring(space + 1)
                        Dim n As Double
                        If tail = "#" OrElse Double.TryParse(tail, NumberStyles.Float, CultureInfo.InvariantCulture, n) Then s = s.Substring(0, space).Trim()
                    End If
                End If
                If s.Length > 0 Then result.Add(s)
            Next
            Return result
        End Function

        ''' <summary>The inputs a parameter names (a feature class, a layer, a path, a layer name, or several of them).</summary>
        Friend Function Inputs(value As Object, parameter As String, ctx As GpContext) As List(Of GpInput)
            Dim result As New List(Of GpInput)
            If TypeOf value Is String Then
                For Each s In SplitValues(DirectCast(value, String))
                    result.Add(Input(s, parameter, ctx))
                Next
            ElseIf value IsNot Nothing Then
                result.Add(Input(value, parameter, ctx))
            End If
            If result.Count = 0 Then Throw New GpToolException("ERROR 000735: " & parameter & ": Value is required")
            Return result
        End Function

        Friend Function SingleInput(value As Object, parameter As String, ctx As GpContext) As GpInput
            Dim all = Inputs(value, parameter, ctx)
            If all.Count > 1 Then Throw New GpToolException("ERROR 000800: " & parameter & ": The value is not a member of a single dataset")
            Return all(0)
        End Function

        Private Function Input(value As Object, parameter As String, ctx As GpContext) As GpInput
            Dim layer = TryCast(value, ESRI.ArcGIS.Carto.IFeatureLayer)
            Dim table As GdbTable = Nothing
            If TypeOf value Is String Then
                Dim s = DirectCast(value, String)
                SyncLock Layers
                    Layers.TryGetValue(s, layer)
                End SyncLock
                If layer Is Nothing Then table = FindTable(s, ctx)
                If layer Is Nothing AndAlso table Is Nothing Then
                    Throw New GpToolException("ERROR 000732: " & parameter & ": Dataset " & s & " does not exist or is not supported")
                End If
            ElseIf layer Is Nothing Then
                table = TryCast(value, GdbTable)
            End If
            If layer IsNot Nothing Then table = TryCast(layer.FeatureClass, GdbTable)
            If table Is Nothing Then
                Throw New GpToolException("ERROR 000732: " & parameter & ": Dataset " & Convert.ToString(If(TryCast(value, ESRI.ArcGIS.Carto.ILayer)?.Name, value)) & " does not exist or is not supported")
            End If
            Dim definition = TryCast(layer, ESRI.ArcGIS.Carto.IFeatureLayerDefinition)?.DefinitionExpression
            Dim result As New GpInput With {.Table = table, .Definition = definition}
            Dim filter As IQueryFilter = If(String.IsNullOrEmpty(definition), Nothing, New QueryFilterClass With {.WhereClause = definition})
            Dim selection = TryCast(layer, ESRI.ArcGIS.Carto.IFeatureSelection)?.SelectionSet
            If selection IsNot Nothing AndAlso selection.Count > 0 Then
                result.Oids = table.Matching(filter, IdsOf(selection))
            Else
                result.Oids = table.Matching(filter)
            End If
            Return result
        End Function

        Friend Function IdsOf(selection As ISelectionSet) As List(Of Integer)
            Dim own = TryCast(selection, GdbSelectionSet)
            If own IsNot Nothing Then Return own.Ids.ToList()
            Dim result As New List(Of Integer)
            Dim e = selection.IDs
            Dim id = e.Next()
            While id >= 0
                result.Add(id)
                id = e.Next()
            End While
            Return result
        End Function

        ''' <summary>The table at a catalog path, or at a name in the "workspace" environment.</summary>
        Friend Function FindTable(path As String, ctx As GpContext) As GdbTable
            Dim t = GdbWorkspace.FindDataset(path)
            If t Is Nothing AndAlso ctx IsNot Nothing AndAlso Not IsQualified(path) Then
                Dim ws = ctx.EnvironmentText("workspace")
                If Not String.IsNullOrEmpty(ws) Then t = GdbWorkspace.FindDataset(IO.Path.Combine(ws, path))
            End If
            Return t
        End Function

        Private Function IsQualified(path As String) As Boolean
            Return path.Contains("\") OrElse path.Contains("/")
        End Function

        Private Function OpenWorkspace(path As String) As GdbWorkspace
            If path.StartsWith("in_memory", StringComparison.OrdinalIgnoreCase) Then Return GdbWorkspace.Find(path)
            Return GdbWorkspace.OpenAny(path)
        End Function

        ''' <summary>Where an output path points: a workspace (or a feature dataset in one) and a new name. An existing
        ''' dataset is deleted when the geoprocessor overwrites outputs, else the tool fails.</summary>
        Friend Function Output(value As Object, parameter As String, ctx As GpContext) As GpOutput
            Dim s = Text(value)
            If String.IsNullOrEmpty(s) Then Throw New GpToolException("ERROR 000735: " & parameter & ": Value is required")
            If Not IsQualified(s) Then
                Dim envWs = ctx.EnvironmentText("workspace")
                If Not String.IsNullOrEmpty(envWs) Then s = IO.Path.Combine(envWs, s)
            End If
            Dim p = s.Replace("/"c, "\"c).TrimEnd("\"c)
            Dim cut = p.LastIndexOf("\"c)
            If cut <= 0 Then Throw New GpToolException("ERROR 000354: " & parameter & ": The name contains invalid characters")
            Dim result As New GpOutput With {.Name = p.Substring(cut + 1), .Path = s}
            result.Workspace = OpenWorkspace(p.Substring(0, cut))
            If result.Workspace Is Nothing Then
                Dim up = p.LastIndexOf("\"c, cut - 1)
                If up > 0 Then
                    Dim ws = OpenWorkspace(p.Substring(0, up))
                    Dim datasetName = p.Substring(up + 1, cut - up - 1)
                    If ws IsNot Nothing AndAlso ws.Kind <> GdbKind.Shapefile Then
                        result.Dataset = ws.FeatureDatasets.FirstOrDefault(Function(d) String.Equals(d.DatasetName, datasetName, StringComparison.OrdinalIgnoreCase))
                        If result.Dataset IsNot Nothing Then result.Workspace = ws
                    End If
                End If
            End If
            If result.Workspace Is Nothing Then
                Throw New GpToolException("ERROR 000733: " & parameter & ": The workspace of " & s & " does not exist")
            End If
            Dim shapefile = result.Workspace.Kind = GdbKind.Shapefile
            If shapefile AndAlso (result.Name.EndsWith(".shp", StringComparison.OrdinalIgnoreCase) OrElse result.Name.EndsWith(".dbf", StringComparison.OrdinalIgnoreCase)) Then
                result.Name = result.Name.Substring(0, result.Name.Length - 4)
            End If
            If result.Name.Length = 0 OrElse result.Name.IndexOfAny({" "c, "-"c, "."c, "*"c, "?"c}) >= 0 OrElse (Not shapefile AndAlso Char.IsDigit(result.Name(0))) Then
                Throw New GpToolException("ERROR 000354: " & parameter & ": The name contains invalid characters")
            End If
            Dim existing = result.Workspace.FindTable(result.Name)
            If existing IsNot Nothing Then
                If Not ctx.OverwriteOutput Then Throw New GpToolException("ERROR 000725: " & parameter & ": Dataset " & s & " already exists.")
                existing.Delete()
            End If
            Return result
        End Function

        ''' <summary>A copy of an input's field for an output (nullable and editable, its domain carried into a geodatabase).</summary>
        Friend Function OutputField(f As IField, ws As GdbWorkspace) As FieldClass
            Dim c = GdbTable.CopyField(f)
            c.Editable = True
            c.IsNullable = True
            If c.Domain IsNot Nothing Then
                If ws.Kind = GdbKind.Shapefile OrElse ws.Kind = GdbKind.InMemory Then
                    c.Domain = Nothing
                Else
                    Dim own = ws.DomainByName(c.Domain.Name)
                    If own Is Nothing Then
                        own = If(TypeOf c.Domain Is IClone, DirectCast(DirectCast(c.Domain, IClone).Clone(), IDomain), c.Domain)
                        ws.AddDomain(own)
                    End If
                    c.Domain = own
                End If
            End If
            Return c
        End Function

        Friend Function NewField(name As String, type As esriFieldType, Optional length As Integer = 0) As FieldClass
            Return New FieldClass With {.Name = name, .AliasName = name, .Type = type,
                                        .Length = If(length > 0, length, If(type = esriFieldType.esriFieldTypeString, 255, If(type = esriFieldType.esriFieldTypeDouble, 8, 4)))}
        End Function

        ''' <summary>The indexes of an input's own attribute fields (not its object id, shape, or computed length and area).</summary>
        Friend Function AttributeIndexes(t As GdbTable) As List(Of Integer)
            Dim fc = TryCast(t, GdbFeatureClass)
            Dim result As New List(Of Integer)
            For i = 0 To t.FieldsObj.FieldCount - 1
                Select Case t.FieldsObj.Field(i).Type
                    Case esriFieldType.esriFieldTypeOID, esriFieldType.esriFieldTypeGeometry, esriFieldType.esriFieldTypeBlob, esriFieldType.esriFieldTypeRaster
                        Continue For
                End Select
                If fc IsNot Nothing AndAlso (i = fc.LengthIndex OrElse i = fc.AreaIndex) Then Continue For
                result.Add(i)
            Next
            Return result
        End Function

        ''' <summary>The fields of an output being built: names made unique as the tools do (NAME, NAME_1, ...; shapefiles
        ''' cut names to ten characters as their dBASE table does).</summary>
        Friend Class FieldList
            Friend ReadOnly Fields As New List(Of FieldClass)
            Private ReadOnly _used As New HashSet(Of String)(StringComparer.OrdinalIgnoreCase)
            Private ReadOnly _shapefile As Boolean

            Friend Sub New(ws As GdbWorkspace)
                _shapefile = ws.Kind = GdbKind.Shapefile
                For Each reserved In If(_shapefile, {"FID", "Shape"}, {"OBJECTID", "Shape", "Shape_Length", "Shape_Area"})
                    _used.Add(reserved)
                Next
            End Sub

            ''' <summary>Adds the field under a free name; returns its place in the list.</summary>
            Friend Function Add(f As FieldClass) As Integer
                Dim name = f.Name
                If _shapefile AndAlso name.Length > 10 Then name = name.Substring(0, 10)
                Dim n = 1
                Dim baseName = name
                While Not _used.Add(name)
                    name = If(_shapefile, baseName.Substring(0, Math.Min(baseName.Length, 8)), baseName) & "_" & n
                    n += 1
                End While
                f.Name = name
                If String.IsNullOrEmpty(f.AliasName) OrElse _shapefile Then f.AliasName = name
                Fields.Add(f)
                Return Fields.Count - 1
            End Function
        End Class

        ''' <summary>Creates the output feature class: object id, Shape, the fields given (and Shape_Length, Shape_Area in a
        ''' geodatabase). Returns it with the indexes of the fields given in it.</summary>
        Friend Function CreateFeatureClass(o As GpOutput, shapeType As esriGeometryType, sr As ISpatialReference, hasZ As Boolean,
                                           list As FieldList, ByRef indexes As Integer()) As GdbFeatureClass
            Dim fields As New FieldsClass()
            fields.AddField(New FieldClass With {.Name = "Shape", .AliasName = "Shape", .Type = esriFieldType.esriFieldTypeGeometry,
                                                 .GeometryDef = New GeometryDefClass With {.GeometryType = shapeType, .SpatialReference = sr, .HasZ = hasZ, .GridCount = 1}})
            For Each f In list.Fields
                fields.AddField(f)
            Next
            Dim fc = DirectCast(o.Workspace.AddTable(o.Name, fields, "Shape", esriFeatureType.esriFTSimple, o.Dataset), GdbFeatureClass)
            If o.Workspace.Kind <> GdbKind.Shapefile Then
                ' a geodatabase feature class the tools write has a spatial index
                Dim shapeIndexes As New FieldsClass()
                shapeIndexes.AddField(fc.FieldsObj.Field(fc.ShapeIndex))
                fc.IndexList.Add(New IndexClass With {.Name = "FDO_Shape", .Fields = shapeIndexes})
            End If
            indexes = list.Fields.Select(Function(f) fc.FieldsObj.FindField(f.Name)).ToArray()
            Return fc
        End Function

        Friend Function CreateTable(o As GpOutput, list As FieldList, ByRef indexes As Integer()) As GdbTable
            Dim fields As New FieldsClass()
            For Each f In list.Fields
                fields.AddField(f)
            Next
            Dim t = o.Workspace.AddTable(o.Name, fields, Nothing, 0, o.Dataset)
            indexes = list.Fields.Select(Function(f) t.FieldsObj.FindField(f.Name)).ToArray()
            Return t
        End Function

        ''' <summary>Adds a row; values(k) goes to the field at indexes(k). A feature whose shape has no part of the class's
        ''' kind is left out (False).</summary>
        Friend Function AddRow(t As GdbTable, shape As NtsGeometry, indexes As Integer(), values As Object()) As Boolean
            Dim record = t.DefaultRecord()
            Dim fc = TryCast(t, GdbFeatureClass)
            If fc IsNot Nothing Then
                Dim g = Fit(shape, fc.ShapeType)
                If g Is Nothing Then Return False
                record(fc.ShapeIndex) = g
            End If
            For k = 0 To indexes.Length - 1
                record(indexes(k)) = t.ConvertValue(indexes(k), values(k))
            Next
            t.FillComputed(record)
            t.AddRecord(record)
            Return True
        End Function

        ''' <summary>The parts of a geometry that fit a class of the type, as one geometry; Nothing when none.</summary>
        Friend Function Fit(g As NtsGeometry, type As esriGeometryType) As NtsGeometry
            If g Is Nothing OrElse g.IsEmpty Then Return Nothing
            Dim r As NtsGeometry
            Select Case type
                Case esriGeometryType.esriGeometryPoint
                    Dim pts = NtsBridge.PartsOfDimension(g, Dimension.Point)
                    If pts.IsEmpty Then Return Nothing
                    Return pts.GetGeometryN(0)
                Case esriGeometryType.esriGeometryMultipoint
                    r = NtsBridge.PartsOfDimension(g, Dimension.Point)
                Case esriGeometryType.esriGeometryPolygon
                    r = NtsBridge.PartsOfDimension(g, Dimension.Surface)
                    If r.NumGeometries > 1 Then r = GeometryOps.UnionAll(r)
                Case Else
                    r = GeometryOps.MergeLines(NtsBridge.PartsOfDimension(g, Dimension.Curve))
            End Select
            If r.IsEmpty Then Return Nothing
            If r.NumGeometries = 1 AndAlso type <> esriGeometryType.esriGeometryMultipoint Then Return r.GetGeometryN(0)
            Return r
        End Function

        ''' <summary>A linear distance ("5 Meters", "5", 5.0) in the units of the spatial reference; NaN when the value is not
        ''' a distance.</summary>
        Friend Function Distance(value As Object, sr As ISpatialReference) As Double
            If value Is Nothing OrElse TypeOf value Is DBNull Then Return Double.NaN
            If TypeOf value Is Double OrElse TypeOf value Is Single OrElse TypeOf value Is Integer OrElse TypeOf value Is Short OrElse TypeOf value Is Long OrElse TypeOf value Is Decimal Then
                Return Convert.ToDouble(value)
            End If
            Dim parts = Convert.ToString(value, CultureInfo.InvariantCulture).Trim().Split({" "c}, StringSplitOptions.RemoveEmptyEntries)
            If parts.Length = 0 OrElse parts.Length > 2 Then Return Double.NaN
            Dim number As Double
            If Not Double.TryParse(parts(0), NumberStyles.Float, CultureInfo.InvariantCulture, number) AndAlso
               Not Double.TryParse(parts(0), NumberStyles.Float, CultureInfo.CurrentCulture, number) Then Return Double.NaN
            If parts.Length = 1 Then Return number
            Dim unit = parts(1).ToUpperInvariant()
            If unit = "UNKNOWN" Then Return number
            Dim meters As Double
            Select Case unit.TrimEnd("S"c)
                Case "METER" : meters = 1
                Case "KILOMETER" : meters = 1000
                Case "CENTIMETER" : meters = 0.01
                Case "MILLIMETER" : meters = 0.001
                Case "DECIMETER" : meters = 0.1
                Case "FEET", "FOOT" : meters = 0.3048
                Case "INCHE", "INCH" : meters = 0.0254
                Case "YARD" : meters = 0.9144
                Case "MILE", "STATUTEMILE" : meters = 1609.344
                Case "NAUTICALMILE" : meters = 1852
                Case "DECIMALDEGREE", "DEGREE" : meters = 111319.49079327357
                Case Else : Return Double.NaN
            End Select
            Dim pcs = TryCast(sr, IProjectedCoordinateSystem)
            If pcs IsNot Nothing AndAlso pcs.CoordinateUnit IsNot Nothing AndAlso pcs.CoordinateUnit.MetersPerUnit > 0 Then Return number * meters / pcs.CoordinateUnit.MetersPerUnit
            If TypeOf sr Is IGeographicCoordinateSystem Then Return number * meters / 111319.49079327357
            Return number * meters
        End Function

        ''' <summary>The XY tolerance a tool uses: its cluster tolerance when given, else the spatial reference's.</summary>
        Friend Function Tolerance(clusterTolerance As Object, sr As ISpatialReference) As Double
            Dim d = Distance(clusterTolerance, sr)
            If Not Double.IsNaN(d) AndAlso d > 0 Then Return d
            Return GeometryOps.ToleranceOf(sr)
        End Function

        Friend Function HasZ(fc As GdbFeatureClass) As Boolean
            Dim def = fc.FieldsObj.Field(fc.ShapeIndex).GeometryDef
            Return def IsNot Nothing AndAlso def.HasZ
        End Function
    End Module
End Namespace
