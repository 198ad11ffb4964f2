' Plain stand-in for ESRI ArcObjects: the plain XML format the stand-in geodatabase keeps its workspaces and schemas in.
Imports System.Globalization
Imports System.IO
Imports System.Xml
Imports System.Xml.Linq
Imports NetTopologySuite.Geometries
Imports NetTopologySuite.IO

Namespace ArcObjectsStandIn
    ''' <summary>Reads and writes workspaces. A file GDB folder holds the marker file "gdb", workspace.xml (domains and
    ''' feature datasets) and one NAME.table.xml per table; a personal GDB file and an exported schema are one document.</summary>
    Public Module GdbXml
        Public Const FileGdbMarker As String = "gdb"
        Private Const WorkspaceFile As String = "workspace.xml"
        Private Const TableSuffix As String = ".table.xml"
        Private ReadOnly Inv As CultureInfo = CultureInfo.InvariantCulture

        Friend Function IsWorkspaceDocument(path As String) As Boolean
            Try
                Using reader = XmlReader.Create(path, New XmlReaderSettings With {.CheckCharacters = False, .DtdProcessing = DtdProcessing.Ignore})
                    reader.MoveToContent()
                    Return reader.LocalName = "Workspace"
                End Using
            Catch ex As Exception
                Return False
            End Try
        End Function

        Private Function TableFile(ws As GdbWorkspace, name As String) As String
            Return Path.Combine(ws.PathValue, name & TableSuffix)
        End Function

        Friend Sub DeleteTableFile(ws As GdbWorkspace, name As String)
            Dim f = TableFile(ws, name)
            If File.Exists(f) Then File.Delete(f)
        End Sub

        ' ---- saving ----

        Friend Sub SaveFileGdb(ws As GdbWorkspace, withWorkspaceFile As Boolean)
            Directory.CreateDirectory(ws.PathValue)
            Dim marker = Path.Combine(ws.PathValue, FileGdbMarker)
            If Not File.Exists(marker) Then File.WriteAllText(marker, "ArcObjects stand-in file geodatabase" & Environment.NewLine)
            If withWorkspaceFile OrElse Not File.Exists(Path.Combine(ws.PathValue, WorkspaceFile)) Then
                WriteDocument(Path.Combine(ws.PathValue, WorkspaceFile), ws, New List(Of GdbTable), False, True)
            End If
            For Each t In ws.Tables.ToList()
                If Not t.Dirty AndAlso File.Exists(TableFile(ws, t.TableName)) Then Continue For
                t.Dirty = False
                Try
                    WriteDocument(TableFile(ws, t.TableName), ws, New List(Of GdbTable) From {t}, True, False)
                Catch
                    t.Dirty = True
                    Throw
                End Try
            Next
        End Sub

        Friend Sub SavePersonalGdb(ws As GdbWorkspace)
            Dim dir = Path.GetDirectoryName(ws.PathValue)
            If Not String.IsNullOrEmpty(dir) Then Directory.CreateDirectory(dir)
            Dim tables = ws.Tables.ToList()
            For Each t In tables
                t.Dirty = False
            Next
            Try
                WriteDocument(ws.PathValue, ws, tables, True, True)
            Catch
                For Each t In tables
                    t.Dirty = True
                Next
                Throw
            End Try
        End Sub

        ''' <summary>Writes the workspace's schema (domains, feature datasets, every table) to one document, without rows.</summary>
        Public Sub ExportSchema(ws As GdbWorkspace, file As String)
            WriteDocument(file, ws, ws.Tables.ToList(), False, True)
        End Sub

        Private Sub WriteDocument(file As String, ws As GdbWorkspace, tables As List(Of GdbTable), withData As Boolean, withHeader As Boolean)
            Dim temp = file & ".tmp"
            Dim settings As New XmlWriterSettings With {.Indent = True, .CheckCharacters = False, .Encoding = New System.Text.UTF8Encoding(False)}
            Using w = XmlWriter.Create(temp, settings)
                w.WriteStartElement("Workspace")
                w.WriteAttributeString("kind", ws.Kind.ToString())
                w.WriteStartElement("WorkspaceDefinition")
                w.WriteElementString("WorkspaceType", ws.Type.ToString())
                If withHeader Then
                    w.WriteStartElement("Domains")
                    For Each d In ws.DomainList
                        WriteDomain(w, d)
                    Next
                    w.WriteEndElement()
                End If
                w.WriteStartElement("DatasetDefinitions")
                If withHeader Then
                    For Each fd In ws.FeatureDatasets
                        w.WriteStartElement("DataElement")
                        w.WriteElementString("DatasetType", "esriDTFeatureDataset")
                        w.WriteElementString("Name", fd.DatasetName)
                        WriteSpatialReference(w, fd.SpatialReferenceValue)
                        w.WriteEndElement()
                    Next
                End If
                For Each t In tables
                    WriteTableDefinition(w, t)
                Next
                w.WriteEndElement()
                w.WriteEndElement()
                If withData Then
                    w.WriteStartElement("WorkspaceData")
                    For Each t In tables
                        WriteTableData(w, t)
                    Next
                    w.WriteEndElement()
                End If
                w.WriteEndElement()
            End Using
            If System.IO.File.Exists(file) Then System.IO.File.Delete(file)
            System.IO.File.Move(temp, file)
        End Sub

        Private Sub WriteDomain(w As XmlWriter, d As IDomain)
            w.WriteStartElement("Domain")
            w.WriteElementString("DomainName", d.Name)
            w.WriteElementString("Description", If(d.Description, ""))
            w.WriteElementString("FieldType", d.FieldType.ToString())
            w.WriteElementString("MergePolicy", d.MergePolicy.ToString())
            w.WriteElementString("SplitPolicy", d.SplitPolicy.ToString())
            Dim coded = TryCast(d, ICodedValueDomain)
            If coded IsNot Nothing Then
                w.WriteStartElement("CodedValues")
                For i = 0 To coded.CodeCount - 1
                    w.WriteStartElement("CodedValue")
                    w.WriteElementString("Name", coded.Name(i))
                    w.WriteElementString("Code", ValueToText(coded.Value(i)))
                    w.WriteEndElement()
                Next
                w.WriteEndElement()
            End If
            w.WriteEndElement()
        End Sub

        Private Sub WriteTableDefinition(w As XmlWriter, t As GdbTable)
            Dim fc = TryCast(t, GdbFeatureClass)
            w.WriteStartElement("DataElement")
            w.WriteElementString("DatasetType", If(fc Is Nothing, "esriDTTable", "esriDTFeatureClass"))
            w.WriteElementString("Name", t.TableName)
            w.WriteElementString("AliasName", If(t.AliasNameValue, ""))
            w.WriteElementString("DSID", t.ClassId.ToString(Inv))
            w.WriteElementString("NextOID", t.NextOid.ToString(Inv))
            If fc IsNot Nothing Then
                w.WriteElementString("FeatureType", fc.FeatureTypeValue.ToString())
                w.WriteElementString("ShapeFieldName", fc.ShapeFieldName)
                If fc.Dataset IsNot Nothing Then w.WriteElementString("FeatureDataset", fc.Dataset.DatasetName)
            End If
            WriteFields(w, t.FieldsObj)
            w.WriteStartElement("Indexes")
            w.WriteStartElement("IndexArray")
            For Each index In t.IndexList
                w.WriteStartElement("Index")
                w.WriteElementString("Name", index.Name)
                w.WriteElementString("IsUnique", If(index.IsUnique, "true", "false"))
                w.WriteElementString("IsAscending", If(index.IsAscending, "true", "false"))
                w.WriteStartElement("Fields")
                w.WriteStartElement("FieldArray")
                For k = 0 To index.Fields.FieldCount - 1
                    w.WriteStartElement("Field")
                    w.WriteElementString("Name", index.Fields.Field(k).Name)
                    w.WriteEndElement()
                Next
                w.WriteEndElement()
                w.WriteEndElement()
                w.WriteEndElement()
            Next
            w.WriteEndElement()
            w.WriteEndElement()
            If fc IsNot Nothing Then
                Dim e = fc.Extent
                w.WriteStartElement("Extent")
                If Not e.IsEmpty Then
                    w.WriteElementString("XMin", e.XMin.ToString("R", Inv))
                    w.WriteElementString("YMin", e.YMin.ToString("R", Inv))
                    w.WriteElementString("XMax", e.XMax.ToString("R", Inv))
                    w.WriteElementString("YMax", e.YMax.ToString("R", Inv))
                End If
                WriteSpatialReference(w, fc.SpatialReferenceValue)
                w.WriteEndElement()
                WriteSpatialReference(w, fc.SpatialReferenceValue)
            End If
            w.WriteEndElement()
        End Sub

        Private Sub WriteFields(w As XmlWriter, fields As IFields)
            w.WriteStartElement("Fields")
            w.WriteStartElement("FieldArray")
            For i = 0 To fields.FieldCount - 1
                WriteField(w, fields.Field(i))
            Next
            w.WriteEndElement()
            w.WriteEndElement()
        End Sub

        Private Sub WriteField(w As XmlWriter, f As IField)
            w.WriteStartElement("Field")
            w.WriteElementString("Name", f.Name)
            w.WriteElementString("Type", f.Type.ToString())
            w.WriteElementString("IsNullable", If(f.IsNullable, "true", "false"))
            w.WriteElementString("Length", f.Length.ToString(Inv))
            w.WriteElementString("Editable", If(f.Editable, "true", "false"))
            w.WriteElementString("AliasName", If(f.AliasName, ""))
            If f.DefaultValue IsNot Nothing AndAlso Not TypeOf f.DefaultValue Is DBNull Then w.WriteElementString("DefaultValue", ValueToText(f.DefaultValue))
            If f.Domain IsNot Nothing Then w.WriteElementString("DomainName", f.Domain.Name)
            If f.GeometryDef IsNot Nothing Then
                w.WriteStartElement("GeometryDef")
                w.WriteElementString("GeometryType", f.GeometryDef.GeometryType.ToString())
                w.WriteElementString("HasM", If(f.GeometryDef.HasM, "true", "false"))
                w.WriteElementString("HasZ", If(f.GeometryDef.HasZ, "true", "false"))
                WriteSpatialReference(w, f.GeometryDef.SpatialReference)
                ' Written as a fixed 0, unlike an ArcObjects geometry definition, which carries
                ' the feature class's spatial index grid sizes.
                w.WriteElementString("GridSize0", "0")
                w.WriteEndElement()
            End If
            w.WriteEndElement()
        End Sub

        Private Sub WriteSpatialReference(w As XmlWriter, sr As ISpatialReference)
            w.WriteStartElement("SpatialReference")
            If sr IsNot Nothing Then
                Try
                    Dim text As String = Nothing, n As Integer
                    Dim gen = TryCast(sr, IESRISpatialReferenceGEN)
                    If gen IsNot Nothing Then gen.ExportToESRISpatialReference(text, n)
                    If Not String.IsNullOrEmpty(text) Then w.WriteElementString("WKT", text)
                    Dim x, y, units As Double
                    sr.GetFalseOriginAndUnits(x, y, units)
                    w.WriteElementString("XOrigin", x.ToString("R", Inv))
                    w.WriteElementString("YOrigin", y.ToString("R", Inv))
                    w.WriteElementString("XYScale", units.ToString("R", Inv))
                    Dim tol = TryCast(sr, ISpatialReferenceTolerance)
                    If tol IsNot Nothing Then w.WriteElementString("XYTolerance", tol.XYTolerance.ToString("R", Inv))
                    If sr.FactoryCode > 0 Then w.WriteElementString("WKID", sr.FactoryCode.ToString(Inv))
                Catch ex As Exception
                End Try
            End If
            w.WriteEndElement()
        End Sub

        Private Sub WriteTableData(w As XmlWriter, t As GdbTable)
            Dim fc = TryCast(t, GdbFeatureClass)
            Dim hasZ = fc IsNot Nothing AndAlso fc.FieldsObj.Field(fc.ShapeIndex).GeometryDef IsNot Nothing AndAlso fc.FieldsObj.Field(fc.ShapeIndex).GeometryDef.HasZ
            Dim writer As New WKTWriter(If(hasZ, 3, 2))
            w.WriteStartElement("DatasetData")
            w.WriteElementString("DatasetName", t.TableName)
            w.WriteStartElement("Data")
            w.WriteStartElement("Records")
            For Each kv In t.Records.ToArray()
                w.WriteStartElement("Record")
                w.WriteAttributeString("oid", kv.Key.ToString(Inv))
                WriteValues(w, kv.Value, writer)
                w.WriteEndElement()
            Next
            w.WriteEndElement()
            w.WriteEndElement()
            w.WriteEndElement()
        End Sub

        ''' <summary>A record's values, one V element each; a shape as its WKT.</summary>
        Private Sub WriteValues(w As XmlWriter, values As Object(), writer As WKTWriter)
            For i = 0 To values.Length - 1
                w.WriteStartElement("V")
                Dim v = values(i)
                If TypeOf v Is ESRI.ArcGIS.Geometry.IGeometry Then v = NtsBridge.ToNts(DirectCast(v, ESRI.ArcGIS.Geometry.IGeometry))
                If v Is Nothing OrElse TypeOf v Is DBNull Then
                    w.WriteAttributeString("null", "1")
                ElseIf TypeOf v Is Geometry Then
                    w.WriteString(writer.Write(DirectCast(v, Geometry)))
                Else
                    w.WriteString(ValueToText(v))
                End If
                w.WriteEndElement()
            Next
        End Sub

        ''' <summary>An object as the XML serializer writes it: a record set as its fields and records, a dataset's data
        ''' element as the dataset's definition.</summary>
        Friend Function Serialize(obj As Object) As String
            Dim text As New StringWriter(Inv)
            Using w = XmlWriter.Create(text, New XmlWriterSettings With {.Indent = True, .CheckCharacters = False, .OmitXmlDeclaration = True})
                Dim recordSet = TryCast(obj, RecordSetClass)
                If recordSet Is Nothing Then
                    WriteTableDefinition(w, DirectCast(DirectCast(obj, GdbDataElement).Dataset, GdbTable))
                Else
                    w.WriteStartElement("RecordSet")
                    WriteFields(w, recordSet.Fields)
                    w.WriteStartElement("Records")
                    Dim writer As New WKTWriter(3)
                    For Each values In recordSet.Records
                        w.WriteStartElement("Record")
                        WriteValues(w, values, writer)
                        w.WriteEndElement()
                    Next
                    w.WriteEndElement()
                    w.WriteEndElement()
                End If
            End Using
            Return text.ToString()
        End Function

        Private Function ValueToText(v As Object) As String
            If TypeOf v Is DateTime Then Return CDate(v).ToString("o", Inv)
            If TypeOf v Is Double Then Return CDbl(v).ToString("R", Inv)
            If TypeOf v Is Single Then Return CSng(v).ToString("R", Inv)
            If TypeOf v Is Byte() Then Return Convert.ToBase64String(DirectCast(v, Byte()))
            If TypeOf v Is IMemoryBlobStreamVariant Then
                Dim bytes As Object = Nothing
                DirectCast(v, IMemoryBlobStreamVariant).ExportToVariant(bytes)
                Return Convert.ToBase64String(If(TryCast(bytes, Byte()), New Byte() {}))
            End If
            Return Convert.ToString(v, Inv)
        End Function

        Private Function TextToValue(text As String, type As esriFieldType) As Object
            Select Case type
                Case esriFieldType.esriFieldTypeSmallInteger : Return Short.Parse(text, Inv)
                Case esriFieldType.esriFieldTypeInteger, esriFieldType.esriFieldTypeOID : Return Integer.Parse(text, Inv)
                Case esriFieldType.esriFieldTypeSingle : Return Single.Parse(text, NumberStyles.Float, Inv)
                Case esriFieldType.esriFieldTypeDouble : Return Double.Parse(text, NumberStyles.Float, Inv)
                Case esriFieldType.esriFieldTypeDate : Return DateTime.Parse(text, Inv, DateTimeStyles.RoundtripKind)
                Case esriFieldType.esriFieldTypeBlob : Return GdbTable.BlobStream(Convert.FromBase64String(text))
                Case Else : Return text
            End Select
        End Function

        ' ---- loading ----

        Private Function LoadXml(file As String) As XElement
            Using reader = XmlReader.Create(file, New XmlReaderSettings With {.CheckCharacters = False, .DtdProcessing = DtdProcessing.Ignore})
                Return XElement.Load(reader)
            End Using
        End Function

        Friend Sub LoadWorkspace(ws As GdbWorkspace)
            If ws.Kind = GdbKind.FileGdb Then
                Dim header = Path.Combine(ws.PathValue, WorkspaceFile)
                If File.Exists(header) Then ReadDocument(LoadXml(header), ws, True, Nothing)
                For Each f In Directory.GetFiles(ws.PathValue, "*" & TableSuffix).OrderBy(Function(x) x, StringComparer.Ordinal)
                    ReadDocument(LoadXml(f), ws, True, Nothing)
                Next
                ' tables in the order they were made
                Dim ordered = ws.Tables.OrderBy(Function(t) t.ClassId).ToList()
                ws.Tables.Clear()
                ws.Tables.AddRange(ordered)
            Else
                ReadDocument(LoadXml(ws.PathValue), ws, True, Nothing)
            End If
            For Each t In ws.Tables
                t.Dirty = False
            Next
        End Sub

        ''' <summary>Adds the document's domains, feature datasets and tables (with their rows when withData) to the workspace;
        ''' names found in the workspace already are skipped, or renamed through the mapping when one is given.</summary>
        Friend Sub ReadDocument(root As XElement, ws As GdbWorkspace, withData As Boolean, rename As Func(Of String, String))
            Dim srCache As New Dictionary(Of String, ISpatialReference)
            Dim definition = root.Element("WorkspaceDefinition")
            If definition Is Nothing Then Return
            Dim domains = definition.Element("Domains")
            If domains IsNot Nothing Then
                For Each d In domains.Elements("Domain")
                    Dim name = CStr(d.Element("DomainName"))
                    If ws.DomainList.Any(Function(x) String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)) Then Continue For
                    ' Every domain read back becomes a coded-value domain, and WriteDomain writes
                    ' no range bounds, so a range domain does not round-trip here as it does in an
                    ' ArcObjects XML workspace document.
                    Dim domain As New CodedValueDomainClass With {.Name = name, .Description = CStr(d.Element("Description")),
                        .FieldType = ParseEnum(Of esriFieldType)(d.Element("FieldType"), esriFieldType.esriFieldTypeString),
                        .MergePolicy = ParseEnum(Of esriMergePolicyType)(d.Element("MergePolicy"), esriMergePolicyType.esriMPTDefaultValue),
                        .SplitPolicy = ParseEnum(Of esriSplitPolicyType)(d.Element("SplitPolicy"), esriSplitPolicyType.esriSPTDefaultValue)}
                    Dim codes = d.Element("CodedValues")
                    If codes IsNot Nothing Then
                        For Each c In codes.Elements("CodedValue")
                            domain.AddCode(TextToValue(CStr(c.Element("Code")), domain.FieldType), CStr(c.Element("Name")))
                        Next
                    End If
                    ws.DomainList.Add(domain)
                Next
            End If
            Dim datasets = definition.Element("DatasetDefinitions")
            If datasets Is Nothing Then Return
            Dim created As New Dictionary(Of String, GdbTable)(StringComparer.OrdinalIgnoreCase)
            For Each de In datasets.Elements("DataElement")
                Dim type = CStr(de.Element("DatasetType"))
                Dim name = CStr(de.Element("Name"))
                If rename IsNot Nothing Then name = rename(name)
                If type = "esriDTFeatureDataset" Then
                    ws.AddFeatureDataset(name, ReadSpatialReference(de.Element("SpatialReference"), srCache))
                    Continue For
                End If
                If ws.FindTable(name) IsNot Nothing Then Continue For
                Dim fields As New FieldsClass()
                Dim fieldArray = de.Element("Fields")?.Element("FieldArray")
                If fieldArray IsNot Nothing Then
                    For Each fe In fieldArray.Elements("Field")
                        fields.AddField(ReadField(fe, ws, srCache))
                    Next
                End If
                Dim dsName = CStr(de.Element("FeatureDataset"))
                Dim ds = If(String.IsNullOrEmpty(dsName), Nothing, ws.FeatureDatasets.FirstOrDefault(Function(x) String.Equals(x.DatasetName, If(rename Is Nothing, dsName, rename(dsName)), StringComparison.OrdinalIgnoreCase)))
                Dim t = ws.AddTable(name, fields, CStr(de.Element("ShapeFieldName")), ParseEnum(Of esriFeatureType)(de.Element("FeatureType"), esriFeatureType.esriFTSimple), ds)
                t.AliasNameValue = CStr(de.Element("AliasName"))
                If rename Is Nothing Then
                    Dim id As Integer
                    If Integer.TryParse(CStr(de.Element("DSID")), NumberStyles.Integer, Inv, id) AndAlso id > 0 Then t.ClassId = id : ws.ClassIdSeen(id)
                End If
                Dim nextOid As Integer
                If withData AndAlso Integer.TryParse(CStr(de.Element("NextOID")), NumberStyles.Integer, Inv, nextOid) Then t.NextOid = nextOid
                t.IndexList.Clear()
                Dim indexArray = de.Element("Indexes")?.Element("IndexArray")
                If indexArray IsNot Nothing Then
                    For Each ie In indexArray.Elements("Index")
                        Dim indexFields As New FieldsClass()
                        For Each fe In ie.Element("Fields").Element("FieldArray").Elements("Field")
                            Dim k = t.FieldsObj.FindField(CStr(fe.Element("Name")))
                            If k >= 0 Then indexFields.AddField(t.FieldsObj.Field(k))
                        Next
                        t.IndexList.Add(New IndexClass With {.Name = CStr(ie.Element("Name")), .IsUnique = CStr(ie.Element("IsUnique")) = "true",
                                                             .IsAscending = CStr(ie.Element("IsAscending")) = "true", .Fields = indexFields})
                    Next
                End If
                created(CStr(de.Element("Name"))) = t
            Next
            Dim data = root.Element("WorkspaceData")
            If Not withData OrElse data Is Nothing Then Return
            For Each dd In data.Elements("DatasetData")
                Dim t As GdbTable = Nothing
                If Not created.TryGetValue(CStr(dd.Element("DatasetName")), t) Then Continue For
                ReadRecords(dd.Element("Data")?.Element("Records"), t, rename Is Nothing)
            Next
        End Sub

        Private Sub ReadRecords(records As XElement, t As GdbTable, keepIds As Boolean)
            If records Is Nothing Then Return
            Dim reader As New WKTReader(NtsBridge.Factory.GeometryServices)
            Dim count = t.FieldsObj.FieldCount
            For Each r In records.Elements("Record")
                Dim values(count - 1) As Object
                Dim i = 0
                For Each v In r.Elements("V")
                    If i >= count Then Exit For
                    If CStr(v.Attribute("null")) = "1" Then
                        values(i) = DBNull.Value
                    ElseIf t.FieldsObj.Field(i).Type = esriFieldType.esriFieldTypeGeometry Then
                        values(i) = reader.Read(v.Value)
                    Else
                        values(i) = TextToValue(v.Value, t.FieldsObj.Field(i).Type)
                    End If
                    i += 1
                Next
                For k = i To count - 1
                    values(k) = DBNull.Value
                Next
                If keepIds Then
                    Dim oid = Integer.Parse(CStr(r.Attribute("oid")), Inv)
                    t.Records(oid) = values
                    If oid >= t.NextOid Then t.NextOid = oid + 1
                Else
                    t.AddRecord(values)
                End If
            Next
        End Sub

        Private Function ReadField(fe As XElement, ws As GdbWorkspace, srCache As Dictionary(Of String, ISpatialReference)) As FieldClass
            Dim f As New FieldClass With {.Name = CStr(fe.Element("Name")), .Type = ParseEnum(Of esriFieldType)(fe.Element("Type"), esriFieldType.esriFieldTypeString),
                                          .IsNullable = CStr(fe.Element("IsNullable")) <> "false", .Editable = CStr(fe.Element("Editable")) <> "false",
                                          .AliasName = CStr(fe.Element("AliasName"))}
            Dim length As Integer
            If Integer.TryParse(CStr(fe.Element("Length")), NumberStyles.Integer, Inv, length) Then f.Length = length
            If String.IsNullOrEmpty(f.AliasName) Then f.AliasName = f.Name
            Dim def = fe.Element("DefaultValue")
            If def IsNot Nothing Then f.DefaultValue = TextToValue(def.Value, f.Type)
            Dim domainName = CStr(fe.Element("DomainName"))
            If Not String.IsNullOrEmpty(domainName) Then f.Domain = ws.DomainByName(domainName)
            Dim g = fe.Element("GeometryDef")
            If g IsNot Nothing Then
                f.GeometryDef = New GeometryDefClass With {.GeometryType = ParseEnum(Of esriGeometryType)(g.Element("GeometryType"), esriGeometryType.esriGeometryNull),
                                                           .HasM = CStr(g.Element("HasM")) = "true", .HasZ = CStr(g.Element("HasZ")) = "true",
                                                           .SpatialReference = ReadSpatialReference(g.Element("SpatialReference"), srCache)}
            End If
            Return f
        End Function

        Private Function ReadSpatialReference(e As XElement, cache As Dictionary(Of String, ISpatialReference)) As ISpatialReference
            If e Is Nothing Then Return Nothing
            Dim wkt = CStr(e.Element("WKT"))
            Dim wkid = CStr(e.Element("WKID"))
            Dim key = wkt & "|" & wkid
            Dim sr As ISpatialReference = Nothing
            If cache.TryGetValue(key, sr) Then Return sr
            Dim factory = TryCast(New SpatialReferenceEnvironmentClass(), ISpatialReferenceFactory2)
            Try
                If Not String.IsNullOrEmpty(wkt) Then
                    Dim n As Integer
                    factory.CreateESRISpatialReference(wkt, sr, n)
                End If
            Catch ex As Exception
                sr = Nothing
            End Try
            Try
                Dim code As Integer
                If sr Is Nothing AndAlso Integer.TryParse(wkid, code) AndAlso code > 0 Then sr = factory.CreateSpatialReference(code)
            Catch ex As Exception
                sr = Nothing
            End Try
            Try
                Dim tol = TryCast(sr, ISpatialReferenceTolerance), t As Double
                If tol IsNot Nothing AndAlso Double.TryParse(CStr(e.Element("XYTolerance")), NumberStyles.Float, Inv, t) AndAlso t > 0 Then tol.XYTolerance = t
            Catch ex As Exception
            End Try
            cache(key) = sr
            Return sr
        End Function

        Private Function ParseEnum(Of T As Structure)(e As XElement, fallback As T) As T
            Dim result As T
            If e IsNot Nothing AndAlso [Enum].TryParse(e.Value, result) Then Return result
            Return fallback
        End Function

        ' ---- schema import ----

        ''' <summary>Adds the schema (and the rows, unless schemaOnly) of a document written by ExportSchema or kept by a
        ''' personal GDB to the workspace, renaming tables through the mapping.</summary>
        Public Sub ImportDocument(file As String, ws As GdbWorkspace, schemaOnly As Boolean, rename As Func(Of String, String))
            ReadDocument(LoadXml(file), ws, Not schemaOnly, rename)
        End Sub

        ''' <summary>The names of the tables and feature datasets a document defines.</summary>
        Public Function DocumentNames(file As String) As List(Of String)
            Dim root = LoadXml(file)
            Return root.Element("WorkspaceDefinition")?.Element("DatasetDefinitions")?.Elements("DataElement").Select(Function(e) CStr(e.Element("Name"))).ToList()
        End Function
    End Module
End Namespace
