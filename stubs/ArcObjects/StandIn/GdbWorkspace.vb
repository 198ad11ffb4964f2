' Plain stand-in for ESRI ArcObjects: a geodatabase workspace kept in memory and written to its path in a plain XML format.
Imports System.IO
Imports System.Threading

Namespace ArcObjectsStandIn
    ''' <summary>What kind of workspace a stand-in workspace is, which decides where and how it is kept.</summary>
    Public Enum GdbKind
        FileGdb
        PersonalGdb
        InMemory
        Shapefile
        ''' <summary>A folder of CAD drawings, read-only; see GdbCad.</summary>
        Cad
    End Enum

    ''' <summary>A workspace: its tables, feature classes, feature datasets and domains, its edit session and operations.
    ''' One workspace per path in the process: opening the same path again gives the same workspace.</summary>
    Public Class GdbWorkspace
        Implements IWorkspace, IWorkspace2, IFeatureWorkspace, IFeatureWorkspaceManage, IWorkspaceEdit, IWorkspaceEdit2,
                   IWorkspaceDomains2, IWorkspaceDomains, IDataset, ISQLSyntax, IWorkspaceDataElements

        Private Shared ReadOnly Registry As New Dictionary(Of String, GdbWorkspace)(StringComparer.OrdinalIgnoreCase)
        Private Shared _inMemoryCount As Integer

        Friend ReadOnly Kind As GdbKind
        Friend ReadOnly Factory As IWorkspaceFactory
        Friend ReadOnly Tables As New List(Of GdbTable)
        Friend ReadOnly FeatureDatasets As New List(Of GdbFeatureDataset)
        Friend ReadOnly DomainList As New List(Of IDomain)
        Private _path As String
        Private _deleted As Boolean
        Private _schemaDirty As Boolean
        Private _nextClassId As Integer = 1
        Private _saveTimer As Timer
        Private ReadOnly _saveLock As New Object
        Private _loading As Boolean
        Private _written As Boolean

        ' edit session: the tables' states at the session's and at the operation's start, taken when a table first changes
        Private _editing As Boolean
        Private _inOperation As Boolean
        Private ReadOnly _sessionStart As New Dictionary(Of GdbTable, GdbTableState)
        Private ReadOnly _operationStart As New Dictionary(Of GdbTable, GdbTableState)

        ''' <summary>Raised while the workspace is being edited, when a new object is stored (before it is written).</summary>
        Public Event ObjectCreated As Action(Of IObject)
        ''' <summary>Raised while the workspace is being edited, when a changed object is stored (before it is written).</summary>
        Public Event ObjectChanged As Action(Of IObject)
        ''' <summary>Raised while the workspace is being edited, when an object is deleted (before it goes).</summary>
        Public Event ObjectDeleted As Action(Of IObject)

        Shared Sub New()
            AddHandler AppDomain.CurrentDomain.ProcessExit, Sub(s, e) FlushAtExit()
            AddHandler AppDomain.CurrentDomain.DomainUnload, Sub(s, e) FlushAtExit()
        End Sub

        Friend Sub New(kind As GdbKind, path As String, factory As IWorkspaceFactory)
            Me.Kind = kind
            _path = path
            Me.Factory = factory
        End Sub

        ' ---- registry, paths, factories ----

        ''' <summary>The path as the registry keys it: full, with the machine's separators and no trailing separator.</summary>
        Friend Shared Function NormalizePath(p As String) As String
            If String.IsNullOrEmpty(p) Then Return If(p, "")
            If p.StartsWith("in_memory", StringComparison.OrdinalIgnoreCase) Then Return p.Replace("/"c, "\"c)
            Dim s = p
            If Path.DirectorySeparatorChar = "/"c Then
                ' as MONO_IOMAP does: backslashes are separators and a drive letter goes
                s = s.Replace("\"c, "/"c)
                If s.Length >= 2 AndAlso s(1) = ":"c AndAlso Char.IsLetter(s(0)) Then s = s.Substring(2)
            End If
            Try
                s = Path.GetFullPath(s)
            Catch ex As Exception
            End Try
            If s.Length > 1 Then s = s.TrimEnd("/"c, "\"c)
            Return s
        End Function

        Private Shared Function Extension(kind As GdbKind) As String
            Select Case kind
                Case GdbKind.FileGdb : Return ".gdb"
                Case GdbKind.PersonalGdb : Return ".mdb"
                Case Else : Return ""
            End Select
        End Function

        ''' <summary>True when the path holds a workspace of the kind (a registered one, or one on disk).</summary>
        Public Shared Function IsWorkspacePath(path As String, kind As GdbKind) As Boolean
            If String.IsNullOrEmpty(path) Then Return False
            Dim key = NormalizePath(path)
            Dim ws = Registered(key)
            If ws IsNot Nothing Then Return ws.Kind = kind
            Select Case kind
                Case GdbKind.FileGdb : Return Directory.Exists(key) AndAlso File.Exists(System.IO.Path.Combine(key, GdbXml.FileGdbMarker))
                Case GdbKind.PersonalGdb : Return File.Exists(key) AndAlso GdbXml.IsWorkspaceDocument(key)
                Case GdbKind.Shapefile : Return Directory.Exists(key)
                Case Else : Return False
            End Select
        End Function

        ''' <summary>Creates a workspace named name in the folder (the kind's extension is added when missing) and keeps it at its path.</summary>
        Public Shared Function Create(parentDirectory As String, name As String, kind As GdbKind, factory As IWorkspaceFactory) As GdbWorkspace
            If kind = GdbKind.InMemory Then
                Dim n = Interlocked.Increment(_inMemoryCount)
                Dim memory As New GdbWorkspace(kind, "in_memory\" & If(String.IsNullOrEmpty(name), "workspace", name) & "_" & n, factory)
                SyncLock Registry
                    Registry(memory._path) = memory
                End SyncLock
                Return memory
            End If
            Dim ext = Extension(kind)
            If ext.Length > 0 AndAlso Not name.EndsWith(ext, StringComparison.OrdinalIgnoreCase) Then name &= ext
            Dim key = NormalizePath(System.IO.Path.Combine(If(parentDirectory, ""), name))
            If IsWorkspacePath(key, kind) AndAlso kind <> GdbKind.Shapefile Then
                Throw New COMException("The workspace already exists: " & key, &H80040352)
            End If
            Dim ws As New GdbWorkspace(kind, key, factory)
            SyncLock Registry
                Registry(key) = ws
            End SyncLock
            ws._schemaDirty = True
            ws.SaveNow()
            Return ws
        End Function

        ''' <summary>Opens the workspace at the path: the one already open in the process, or the one kept on disk.</summary>
        Public Shared Function Open(path As String, kind As GdbKind, factory As IWorkspaceFactory) As GdbWorkspace
            Dim key = NormalizePath(path)
            Dim ws = Registered(key)
            If ws IsNot Nothing Then Return ws
            SyncLock Registry
                If Not IsWorkspacePath(key, kind) Then Throw New COMException("Not a workspace of this kind: " & path, &H80040228)
                ws = New GdbWorkspace(kind, key, factory)
                ws._loading = True
                Try
                    If kind = GdbKind.Shapefile Then
                        GdbShapefile.Load(ws)
                    Else
                        GdbXml.LoadWorkspace(ws)
                    End If
                Finally
                    ws._loading = False
                End Try
                ws._schemaDirty = False
                ws._written = True
                Registry(key) = ws
                Return ws
            End SyncLock
        End Function

        ''' <summary>The workspace open in the process at the path, or Nothing.</summary>
        Public Shared Function Find(path As String) As GdbWorkspace
            Return Registered(NormalizePath(path))
        End Function

        ''' <summary>Opens a workspace at the path whatever its kind: an open one, a file GDB folder, a personal GDB file
        ''' or a folder of shapefiles.</summary>
        Public Shared Function OpenAny(path As String) As GdbWorkspace
            Dim ws = Find(path)
            If ws IsNot Nothing Then Return ws
            If IsWorkspacePath(path, GdbKind.FileGdb) Then Return Open(path, GdbKind.FileGdb, New ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactoryClass())
            If IsWorkspacePath(path, GdbKind.PersonalGdb) Then Return Open(path, GdbKind.PersonalGdb, New ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass())
            If Directory.Exists(NormalizePath(path)) Then Return Open(path, GdbKind.Shapefile, New ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass())
            Return Nothing
        End Function

        ''' <summary>The table or feature class at a full path: a workspace path and a dataset name (as the geoprocessing
        ''' tools write it, e.g. C:\p\Model.gdb\Pipes or C:\shapes\roads.shp), or Nothing.</summary>
        Public Shared Function FindDataset(fullPath As String) As GdbTable
            If String.IsNullOrEmpty(fullPath) Then Return Nothing
            Dim p = fullPath.Replace("/"c, "\"c).TrimEnd("\"c)
            Dim cut = p.LastIndexOf("\"c)
            While cut > 0
                Dim ws = If(Find(p.Substring(0, cut)), If(p.StartsWith("in_memory", StringComparison.OrdinalIgnoreCase), Nothing, OpenAny(p.Substring(0, cut))))
                If ws IsNot Nothing Then
                    Dim name = p.Substring(cut + 1)
                    If ws.Kind = GdbKind.Shapefile AndAlso name.EndsWith(".shp", StringComparison.OrdinalIgnoreCase) Then name = name.Substring(0, name.Length - 4)
                    Return ws.FindTable(name)
                End If
                cut = p.LastIndexOf("\"c, cut - 1)
            End While
            Return Nothing
        End Function

        ''' <summary>Writes every open workspace's pending changes to its path now.</summary>
        Public Shared Sub FlushAll()
            Dim all As List(Of GdbWorkspace)
            SyncLock Registry
                all = Registry.Values.ToList()
            End SyncLock
            For Each ws In all
                ws.SaveNow()
            Next
        End Sub

        Private Shared Sub FlushAtExit()
            Try
                FlushAll()
            Catch ex As Exception
                Console.Error.WriteLine("Stand-in geodatabase: pending changes not written: " & ex.Message)
            End Try
        End Sub

        ''' <summary>Forgets the open workspaces (not their files), so the next open reads them from disk again.</summary>
        Public Shared Sub ForgetAll()
            FlushAll()
            SyncLock Registry
                Registry.Clear()
            End SyncLock
        End Sub

        ' ---- tables ----

        Friend Function FindTable(name As String) As GdbTable
            If String.IsNullOrEmpty(name) Then Return Nothing
            Dim bare = name
            Dim dot = bare.LastIndexOf("."c)
            If dot >= 0 AndAlso Kind <> GdbKind.Shapefile Then bare = bare.Substring(dot + 1)
            For Each t In Tables
                If String.Equals(t.TableName, name, StringComparison.OrdinalIgnoreCase) OrElse String.Equals(t.TableName, bare, StringComparison.OrdinalIgnoreCase) Then Return t
            Next
            Return Nothing
        End Function

        Friend Function NewClassId() As Integer
            _nextClassId += 1
            Return _nextClassId - 1
        End Function

        Friend Sub ClassIdSeen(id As Integer)
            If id >= _nextClassId Then _nextClassId = id + 1
        End Sub

        ''' <summary>Adds a table or feature class with the fields given; a missing object id field is added first, and a
        ''' file or personal geodatabase adds Shape_Length and Shape_Area to line and polygon classes.</summary>
        Friend Function AddTable(name As String, fields As IFields, shapeFieldName As String, featureType As esriFeatureType,
                                 dataset As GdbFeatureDataset) As GdbTable
            If FindTable(name) IsNot Nothing OrElse FeatureDatasets.Any(Function(d) String.Equals(d.DatasetName, name, StringComparison.OrdinalIgnoreCase)) Then
                Throw New COMException("Table or feature class " & name & " already exists.", &H80040352)
            End If
            Dim own As New FieldsClass()
            Dim hasOid = False, shapeIndex = -1
            For i = 0 To fields.FieldCount - 1
                If fields.Field(i) IsNot Nothing AndAlso fields.Field(i).Type = esriFieldType.esriFieldTypeOID Then hasOid = True
            Next
            If Not hasOid Then
                own.AddField(New FieldClass With {.Name = If(Kind = GdbKind.Shapefile, "FID", "OBJECTID"), .AliasName = If(Kind = GdbKind.Shapefile, "FID", "OBJECTID"),
                                                  .Type = esriFieldType.esriFieldTypeOID, .Length = 4, .IsNullable = False, .Editable = False})
            End If
            For i = 0 To fields.FieldCount - 1
                Dim f = fields.Field(i)
                If f Is Nothing Then Continue For
                own.AddField(GdbTable.CopyField(f))
                If f.Type = esriFieldType.esriFieldTypeGeometry AndAlso shapeIndex < 0 Then shapeIndex = own.FieldCount - 1
            Next
            Dim table As GdbTable
            If shapeIndex >= 0 Then
                Dim fc As New GdbFeatureClass(Me, name, own)
                fc.FeatureTypeValue = If(featureType = 0, esriFeatureType.esriFTSimple, featureType)
                Dim geometryType = own.Field(shapeIndex).GeometryDef?.GeometryType
                If (Kind = GdbKind.FileGdb OrElse Kind = GdbKind.PersonalGdb OrElse Kind = GdbKind.InMemory) AndAlso
                   (geometryType = esriGeometryType.esriGeometryPolyline OrElse geometryType = esriGeometryType.esriGeometryPolygon) Then
                    Dim shapeName = own.Field(shapeIndex).Name
                    If own.FindField(shapeName & "_Length") < 0 Then
                        own.AddField(New FieldClass With {.Name = shapeName & "_Length", .AliasName = shapeName & "_Length", .Type = esriFieldType.esriFieldTypeDouble, .Length = 8, .Editable = False})
                    End If
                    If geometryType = esriGeometryType.esriGeometryPolygon AndAlso own.FindField(shapeName & "_Area") < 0 Then
                        own.AddField(New FieldClass With {.Name = shapeName & "_Area", .AliasName = shapeName & "_Area", .Type = esriFieldType.esriFieldTypeDouble, .Length = 8, .Editable = False})
                    End If
                End If
                fc.Dataset = dataset
                table = fc
            Else
                table = New GdbTable(Me, name, own)
            End If
            table.ClassId = NewClassId()
            table.Recompute()
            If table.OidIndex >= 0 Then
                ' every class has an index on its object id
                Dim oidFields As New FieldsClass()
                oidFields.AddField(own.Field(table.OidIndex))
                table.IndexList.Add(New IndexClass With {.Name = "FDO_" & own.Field(table.OidIndex).Name, .Fields = oidFields, .IsUnique = True, .IsAscending = True})
            End If
            Tables.Add(table)
            table.Dirty = True
            SchemaChanged()
            Return table
        End Function

        Friend Function AddFeatureDataset(name As String, spatialReference As ISpatialReference) As GdbFeatureDataset
            Dim existing = FeatureDatasets.FirstOrDefault(Function(d) String.Equals(d.DatasetName, name, StringComparison.OrdinalIgnoreCase))
            If existing IsNot Nothing Then Return existing
            Dim ds As New GdbFeatureDataset(Me, name, spatialReference)
            FeatureDatasets.Add(ds)
            SchemaChanged()
            Return ds
        End Function

        ''' <summary>Adds a copy of a table (fields, indexes, rows; the domains it uses, when missing here) under the name.</summary>
        Friend Function CopyTable(source As GdbTable, name As String, dataset As GdbFeatureDataset) As GdbTable
            Dim fields As New FieldsClass()
            For i = 0 To source.FieldsObj.FieldCount - 1
                Dim f = GdbTable.CopyField(source.FieldsObj.Field(i))
                If f.Domain IsNot Nothing Then
                    Dim own = DomainByName(f.Domain.Name)
                    If own Is Nothing Then
                        own = If(TypeOf f.Domain Is IClone, DirectCast(DirectCast(f.Domain, IClone).Clone(), IDomain), f.Domain)
                        AddDomain(own)
                    End If
                    f.Domain = own
                End If
                fields.AddField(f)
            Next
            Dim fc = TryCast(source, GdbFeatureClass)
            Dim copy = AddTable(name, fields, If(fc Is Nothing, Nothing, fc.ShapeFieldName), If(fc Is Nothing, 0, fc.FeatureTypeValue), dataset)
            copy.AliasNameValue = source.AliasNameValue
            For Each index In source.IndexList
                If copy.IndexList.Any(Function(x) String.Equals(x.Name, index.Name, StringComparison.OrdinalIgnoreCase)) Then Continue For
                Dim indexFields As New FieldsClass()
                For k = 0 To index.Fields.FieldCount - 1
                    Dim j = copy.FieldsObj.FindField(index.Fields.Field(k).Name)
                    If j >= 0 Then indexFields.AddField(copy.FieldsObj.Field(j))
                Next
                copy.IndexList.Add(New IndexClass With {.Name = index.Name, .IsAscending = index.IsAscending, .IsUnique = index.IsUnique, .Fields = indexFields})
            Next
            For Each kv In source.Records
                Dim values = copy.DefaultRecord()
                For i = 0 To copy.FieldsObj.FieldCount - 1
                    Dim j = source.FieldsObj.FindField(copy.FieldsObj.Field(i).Name)
                    If j >= 0 Then values(i) = kv.Value(j)
                Next
                copy.Records(kv.Key) = values
            Next
            copy.NextOid = source.NextOid
            copy.Dirty = True
            ScheduleSave()
            Return copy
        End Function

        Friend Sub RemoveTable(table As GdbTable)
            Tables.Remove(table)
            If Kind = GdbKind.FileGdb Then
                GdbXml.DeleteTableFile(Me, table.TableName)
            ElseIf Kind = GdbKind.Shapefile Then
                GdbShapefile.DeleteFiles(Me, table.TableName)
            End If
            SchemaChanged()
        End Sub

        Friend Sub RenameTable(table As GdbTable, newName As String)
            If FindTable(newName) IsNot Nothing Then Throw New COMException("Table or feature class " & newName & " already exists.", &H80040352)
            If Kind = GdbKind.FileGdb Then
                GdbXml.DeleteTableFile(Me, table.TableName)
            ElseIf Kind = GdbKind.Shapefile Then
                GdbShapefile.DeleteFiles(Me, table.TableName)
            End If
            table.TableName = newName
            table.Dirty = True
            SchemaChanged()
        End Sub

        Friend Sub SchemaChanged()
            _schemaDirty = True
            ScheduleSave()
        End Sub

        ''' <summary>Called by a table before its rows change: keeps the table's state for the session and the operation.</summary>
        Friend Sub BeforeTableChange(table As GdbTable)
            If _editing AndAlso Not _sessionStart.ContainsKey(table) Then _sessionStart(table) = table.SaveState()
            If _inOperation AndAlso Not _operationStart.ContainsKey(table) Then _operationStart(table) = table.SaveState()
        End Sub

        ''' <summary>Called by a table after its rows changed.</summary>
        Friend Sub AfterTableChange(table As GdbTable)
            table.Dirty = True
            If Not _editing Then ScheduleSave()
        End Sub

        Friend ReadOnly Property IsEditing As Boolean
            Get
                Return _editing
            End Get
        End Property

        Friend Sub RaiseCreated(o As IObject)
            RaiseEvent ObjectCreated(o)
        End Sub

        Friend Sub RaiseChanged(o As IObject)
            RaiseEvent ObjectChanged(o)
        End Sub

        Friend Sub RaiseDeleted(o As IObject)
            RaiseEvent ObjectDeleted(o)
        End Sub

        ' ---- keeping it on disk ----

        Private Sub ScheduleSave()
            If Kind = GdbKind.InMemory OrElse _deleted OrElse _loading Then Return
            If _saveTimer Is Nothing Then
                _saveTimer = New Timer(Sub(state) SaveFromTimer(), Nothing, 400, Timeout.Infinite)
            Else
                _saveTimer.Change(400, Timeout.Infinite)
            End If
        End Sub

        Private Sub SaveFromTimer()
            Try
                SaveNow()
            Catch ex As Exception
                ' rows changed while they were written: the change has scheduled another save
                ScheduleSave()
            End Try
        End Sub

        ''' <summary>Writes the changed tables (and the workspace's own file) to the path now.</summary>
        Public Sub SaveNow()
            If Kind = GdbKind.InMemory OrElse _deleted Then Return
            If Vanished() Then
                Forget()
                Return
            End If
            SyncLock _saveLock
                Dim schema = _schemaDirty
                _schemaDirty = False
                Try
                    SaveFiles(schema)
                Catch
                    _schemaDirty = _schemaDirty OrElse schema
                    Throw
                End Try
                _written = True
            End SyncLock
        End Sub

        Private Sub SaveFiles(schema As Boolean)
            Select Case Kind
                Case GdbKind.FileGdb
                    GdbXml.SaveFileGdb(Me, schema)
                Case GdbKind.PersonalGdb
                    If schema OrElse Tables.Any(Function(t) t.Dirty) Then GdbXml.SavePersonalGdb(Me)
                Case GdbKind.Shapefile
                    If Not Directory.Exists(_path) Then Directory.CreateDirectory(_path)
                    For Each t In Tables.ToList()
                        If t.Dirty Then
                            t.Dirty = False
                            Try
                                GdbShapefile.Save(Me, t)
                            Catch
                                t.Dirty = True
                                Throw
                            End Try
                        End If
                    Next
            End Select
        End Sub

        ''' <summary>True when the workspace was on disk and its folder or file has gone (deleted by other means).</summary>
        Private Function Vanished() As Boolean
            If Not _written OrElse Kind = GdbKind.InMemory Then Return False
            Return If(Kind = GdbKind.PersonalGdb, Not File.Exists(_path), Not Directory.Exists(_path))
        End Function

        ''' <summary>Drops a workspace whose files have gone: it is no longer kept or found.</summary>
        Private Sub Forget()
            _deleted = True
            _saveTimer?.Dispose()
            SyncLock Registry
                Dim current As GdbWorkspace = Nothing
                If Registry.TryGetValue(_path, current) AndAlso current Is Me Then Registry.Remove(_path)
            End SyncLock
        End Sub

        ''' <summary>The registered workspace at the key, unless its files have gone.</summary>
        Private Shared Function Registered(key As String) As GdbWorkspace
            Dim ws As GdbWorkspace = Nothing
            SyncLock Registry
                If Not Registry.TryGetValue(key, ws) Then Return Nothing
            End SyncLock
            If ws.Vanished() Then
                ws.Forget()
                Return Nothing
            End If
            Return ws
        End Function

        Friend ReadOnly Property PathValue As String
            Get
                Return _path
            End Get
        End Property

        Friend ReadOnly Property NameValue As String
            Get
                If Kind = GdbKind.InMemory Then Return _path.Substring(_path.LastIndexOf("\"c) + 1)
                Return Path.GetFileName(_path)
            End Get
        End Property

        ' ---- IWorkspace ----

        Public ReadOnly Property DatasetNames(DatasetType As esriDatasetType) As IEnumDatasetName Implements IWorkspace.DatasetNames
            Get
                Return New GdbEnumDatasetName(TopLevel(DatasetType).Select(Function(d) CType(d.FullName, IDatasetName)))
            End Get
        End Property

        Public ReadOnly Property Datasets(DatasetType As esriDatasetType) As IEnumDataset Implements IWorkspace.Datasets
            Get
                Return New GdbEnumDataset(TopLevel(DatasetType))
            End Get
        End Property

        ''' <summary>The datasets at the workspace's top: feature datasets, and the tables and feature classes outside them.</summary>
        Private Function TopLevel(type As esriDatasetType) As List(Of IDataset)
            Dim result As New List(Of IDataset)
            If type = esriDatasetType.esriDTAny OrElse type = esriDatasetType.esriDTFeatureDataset OrElse type = esriDatasetType.esriDTContainer Then
                result.AddRange(FeatureDatasets)
            End If
            For Each t In Tables
                If TypeOf t Is GdbFeatureClass AndAlso DirectCast(t, GdbFeatureClass).Dataset IsNot Nothing Then Continue For
                Dim isFc = TypeOf t Is GdbFeatureClass
                If type = esriDatasetType.esriDTAny OrElse (type = esriDatasetType.esriDTFeatureClass AndAlso isFc) OrElse
                   (type = esriDatasetType.esriDTTable AndAlso Not isFc) OrElse (type = esriDatasetType.esriDTGeo AndAlso isFc) Then
                    result.Add(t)
                End If
            Next
            Return result
        End Function

        Public ReadOnly Property PathName As String Implements IWorkspace.PathName
            Get
                Return _path
            End Get
        End Property

        Public ReadOnly Property Type As esriWorkspaceType Implements IWorkspace.Type
            Get
                Return If(Kind = GdbKind.Shapefile OrElse Kind = GdbKind.Cad, esriWorkspaceType.esriFileSystemWorkspace, esriWorkspaceType.esriLocalDatabaseWorkspace)
            End Get
        End Property

        Public ReadOnly Property WorkspaceFactory As IWorkspaceFactory Implements IWorkspace.WorkspaceFactory
            Get
                Return Factory
            End Get
        End Property

        Public ReadOnly Property NameExists(Type As esriDatasetType, Name As String) As Boolean Implements IWorkspace2.NameExists
            Get
                If Type = esriDatasetType.esriDTFeatureDataset OrElse Type = esriDatasetType.esriDTAny Then
                    If FeatureDatasets.Any(Function(d) String.Equals(d.DatasetName, Name, StringComparison.OrdinalIgnoreCase)) Then Return True
                End If
                Dim t = FindTable(Name)
                If t Is Nothing Then Return False
                Select Case Type
                    Case esriDatasetType.esriDTFeatureClass : Return TypeOf t Is GdbFeatureClass
                    Case esriDatasetType.esriDTTable : Return Not TypeOf t Is GdbFeatureClass
                    Case esriDatasetType.esriDTFeatureDataset : Return False
                    Case Else : Return True
                End Select
            End Get
        End Property

        ' ---- IFeatureWorkspace ----

        Public Function CreateFeatureClass(Name As String, Fields As IFields, CLSID As UID, EXTCLSID As UID, FeatureType As esriFeatureType, ShapeFieldName As String, ConfigKeyword As String) As IFeatureClass Implements IFeatureWorkspace.CreateFeatureClass
            ' This stub ignores CLSID, EXTCLSID and ConfigKeyword, unlike ArcObjects, where the
            ' class ID decides the behaviour of the new class and the configuration keyword
            ' decides its storage.
            If Kind = GdbKind.Shapefile AndAlso Name.EndsWith(".shp", StringComparison.OrdinalIgnoreCase) Then Name = Name.Substring(0, Name.Length - 4)
            Return DirectCast(AddTable(Name, Fields, ShapeFieldName, FeatureType, Nothing), IFeatureClass)
        End Function

        Public Function CreateTable(Name As String, Fields As IFields, CLSID As UID, EXTCLSID As UID, ConfigKeyword As String) As ITable Implements IFeatureWorkspace.CreateTable
            ' As in CreateFeatureClass, CLSID, EXTCLSID and ConfigKeyword are ignored here, though
            ' ArcObjects uses them for the new table's behaviour and storage.
            If Kind = GdbKind.Shapefile AndAlso Name.EndsWith(".dbf", StringComparison.OrdinalIgnoreCase) Then Name = Name.Substring(0, Name.Length - 4)
            Return AddTable(Name, Fields, Nothing, 0, Nothing)
        End Function

        Public Function OpenFeatureClass(Name As String) As IFeatureClass Implements IFeatureWorkspace.OpenFeatureClass
            Dim t = TryCast(FindTable(Name), GdbFeatureClass)
            If t Is Nothing Then Throw New COMException("Feature class " & Name & " not found.", &H80040351)
            Return t
        End Function

        Public Function OpenTable(Name As String) As ITable Implements IFeatureWorkspace.OpenTable
            Dim t = FindTable(Name)
            If t Is Nothing Then Throw New COMException("Table " & Name & " not found.", &H80040351)
            Return t
        End Function

        Public Function OpenFeatureDataset(Name As String) As IFeatureDataset Implements IFeatureWorkspace.OpenFeatureDataset
            Dim d = FeatureDatasets.FirstOrDefault(Function(x) String.Equals(x.DatasetName, Name, StringComparison.OrdinalIgnoreCase))
            If d Is Nothing Then Throw New COMException("Feature dataset " & Name & " not found.", &H80040351)
            Return d
        End Function

        Public Function OpenRelationshipClass(Name As String) As IRelationshipClass Implements IFeatureWorkspace.OpenRelationshipClass
            ' This stub throws for every name, so no relationship class can ever be opened, unlike
            ' ArcObjects, which opens the named relationship class of the workspace.
            Throw New COMException("Relationship class " & Name & " not found.", &H80040351)
        End Function

        Public Function CreateQueryDef() As IQueryDef Implements IFeatureWorkspace.CreateQueryDef
            Return New GdbQueryDef(Me)
        End Function

        Public Sub DeleteByName(Name As IDatasetName) Implements IFeatureWorkspaceManage.DeleteByName
            If Name Is Nothing Then Return
            Dim t = FindTable(Name.Name)
            If t IsNot Nothing Then
                t.Delete()
                Return
            End If
            Dim d = FeatureDatasets.FirstOrDefault(Function(x) String.Equals(x.DatasetName, Name.Name, StringComparison.OrdinalIgnoreCase))
            d?.Delete()
        End Sub

        ' ---- IWorkspaceEdit ----

        Public Sub StartEditing(withUndoRedo As Boolean) Implements IWorkspaceEdit.StartEditing
            ' withUndoRedo is ignored here, unlike ArcObjects, where it decides whether the
            ' session's edit operations can be undone and redone.
            If _editing Then Throw New COMException("The workspace is already being edited.", &H80040356)
            _editing = True
            _sessionStart.Clear()
            _operationStart.Clear()
        End Sub

        Public Sub StopEditing(saveEdits As Boolean) Implements IWorkspaceEdit.StopEditing
            If Not _editing Then Return
            If Not saveEdits Then
                For Each kv In _sessionStart
                    kv.Key.RestoreState(kv.Value)
                Next
            End If
            _editing = False
            _inOperation = False
            _sessionStart.Clear()
            _operationStart.Clear()
            If Tables.Any(Function(t) t.Dirty) Then SaveNow()
        End Sub

        Public Function IsBeingEdited() As Boolean Implements IWorkspaceEdit.IsBeingEdited
            Return _editing
        End Function

        Public Sub StartEditOperation() Implements IWorkspaceEdit.StartEditOperation
            If Not _editing Then Throw New COMException("The workspace is not being edited.", &H80040354)
            _inOperation = True
            _operationStart.Clear()
        End Sub

        Public Sub StopEditOperation() Implements IWorkspaceEdit.StopEditOperation
            _inOperation = False
            _operationStart.Clear()
        End Sub

        Public Sub AbortEditOperation() Implements IWorkspaceEdit.AbortEditOperation
            If Not _inOperation Then Return
            For Each kv In _operationStart
                kv.Key.RestoreState(kv.Value)
            Next
            _inOperation = False
            _operationStart.Clear()
        End Sub

        ''' <summary>
        ''' Empty in this stub, so nothing changes, unlike ArcObjects, which turns on undo and redo
        ''' for the edit operations that follow.
        ''' </summary>
        Public Sub EnableUndoRedo() Implements IWorkspaceEdit.EnableUndoRedo
        End Sub

        ''' <summary>
        ''' Empty in this stub, unlike ArcObjects, which turns off undo and redo for the edit
        ''' operations that follow.
        ''' </summary>
        Public Sub DisableUndoRedo() Implements IWorkspaceEdit.DisableUndoRedo
        End Sub

        Public ReadOnly Property IsInEditOperation As Boolean Implements IWorkspaceEdit2.IsInEditOperation
            Get
                Return _inOperation
            End Get
        End Property

        ' ---- IWorkspaceDomains ----

        Public Function AddDomain(Domain As IDomain) As Integer Implements IWorkspaceDomains.AddDomain
            If Domain Is Nothing Then Throw New ArgumentNullException(NameOf(Domain))
            If DomainByName(Domain.Name) IsNot Nothing Then Throw New COMException("Domain " & Domain.Name & " already exists.", &H80040352)
            DomainList.Add(Domain)
            SchemaChanged()
            Return DomainList.Count
        End Function

        Public ReadOnly Property DomainByName(DomainName As String) As IDomain Implements IWorkspaceDomains.DomainByName
            Get
                Return DomainList.FirstOrDefault(Function(d) String.Equals(d.Name, DomainName, StringComparison.OrdinalIgnoreCase))
            End Get
        End Property

        Public ReadOnly Property Domains As IEnumDomain Implements IWorkspaceDomains.Domains
            Get
                Return New GdbEnumDomain(DomainList.ToList())
            End Get
        End Property

        Public Sub AlterDomain(Domain As IDomain) Implements IWorkspaceDomains2.AlterDomain
            Dim i = DomainList.FindIndex(Function(d) String.Equals(d.Name, Domain.Name, StringComparison.OrdinalIgnoreCase))
            If i < 0 Then Throw New COMException("Domain " & Domain.Name & " not found.", &H80040351)
            Dim old = DomainList(i)
            DomainList(i) = Domain
            ' the fields that used the domain use the altered one
            For Each t In Tables
                For f = 0 To t.FieldsObj.FieldCount - 1
                    Dim fc = TryCast(t.FieldsObj.Field(f), FieldClass)
                    If fc IsNot Nothing AndAlso fc.Domain Is old Then fc.Domain = Domain : t.Dirty = True
                Next
            Next
            SchemaChanged()
        End Sub

        ' ---- IDataset ----

        Public ReadOnly Property Name As String Implements IDataset.Name
            Get
                Return NameValue
            End Get
        End Property

        Public ReadOnly Property BrowseName As String Implements IDataset.BrowseName
            Get
                Return NameValue
            End Get
        End Property

        Private ReadOnly Property IDataset_Type As esriDatasetType Implements IDataset.Type
            Get
                Return esriDatasetType.esriDTContainer
            End Get
        End Property

        Public ReadOnly Property Workspace As IWorkspace Implements IDataset.Workspace
            Get
                Return Me
            End Get
        End Property

        Public ReadOnly Property FullName As IName Implements IDataset.FullName
            Get
                Dim progId As String
                Select Case Kind
                    Case GdbKind.PersonalGdb : progId = "esriDataSourcesGDB.AccessWorkspaceFactory.1"
                    Case GdbKind.InMemory : progId = "esriDataSourcesGDB.InMemoryWorkspaceFactory.1"
                    Case GdbKind.Shapefile : progId = "esriDataSourcesFile.ShapefileWorkspaceFactory.1"
                    Case GdbKind.Cad : progId = "esriDataSourcesFile.CadWorkspaceFactory.1"
                    Case Else : progId = "esriDataSourcesGDB.FileGDBWorkspaceFactory.1"
                End Select
                Return New GdbWorkspaceName With {.PathName = _path, .Factory = Factory, .WorkspaceFactoryProgID = progId}
            End Get
        End Property

        Public Function CanDelete() As Boolean Implements IDataset.CanDelete
            Return Not _editing
        End Function

        ''' <summary>Deletes the workspace: its files and its place in the registry.</summary>
        Public Sub Delete() Implements IDataset.Delete
            _deleted = True
            _saveTimer?.Dispose()
            SyncLock Registry
                Registry.Remove(_path)
            End SyncLock
            Select Case Kind
                Case GdbKind.FileGdb
                    If Directory.Exists(_path) Then Directory.Delete(_path, True)
                Case GdbKind.PersonalGdb
                    If File.Exists(_path) Then File.Delete(_path)
                Case GdbKind.Shapefile
                    For Each t In Tables.ToList()
                        GdbShapefile.DeleteFiles(Me, t.TableName)
                    Next
            End Select
            Tables.Clear()
        End Sub

        Public Sub Rename(Name As String) Implements IDataset.Rename
            Throw New COMException("A workspace cannot be renamed.", &H80004001)
        End Sub

        ' ---- ISQLSyntax ----

        Public Function GetSpecialCharacter(sqlSC As esriSQLSpecialCharacters) As String Implements ISQLSyntax.GetSpecialCharacter
            Dim access = Kind = GdbKind.PersonalGdb
            Select Case sqlSC
                Case esriSQLSpecialCharacters.esriSQL_WildcardManyMatch : Return If(access, "*", "%")
                Case esriSQLSpecialCharacters.esriSQL_WildcardSingleMatch : Return If(access, "?", "_")
                Case esriSQLSpecialCharacters.esriSQL_DelimitedIdentifierPrefix : Return If(access, "[", """")
                Case esriSQLSpecialCharacters.esriSQL_DelimitedIdentifierSuffix : Return If(access, "]", """")
                Case esriSQLSpecialCharacters.esriSQL_EscapeKeyPrefix : Return "{"
                Case esriSQLSpecialCharacters.esriSQL_EscapeKeySuffix : Return "}"
                Case Else : Return ""
            End Select
        End Function

        Public Sub ParseColumnName(FullName As String, <Out> ByRef dbName As String, <Out> ByRef ownerName As String, <Out> ByRef TableName As String, <Out> ByRef columnName As String) Implements ISQLSyntax.ParseColumnName
            Dim parts = If(FullName, "").Split("."c)
            dbName = "" : ownerName = "" : TableName = ""
            columnName = parts(parts.Length - 1)
            If parts.Length >= 2 Then TableName = parts(parts.Length - 2)
            If parts.Length >= 3 Then ownerName = parts(parts.Length - 3)
            If parts.Length >= 4 Then dbName = parts(parts.Length - 4)
        End Sub

        Public Function QualifyColumnName(TableName As String, columnName As String) As String Implements ISQLSyntax.QualifyColumnName
            If String.IsNullOrEmpty(TableName) Then Return columnName
            Return TableName & "." & columnName
        End Function

        ''' <summary>The SQL function names the where clauses of this workspace take. The callers apply the other
        ''' function numbers to text fields and compare the result with zero, as a length.</summary>
        Public Function GetFunctionName(sqlFunc As esriSQLFunctionName) As String Implements ISQLSyntax.GetFunctionName
            Dim access = Kind = GdbKind.PersonalGdb
            Select Case sqlFunc
                Case esriSQLFunctionName.esriSQL_UPPER : Return If(access, "UCASE", "UPPER")
                Case esriSQLFunctionName.esriSQL_SUBSTRING : Return If(access, "MID", "SUBSTRING")
                ' Any function number not matched above gets the length function's name here,
                ' unlike ArcObjects, which gives each function its own name, such as LOWER for
                ' esriSQL_LOWER.
                Case Else : Return If(access, "LEN", "CHAR_LENGTH")
            End Select
        End Function

        ' ---- IWorkspaceDataElements ----

        Public Function GetDatasetDataElement(DatasetName As IDatasetName, BrowseOptions As IDEBrowseOptions) As IDataElement Implements IWorkspaceDataElements.GetDatasetDataElement
            Return New GdbDataElement With {.Dataset = DirectCast(DirectCast(DatasetName, ESRI.ArcGIS.esriSystem.IName).Open(), IDataset)}
        End Function
    End Class

    ''' <summary>The rows of a table at one moment, to go back to when an edit operation or session is thrown away.</summary>
    Friend Class GdbTableState
        Public Records As SortedDictionary(Of Integer, Object())
        Public NextOid As Integer
    End Class

    ''' <summary>A dataset's data element (the stand-in holds only the dataset).</summary>
    Friend Class GdbDataElement
        Implements IDataElement
        Public Dataset As IDataset
    End Class
End Namespace
