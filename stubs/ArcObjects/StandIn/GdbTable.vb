' Plain stand-in for ESRI ArcObjects: the tables, feature classes and feature datasets of the stand-in geodatabase.
Imports NetTopologySuite.Geometries

Namespace ArcObjectsStandIn
    ''' <summary>A table: fields, rows by object id, indexes, a schema lock, object class events.</summary>
    Public Class GdbTable
        Implements ITable, IObjectClass, IClass, IDataset, ISchemaLock, IClassSchemaEdit, IObjectClassEvents_Event, ISubtypes

        Friend ReadOnly WorkspaceObj As GdbWorkspace
        Friend TableName As String
        Friend AliasNameValue As String
        Friend ReadOnly FieldsObj As FieldsClass
        Friend ReadOnly IndexList As New List(Of IIndex)
        Friend ClassId As Integer
        Friend Dirty As Boolean
        Friend NextOid As Integer = 1
        Friend OidIndex As Integer = -1
        ''' <summary>Fills the rows the first time they are needed (shapefiles read lazily).</summary>
        Friend Loader As Action(Of GdbTable)
        Private _records As SortedDictionary(Of Integer, Object())
        Private _lock As esriSchemaLock = esriSchemaLock.esriSharedSchemaLock

        Public Event OnCreate As IObjectClassEvents_OnCreateEventHandler Implements IObjectClassEvents_Event.OnCreate
        Public Event OnChange As IObjectClassEvents_OnChangeEventHandler Implements IObjectClassEvents_Event.OnChange
        Public Event OnDelete As IObjectClassEvents_OnDeleteEventHandler Implements IObjectClassEvents_Event.OnDelete

        Friend Sub New(workspace As GdbWorkspace, name As String, fields As FieldsClass)
            WorkspaceObj = workspace
            TableName = name
            FieldsObj = fields
            Recompute()
        End Sub

        ''' <summary>The rows: object id to the values of the fields (a shape as a NetTopologySuite geometry).</summary>
        Friend ReadOnly Property Records As SortedDictionary(Of Integer, Object())
            Get
                If _records Is Nothing Then
                    _records = New SortedDictionary(Of Integer, Object())
                    Dim load = Loader
                    Loader = Nothing
                    load?.Invoke(Me)
                End If
                Return _records
            End Get
        End Property

        ''' <summary>Finds the indexes of the special fields again after the fields changed.</summary>
        Friend Overridable Sub Recompute()
            OidIndex = -1
            For i = 0 To FieldsObj.FieldCount - 1
                If FieldsObj.Field(i).Type = esriFieldType.esriFieldTypeOID Then OidIndex = i : Exit For
            Next
        End Sub

        Friend Shared Function CopyField(f As IField) As FieldClass
            Dim c As New FieldClass With {.Name = f.Name, .AliasName = If(String.IsNullOrEmpty(f.AliasName), f.Name, f.AliasName), .Type = f.Type,
                                          .Length = f.Length, .IsNullable = f.IsNullable, .Editable = f.Editable, .DefaultValue = f.DefaultValue,
                                          .Domain = f.Domain}
            If f.Type = esriFieldType.esriFieldTypeOID Then c.Editable = False : c.IsNullable = False : c.Length = 4
            If f.GeometryDef IsNot Nothing Then
                c.GeometryDef = New GeometryDefClass With {.GeometryType = f.GeometryDef.GeometryType, .SpatialReference = f.GeometryDef.SpatialReference,
                                                           .HasZ = f.GeometryDef.HasZ, .HasM = f.GeometryDef.HasM, .GridCount = f.GeometryDef.GridCount}
            End If
            Return c
        End Function

        ' ---- values ----

        ''' <summary>The value converted to the field's type; NULL as DBNull. A value that does not convert fails as in a geodatabase.</summary>
        Friend Overridable Function ConvertValue(index As Integer, value As Object) As Object
            If value Is Nothing OrElse TypeOf value Is DBNull Then Return DBNull.Value
            Try
                Select Case FieldsObj.Field(index).Type
                    Case esriFieldType.esriFieldTypeSmallInteger : Return Convert.ToInt16(value)
                    Case esriFieldType.esriFieldTypeInteger, esriFieldType.esriFieldTypeOID : Return Convert.ToInt32(value)
                    Case esriFieldType.esriFieldTypeSingle : Return Convert.ToSingle(value)
                    Case esriFieldType.esriFieldTypeDouble : Return Convert.ToDouble(value)
                    Case esriFieldType.esriFieldTypeString, esriFieldType.esriFieldTypeGUID, esriFieldType.esriFieldTypeGlobalID, esriFieldType.esriFieldTypeXML
                        Return Convert.ToString(value)
                    Case esriFieldType.esriFieldTypeDate : Return Convert.ToDateTime(value)
                    Case esriFieldType.esriFieldTypeBlob : Return BlobStream(value)
                    Case Else : Return value
                End Select
            Catch ex As Exception When TypeOf ex Is FormatException OrElse TypeOf ex Is InvalidCastException OrElse TypeOf ex Is OverflowException
                Throw New COMException("The value type is incompatible with the field type (" & FieldsObj.Field(index).Name & ").", &H80040952)
            End Try
        End Function

        ''' <summary>A blob field holds a memory blob stream, as the geodatabase hands it out; bytes are put into one.</summary>
        Friend Shared Function BlobStream(value As Object) As Object
            If Not TypeOf value Is Byte() Then Return value
            Dim stream As New MemoryBlobStreamClass()
            stream.ImportFromVariant(value)
            Return stream
        End Function

        ''' <summary>A new row's values: the fields' default values, else NULL.</summary>
        Friend Function DefaultRecord() As Object()
            Dim values(FieldsObj.FieldCount - 1) As Object
            For i = 0 To values.Length - 1
                Dim d = FieldsObj.Field(i).DefaultValue
                values(i) = If(d Is Nothing OrElse FieldsObj.Field(i).Type = esriFieldType.esriFieldTypeGeometry, DBNull.Value, ConvertValue(i, d))
            Next
            Return values
        End Function

        Friend Overridable Function MakeRow(values As Object(), oid As Integer) As GdbRow
            Return New GdbRow(Me, values, oid)
        End Function

        ''' <summary>A fresh row object for the stored row, or Nothing.</summary>
        Friend Function Fetch(oid As Integer) As GdbRow
            Dim values As Object() = Nothing
            If Not Records.TryGetValue(oid, values) Then Return Nothing
            Return MakeRow(DirectCast(values.Clone(), Object()), oid)
        End Function

        ''' <summary>The field index of a name as a where clause writes it: plain, or qualified with this table's name.</summary>
        Friend Overridable Function ResolveField(name As String) As Integer
            Dim i = FieldsObj.FindField(name)
            If i >= 0 Then Return i
            Dim dot = name.LastIndexOf("."c)
            If dot > 0 Then Return FieldsObj.FindField(name.Substring(dot + 1))
            ' a plain name in a join: the one field qualified with it
            Dim found = -1
            For k = 0 To FieldsObj.FieldCount - 1
                If FieldsObj.Field(k).Name.EndsWith("." & name, StringComparison.OrdinalIgnoreCase) Then
                    If found >= 0 Then Return -1
                    found = k
                End If
            Next
            Return found
        End Function

        Friend Function ParseWhere(whereClause As String) As GdbSql
            Return GdbSql.Parse(whereClause, AddressOf ResolveField, WorkspaceObj IsNot Nothing AndAlso WorkspaceObj.Kind = GdbKind.PersonalGdb)
        End Function

        ''' <summary>The object ids of the rows the filter selects (all rows without a filter), in object id order;
        ''' within the given ids only, when they are given.</summary>
        Friend Function Matching(filter As IQueryFilter, Optional within As IEnumerable(Of Integer) = Nothing) As List(Of Integer)
            Dim sql = ParseWhere(filter?.WhereClause)
            Dim spatial = GdbSpatialTest.Create(TryCast(filter, ISpatialFilter), Me)
            Dim result As New List(Of Integer)
            Dim shapeIndex = If(TypeOf Me Is GdbFeatureClass, DirectCast(Me, GdbFeatureClass).ShapeIndex, -1)
            Dim candidates As IEnumerable(Of KeyValuePair(Of Integer, Object()))
            If within Is Nothing Then
                candidates = Records
            Else
                candidates = within.Where(Function(id) Records.ContainsKey(id)).Select(Function(id) New KeyValuePair(Of Integer, Object())(id, Records(id)))
            End If
            For Each kv In candidates
                If Not sql.Matches(kv.Value) Then Continue For
                If spatial IsNot Nothing AndAlso (shapeIndex < 0 OrElse Not spatial.Test(kv.Value(shapeIndex))) Then Continue For
                result.Add(kv.Key)
            Next
            Return result
        End Function

        ' ---- changing rows ----

        Friend Function SaveState() As GdbTableState
            Return New GdbTableState With {.Records = New SortedDictionary(Of Integer, Object())(Records), .NextOid = NextOid}
        End Function

        Friend Sub RestoreState(state As GdbTableState)
            _records = state.Records
            NextOid = state.NextOid
            Dirty = True
        End Sub

        Private Sub BeforeChange()
            WorkspaceObj?.BeforeTableChange(Me)
        End Sub

        Private Sub AfterChange()
            If WorkspaceObj IsNot Nothing Then WorkspaceObj.AfterTableChange(Me) Else Dirty = True
        End Sub

        ''' <summary>Adds a row with the values and gives it the next object id.</summary>
        Friend Function AddRecord(values As Object()) As Integer
            BeforeChange()
            Dim oid = NextOid
            NextOid += 1
            If OidIndex >= 0 Then values(OidIndex) = oid
            Records(oid) = values
            AfterChange()
            Return oid
        End Function

        ''' <summary>Writes the row; with events, a new object raises OnCreate and a changed one OnChange first (in an edit session).</summary>
        Friend Sub StoreRow(row As GdbRow, notify As Boolean)
            If notify AndAlso WorkspaceObj IsNot Nothing AndAlso WorkspaceObj.IsEditing Then
                If row.IsNew Then
                    RaiseEvent OnCreate(row)
                    WorkspaceObj.RaiseCreated(row)
                Else
                    RaiseEvent OnChange(row)
                    WorkspaceObj.RaiseChanged(row)
                End If
            End If
            BeforeChange()
            Dim record = row.ToRecord()
            Records(row.OidValue) = record
            row.Stored(record)
            AfterChange()
        End Sub

        Friend Sub DeleteRow(row As GdbRow, notify As Boolean)
            If notify AndAlso WorkspaceObj IsNot Nothing AndAlso WorkspaceObj.IsEditing Then
                RaiseEvent OnDelete(row)
                WorkspaceObj.RaiseDeleted(row)
            End If
            BeforeChange()
            Records.Remove(row.OidValue)
            AfterChange()
        End Sub

        ''' <summary>Adds a row from a buffer: this table's own buffer, or any row buffer whose fields match by name.</summary>
        Friend Function InsertBuffer(buffer As IRowBuffer) As Integer
            Dim own = TryCast(buffer, GdbRow)
            Dim record As Object()
            If own IsNot Nothing AndAlso own.Table Is Me Then
                record = own.ToRecord()
            Else
                record = DefaultRecord()
                Dim source = buffer.Fields
                For i = 0 To FieldsObj.FieldCount - 1
                    If i = OidIndex Then Continue For
                    Dim j = source.FindField(FieldsObj.Field(i).Name)
                    If j < 0 Then Continue For
                    Dim v = buffer.Value(j)
                    If FieldsObj.Field(i).Type = esriFieldType.esriFieldTypeGeometry Then
                        record(i) = If(TypeOf v Is ESRI.ArcGIS.Geometry.IGeometry, CObj(NtsBridge.ToNts(DirectCast(v, ESRI.ArcGIS.Geometry.IGeometry))), DBNull.Value)
                    Else
                        record(i) = ConvertValue(i, v)
                    End If
                Next
                FillComputed(record)
            End If
            Return AddRecord(record)
        End Function

        ''' <summary>Sets the values computed from the shape (none for a table).</summary>
        Friend Overridable Sub FillComputed(record As Object())
        End Sub

        Friend Function NewCursor(oids As List(Of Integer), mode As GdbCursorMode) As GdbCursor
            Return New GdbCursor(Me, oids, mode)
        End Function

        Friend Shared Function ToIdList(oids As Object) As List(Of Integer)
            Dim result As New List(Of Integer)
            If oids Is Nothing Then Return result
            If TypeOf oids Is System.Collections.IEnumerable Then
                For Each o In DirectCast(oids, System.Collections.IEnumerable)
                    result.Add(Convert.ToInt32(o))
                Next
            Else
                result.Add(Convert.ToInt32(oids))
            End If
            Return result
        End Function

        ' ---- ITable ----

        Public Function CreateRow() As IRow Implements ITable.CreateRow
            Dim values = DefaultRecord()
            FillComputed(values)
            Dim oid = AddRecord(DirectCast(values.Clone(), Object()))
            Dim row = MakeRow(values, oid)
            row.IsNew = True
            If OidIndex >= 0 Then row.Values(OidIndex) = oid
            Return row
        End Function

        Public Function CreateRowBuffer() As IRowBuffer Implements ITable.CreateRowBuffer
            Dim row = MakeRow(DefaultRecord(), -1)
            row.IsBuffer = True
            Return row
        End Function

        Public Function GetRow(OID As Integer) As IRow Implements ITable.GetRow
            Dim row = Fetch(OID)
            If row Is Nothing Then Throw New COMException("A row with the object id " & OID & " does not exist in " & TableName & ".", &H80040951)
            Return row
        End Function

        ''' <summary>
        ''' Recycling is ignored in this stub; in ArcObjects a recycling cursor reuses one row
        ''' object for every row it returns.
        ''' </summary>
        Public Function GetRows(oids As Object, Recycling As Boolean) As ICursor Implements ITable.GetRows
            Return NewCursor(ToIdList(oids), GdbCursorMode.Search)
        End Function

        ''' <summary>
        ''' useBuffering is ignored in this stub; in ArcObjects a buffered insert cursor holds
        ''' inserted rows until Flush or the cursor is released.
        ''' </summary>
        Public Function Insert(useBuffering As Boolean) As ICursor Implements ITable.Insert
            Return NewCursor(Nothing, GdbCursorMode.Insert)
        End Function

        Public Function Search(QueryFilter As IQueryFilter, Recycling As Boolean) As ICursor Implements ITable.Search
            Return NewCursor(Matching(QueryFilter), GdbCursorMode.Search)
        End Function

        Public Function Update(QueryFilter As IQueryFilter, Recycling As Boolean) As ICursor Implements ITable.Update
            Return NewCursor(Matching(QueryFilter), GdbCursorMode.Update)
        End Function

        ''' <summary>Gives the selected rows the values set in the buffer.</summary>
        Public Sub UpdateSearchedRows(QueryFilter As IQueryFilter, buffer As IRowBuffer) Implements ITable.UpdateSearchedRows
            Dim source = TryCast(buffer, GdbRow)
            For Each oid In Matching(QueryFilter)
                Dim row = Fetch(oid)
                For i = 0 To FieldsObj.FieldCount - 1
                    If source IsNot Nothing AndAlso source.Table Is Me AndAlso Not source.WasSet(i) Then Continue For
                    If i = OidIndex OrElse Not FieldsObj.Field(i).Editable Then Continue For
                    Dim j = If(source IsNot Nothing AndAlso source.Table Is Me, i, buffer.Fields.FindField(FieldsObj.Field(i).Name))
                    If j >= 0 Then row.Value(i) = buffer.Value(j)
                Next
                StoreRow(row, False)
            Next
        End Sub

        Public Function RowCount(QueryFilter As IQueryFilter) As Integer Implements ITable.RowCount
            If QueryFilter Is Nothing Then Return Records.Count
            Return Matching(QueryFilter).Count
        End Function

        Public Sub DeleteSearchedRows(QueryFilter As IQueryFilter) Implements ITable.DeleteSearchedRows
            Dim oids = Matching(QueryFilter)
            If oids.Count = 0 Then Return
            BeforeChange()
            For Each oid In oids
                Records.Remove(oid)
            Next
            AfterChange()
        End Sub

        ''' <summary>
        ''' selType and selectionContainer are ignored in this stub, which always builds a set of
        ''' object ids; in ArcObjects they choose the kind of selection set and the workspace that
        ''' holds it.
        ''' </summary>
        Public Function [Select](QueryFilter As IQueryFilter, selType As esriSelectionType, selOption As esriSelectionOption, selectionContainer As IWorkspace) As ISelectionSet Implements ITable.Select
            Dim oids As IEnumerable(Of Integer)
            Select Case selOption
                Case esriSelectionOption.esriSelectionOptionEmpty : oids = New Integer() {}
                Case esriSelectionOption.esriSelectionOptionOnlyOne : oids = Matching(QueryFilter).Take(1)
                Case Else : oids = Matching(QueryFilter)
            End Select
            Return New GdbSelectionSet(Me, oids)
        End Function

        ' ---- IClass, IObjectClass ----

        Public ReadOnly Property Fields As IFields Implements IClass.Fields
            Get
                Return FieldsObj
            End Get
        End Property

        Public Function FindField(Name As String) As Integer Implements IClass.FindField
            Return FieldsObj.FindField(Name)
        End Function

        Public ReadOnly Property HasOID As Boolean Implements IClass.HasOID
            Get
                Return OidIndex >= 0
            End Get
        End Property

        Public ReadOnly Property OIDFieldName As String Implements IClass.OIDFieldName
            Get
                Return If(OidIndex >= 0, FieldsObj.Field(OidIndex).Name, "")
            End Get
        End Property

        Public ReadOnly Property Indexes As IIndexes Implements IClass.Indexes
            Get
                Return New GdbIndexes(IndexList.ToList())
            End Get
        End Property

        Public Sub AddField(Field As IField) Implements IClass.AddField
            If FieldsObj.FindField(Field.Name) >= 0 Then Throw New COMException("Field " & Field.Name & " already exists.", &H80040655)
            FieldsObj.AddField(Field)
            Dim index = FieldsObj.FieldCount - 1
            Dim d = If(Field.DefaultValue Is Nothing OrElse Field.Type = esriFieldType.esriFieldTypeGeometry, DBNull.Value, ConvertValue(index, Field.DefaultValue))
            For Each key In Records.Keys.ToList()
                Dim old = Records(key)
                Dim values(old.Length) As Object
                Array.Copy(old, values, old.Length)
                values(old.Length) = d
                Records(key) = values
            Next
            Recompute()
            Dirty = True
            WorkspaceObj?.SchemaChanged()
        End Sub

        Public Sub DeleteField(Field As IField) Implements IClass.DeleteField
            Dim index = FieldsObj.FindField(Field.Name)
            If index < 0 Then Throw New COMException("Field " & Field.Name & " not found.", &H80040654)
            If index = OidIndex Then Throw New COMException("The object id field cannot be deleted.", &H80040653)
            FieldsObj.RemoveAt(index)
            For Each key In Records.Keys.ToList()
                Dim values = Records(key).ToList()
                values.RemoveAt(index)
                Records(key) = values.ToArray()
            Next
            IndexList.RemoveAll(Function(x) Enumerable.Range(0, x.Fields.FieldCount).Any(Function(k) String.Equals(x.Fields.Field(k).Name, Field.Name, StringComparison.OrdinalIgnoreCase)))
            Recompute()
            Dirty = True
            WorkspaceObj?.SchemaChanged()
        End Sub

        Public Sub AddIndex(Index As IIndex) Implements IClass.AddIndex
            If IndexList.Any(Function(x) String.Equals(x.Name, Index.Name, StringComparison.OrdinalIgnoreCase)) Then
                Throw New COMException("Index " & Index.Name & " already exists.", &H80040658)
            End If
            For k = 0 To Index.Fields.FieldCount - 1
                If FieldsObj.FindField(Index.Fields.Field(k).Name) < 0 Then Throw New COMException("Field " & Index.Fields.Field(k).Name & " not found.", &H80040654)
            Next
            IndexList.Add(Index)
            Dirty = True
            WorkspaceObj?.SchemaChanged()
        End Sub

        Public Sub DeleteIndex(Index As IIndex) Implements IClass.DeleteIndex
            Dim i = IndexList.IndexOf(Index)
            If i < 0 Then i = IndexList.FindIndex(Function(x) String.Equals(x.Name, Index.Name, StringComparison.OrdinalIgnoreCase))
            If i < 0 Then Throw New COMException("Index " & Index.Name & " not found.", &H80040659)
            IndexList.RemoveAt(i)
            Dirty = True
            WorkspaceObj?.SchemaChanged()
        End Sub

        Public ReadOnly Property AliasName As String Implements IObjectClass.AliasName
            Get
                Return If(String.IsNullOrEmpty(AliasNameValue), TableName, AliasNameValue)
            End Get
        End Property

        Public ReadOnly Property ObjectClassID As Integer Implements IObjectClass.ObjectClassID
            Get
                Return ClassId
            End Get
        End Property

        ' ---- IDataset ----

        Public ReadOnly Property Name As String Implements IDataset.Name
            Get
                Return TableName
            End Get
        End Property

        Public ReadOnly Property BrowseName As String Implements IDataset.BrowseName
            Get
                Return TableName
            End Get
        End Property

        Public Overridable ReadOnly Property Type As esriDatasetType Implements IDataset.Type
            Get
                Return esriDatasetType.esriDTTable
            End Get
        End Property

        Public ReadOnly Property Workspace As IWorkspace Implements IDataset.Workspace
            Get
                Return WorkspaceObj
            End Get
        End Property

        Public ReadOnly Property FullName As IName Implements IDataset.FullName
            Get
                Return New GdbDatasetName With {.Name = TableName, .TypeValue = Type,
                                                .WorkspaceName = If(WorkspaceObj Is Nothing, Nothing, DirectCast(WorkspaceObj.FullName, IWorkspaceName)),
                                                .FeatureDatasetName = If(TypeOf Me Is GdbFeatureClass AndAlso DirectCast(Me, GdbFeatureClass).Dataset IsNot Nothing,
                                                                         DirectCast(DirectCast(Me, GdbFeatureClass).Dataset.FullName, IDatasetName), Nothing)}
            End Get
        End Property

        Public Function CanDelete() As Boolean Implements IDataset.CanDelete
            Return WorkspaceObj IsNot Nothing AndAlso _lock <> esriSchemaLock.esriExclusiveSchemaLock
        End Function

        Public Sub Delete() Implements IDataset.Delete
            WorkspaceObj?.RemoveTable(Me)
        End Sub

        Public Sub Rename(Name As String) Implements IDataset.Rename
            WorkspaceObj?.RenameTable(Me, Name)
        End Sub

        ' ---- ISchemaLock, IClassSchemaEdit, ISubtypes ----

        Public Sub ChangeSchemaLock(schemaLock As esriSchemaLock) Implements ISchemaLock.ChangeSchemaLock
            ' The stub only records the requested lock and never refuses a change; in ArcObjects
            ' asking for an exclusive lock fails while other shared locks are held on the class.
            _lock = schemaLock
        End Sub

        Public Sub GetCurrentSchemaLocks(<Out> ByRef SchemaLockInfo As IEnumSchemaLockInfo) Implements ISchemaLock.GetCurrentSchemaLocks
            SchemaLockInfo = New GdbEnumSchemaLockInfo(New List(Of ISchemaLockInfo) From {New GdbSchemaLockInfo With {.SchemaLockType = _lock}})
        End Sub

        Public Sub AlterDomain(FieldName As String, Domain As IDomain) Implements IClassSchemaEdit.AlterDomain
            Dim i = FieldsObj.FindField(FieldName)
            If i < 0 Then Throw New COMException("Field " & FieldName & " not found.", &H80040654)
            Dim f = TryCast(FieldsObj.Field(i), FieldClass)
            If f Is Nothing Then
                f = CopyField(FieldsObj.Field(i))
                FieldsObj.Field_2(i) = f
            End If
            f.Domain = Domain
            Dirty = True
            WorkspaceObj?.SchemaChanged()
        End Sub

        ''' <summary>
        ''' Does nothing in this stub; in ArcObjects this registers the table with the geodatabase
        ''' as an object class.
        ''' </summary>
        Public Sub RegisterAsObjectClass(OIDFieldName As String, ConfigKeyword As String) Implements IClassSchemaEdit.RegisterAsObjectClass
        End Sub

        ''' <summary>
        ''' SubtypeCode is ignored in this stub, which always gives the field's own default value;
        ''' in ArcObjects each subtype can have its own default value for a field.
        ''' </summary>
        Public ReadOnly Property DefaultValue(SubtypeCode As Integer, FieldName As String) As Object Implements ISubtypes.DefaultValue
            Get
                Dim i = FieldsObj.FindField(FieldName)
                Return If(i < 0, Nothing, FieldsObj.Field(i).DefaultValue)
            End Get
        End Property

        ''' <summary>
        ''' SubtypeCode is ignored in this stub, which always gives the field's own domain; in
        ''' ArcObjects each subtype can have its own domain for a field.
        ''' </summary>
        Public ReadOnly Property Domain(SubtypeCode As Integer, FieldName As String) As IDomain Implements ISubtypes.Domain
            Get
                Dim i = FieldsObj.FindField(FieldName)
                Return If(i < 0, Nothing, FieldsObj.Field(i).Domain)
            End Get
        End Property
    End Class

    ''' <summary>A feature class: a table with a shape field, and the shape's length and area kept in their fields.</summary>
    Public Class GdbFeatureClass
        Inherits GdbTable
        Implements IFeatureClass, IGeoDataset, IFeatureClassLoad, IFeatureClassManage, IGeoDatasetSchemaEdit

        ' set by Recompute, which the base constructor calls (so no initial values here)
        Friend ShapeIndex As Integer
        Friend LengthIndex As Integer
        Friend AreaIndex As Integer
        Friend FeatureTypeValue As esriFeatureType = esriFeatureType.esriFTSimple
        Friend Dataset As GdbFeatureDataset

        Friend Sub New(workspace As GdbWorkspace, name As String, fields As FieldsClass)
            MyBase.New(workspace, name, fields)
        End Sub

        Friend Overrides Sub Recompute()
            MyBase.Recompute()
            ShapeIndex = -1 : LengthIndex = -1 : AreaIndex = -1
            For i = 0 To FieldsObj.FieldCount - 1
                If FieldsObj.Field(i).Type = esriFieldType.esriFieldTypeGeometry Then ShapeIndex = i : Exit For
            Next
            If ShapeIndex >= 0 AndAlso (WorkspaceObj Is Nothing OrElse WorkspaceObj.Kind <> GdbKind.Shapefile) Then
                Dim shapeName = FieldsObj.Field(ShapeIndex).Name
                LengthIndex = FieldsObj.FindField(shapeName & "_Length")
                AreaIndex = FieldsObj.FindField(shapeName & "_Area")
                If LengthIndex >= 0 AndAlso FieldsObj.Field(LengthIndex).Editable Then LengthIndex = -1
                If AreaIndex >= 0 AndAlso FieldsObj.Field(AreaIndex).Editable Then AreaIndex = -1
            End If
        End Sub

        Friend Overrides Function MakeRow(values As Object(), oid As Integer) As GdbRow
            Return New GdbFeature(Me, values, oid)
        End Function

        Friend Overrides Sub FillComputed(record As Object())
            Dim g = TryCast(record(ShapeIndex), Geometry)
            If LengthIndex >= 0 Then record(LengthIndex) = If(g Is Nothing, CObj(DBNull.Value), g.Length)
            If AreaIndex >= 0 Then record(AreaIndex) = If(g Is Nothing, CObj(DBNull.Value), g.Area)
        End Sub

        Friend ReadOnly Property SpatialReferenceValue As ISpatialReference
            Get
                Return FieldsObj.Field(ShapeIndex).GeometryDef?.SpatialReference
            End Get
        End Property

        Public Overrides ReadOnly Property Type As esriDatasetType
            Get
                Return esriDatasetType.esriDTFeatureClass
            End Get
        End Property

        ' ---- IFeatureClass ----

        Public ReadOnly Property ShapeFieldName As String Implements IFeatureClass.ShapeFieldName
            Get
                Return FieldsObj.Field(ShapeIndex).Name
            End Get
        End Property

        Public ReadOnly Property ShapeType As esriGeometryType Implements IFeatureClass.ShapeType
            Get
                Dim def = FieldsObj.Field(ShapeIndex).GeometryDef
                Return If(def Is Nothing, esriGeometryType.esriGeometryNull, def.GeometryType)
            End Get
        End Property

        Public ReadOnly Property FeatureType As esriFeatureType Implements IFeatureClass.FeatureType
            Get
                Return FeatureTypeValue
            End Get
        End Property

        Public ReadOnly Property AreaField As IField Implements IFeatureClass.AreaField
            Get
                Return If(AreaIndex >= 0, FieldsObj.Field(AreaIndex), Nothing)
            End Get
        End Property

        Public ReadOnly Property LengthField As IField Implements IFeatureClass.LengthField
            Get
                Return If(LengthIndex >= 0, FieldsObj.Field(LengthIndex), Nothing)
            End Get
        End Property

        Public ReadOnly Property FeatureDataset As IFeatureDataset Implements IFeatureClass.FeatureDataset
            Get
                Return Dataset
            End Get
        End Property

        Public Function CreateFeature() As IFeature Implements IFeatureClass.CreateFeature
            Return DirectCast(CreateRow(), IFeature)
        End Function

        Public Function CreateFeatureBuffer() As IFeatureBuffer Implements IFeatureClass.CreateFeatureBuffer
            Return DirectCast(CreateRowBuffer(), IFeatureBuffer)
        End Function

        Public Function GetFeature(ID As Integer) As IFeature Implements IFeatureClass.GetFeature
            Return DirectCast(GetRow(ID), IFeature)
        End Function

        Public Function GetFeatures(fids As Object, Recycling As Boolean) As IFeatureCursor Implements IFeatureClass.GetFeatures
            Return DirectCast(GetRows(fids, Recycling), IFeatureCursor)
        End Function

        Public Function FeatureCount(QueryFilter As IQueryFilter) As Integer Implements IFeatureClass.FeatureCount
            Return RowCount(QueryFilter)
        End Function

        Public Function InsertFeatures(useBuffering As Boolean) As IFeatureCursor Implements IFeatureClass.Insert
            Return DirectCast(Insert(useBuffering), IFeatureCursor)
        End Function

        Public Function SearchFeatures(filter As IQueryFilter, Recycling As Boolean) As IFeatureCursor Implements IFeatureClass.Search
            Return DirectCast(Search(filter, Recycling), IFeatureCursor)
        End Function

        Public Function UpdateFeatures(filter As IQueryFilter, Recycling As Boolean) As IFeatureCursor Implements IFeatureClass.Update
            Return DirectCast(Update(filter, Recycling), IFeatureCursor)
        End Function

        Public Function SelectFeatures(QueryFilter As IQueryFilter, selType As esriSelectionType, selOption As esriSelectionOption, selectionContainer As IWorkspace) As ISelectionSet Implements IFeatureClass.Select
            Return [Select](QueryFilter, selType, selOption, selectionContainer)
        End Function

        ' ---- IGeoDataset and the rest ----

        ''' <summary>The extent of the shapes (an empty envelope when there are none).</summary>
        Public ReadOnly Property Extent As IEnvelope Implements IGeoDataset.Extent
            Get
                Dim env As New Envelope()
                For Each values In Records.Values
                    Dim g = TryCast(values(ShapeIndex), Geometry)
                    If g IsNot Nothing AndAlso Not g.IsEmpty Then env.ExpandToInclude(g.EnvelopeInternal)
                Next
                Dim result As New EnvelopeClass()
                If Not env.IsNull Then result.PutCoords(env.MinX, env.MinY, env.MaxX, env.MaxY)
                result.SpatialReference = SpatialReferenceValue
                Return result
            End Get
        End Property

        Public ReadOnly Property SpatialReference As ISpatialReference Implements IGeoDataset.SpatialReference
            Get
                Return SpatialReferenceValue
            End Get
        End Property

        ''' <summary>
        ''' The flag is only stored and changes nothing in this stub; in ArcObjects load-only mode
        ''' suspends spatial index and extent upkeep until it is turned off.
        ''' </summary>
        Public Property LoadOnlyMode As Boolean Implements IFeatureClassLoad.LoadOnlyMode

        ''' <summary>
        ''' Does nothing in this stub, where Extent is worked out from the rows on every read; in
        ''' ArcObjects this recalculates the extent stored for the feature class.
        ''' </summary>
        Public Sub UpdateExtent() Implements IFeatureClassManage.UpdateExtent
        End Sub

        Public Sub AlterSpatialReference(SpatialReference As ISpatialReference) Implements IGeoDatasetSchemaEdit.AlterSpatialReference
            Dim def = TryCast(FieldsObj.Field(ShapeIndex).GeometryDef, GeometryDefClass)
            If def IsNot Nothing Then def.SpatialReference = SpatialReference
            Dirty = True
            WorkspaceObj?.SchemaChanged()
        End Sub

        Public ReadOnly Property CanAlterSpatialReference As Boolean Implements IGeoDatasetSchemaEdit.CanAlterSpatialReference
            Get
                Return True
            End Get
        End Property
    End Class

    ''' <summary>A feature dataset: a named group of feature classes with one spatial reference.</summary>
    Public Class GdbFeatureDataset
        Implements IFeatureDataset, IDataset, IGeoDataset, IFeatureClassContainer

        Friend ReadOnly WorkspaceObj As GdbWorkspace
        Friend DatasetName As String
        Friend SpatialReferenceValue As ISpatialReference

        Friend Sub New(workspace As GdbWorkspace, name As String, spatialReference As ISpatialReference)
            WorkspaceObj = workspace
            DatasetName = name
            SpatialReferenceValue = spatialReference
        End Sub

        Friend Function Classes() As List(Of GdbFeatureClass)
            Return WorkspaceObj.Tables.OfType(Of GdbFeatureClass)().Where(Function(c) c.Dataset Is Me).ToList()
        End Function

        Public ReadOnly Property Subsets As IEnumDataset Implements IFeatureDataset.Subsets
            Get
                Return New GdbEnumDataset(Classes().Cast(Of IDataset)())
            End Get
        End Property

        Public ReadOnly Property ClassByName(Name As String) As IFeatureClass Implements IFeatureClassContainer.ClassByName
            Get
                Return Classes().FirstOrDefault(Function(c) String.Equals(c.TableName, Name, StringComparison.OrdinalIgnoreCase))
            End Get
        End Property

        Public ReadOnly Property ClassCount As Integer Implements IFeatureClassContainer.ClassCount
            Get
                Return Classes().Count
            End Get
        End Property

        Public ReadOnly Property Name As String Implements IDataset.Name
            Get
                Return DatasetName
            End Get
        End Property

        Public ReadOnly Property BrowseName As String Implements IDataset.BrowseName
            Get
                Return DatasetName
            End Get
        End Property

        Public ReadOnly Property Type As esriDatasetType Implements IDataset.Type
            Get
                Return esriDatasetType.esriDTFeatureDataset
            End Get
        End Property

        Public ReadOnly Property Workspace As IWorkspace Implements IDataset.Workspace
            Get
                Return WorkspaceObj
            End Get
        End Property

        Public ReadOnly Property FullName As IName Implements IDataset.FullName
            Get
                Return New GdbDatasetName With {.Name = DatasetName, .TypeValue = esriDatasetType.esriDTFeatureDataset,
                                                .WorkspaceName = DirectCast(WorkspaceObj.FullName, IWorkspaceName)}
            End Get
        End Property

        Public Function CanDelete() As Boolean Implements IDataset.CanDelete
            Return True
        End Function

        Public Sub Delete() Implements IDataset.Delete
            For Each c In Classes()
                WorkspaceObj.RemoveTable(c)
            Next
            WorkspaceObj.FeatureDatasets.Remove(Me)
            WorkspaceObj.SchemaChanged()
        End Sub

        Public Sub Rename(Name As String) Implements IDataset.Rename
            DatasetName = Name
            For Each c In Classes()
                c.Dirty = True
            Next
            WorkspaceObj.SchemaChanged()
        End Sub

        Public ReadOnly Property Extent As IEnvelope Implements IGeoDataset.Extent
            Get
                Dim result As New EnvelopeClass()
                Dim first = True
                For Each c In Classes()
                    Dim e = c.Extent
                    If e.IsEmpty Then Continue For
                    If first Then result.PutCoords(e.XMin, e.YMin, e.XMax, e.YMax) : first = False Else result.Union(e)
                Next
                result.SpatialReference = SpatialReferenceValue
                Return result
            End Get
        End Property

        Public ReadOnly Property SpatialReference As ISpatialReference Implements IGeoDataset.SpatialReference
            Get
                Return SpatialReferenceValue
            End Get
        End Property
    End Class
End Namespace
