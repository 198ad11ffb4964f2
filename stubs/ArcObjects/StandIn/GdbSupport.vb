' Plain stand-in for ESRI ArcObjects: selection sets, names, enumerators, spatial filters and query defs of the stand-in geodatabase.
Imports NetTopologySuite.Geometries
Imports NetTopologySuite.Geometries.Prepared

Namespace ArcObjectsStandIn
    ''' <summary>A set of object ids of one table.</summary>
    Public Class GdbSelectionSet
        Implements ISelectionSet, ISelectionSet2

        Friend ReadOnly Table As GdbTable
        Friend ReadOnly Ids As SortedSet(Of Integer)

        Friend Sub New(table As GdbTable, ids As IEnumerable(Of Integer))
            Me.Table = table
            Me.Ids = New SortedSet(Of Integer)(ids)
        End Sub

        Public ReadOnly Property IDs_ As IEnumIDs Implements ISelectionSet.IDs
            Get
                Return New GdbEnumIDs(Ids.ToList())
            End Get
        End Property

        Public ReadOnly Property Count As Integer Implements ISelectionSet.Count
            Get
                Return Ids.Count
            End Get
        End Property

        ''' <summary>
        ''' Recycling is ignored in this stub, while in ArcObjects a true value gives a recycling
        ''' cursor that reuses one row object for each row it fetches.
        ''' </summary>
        Public Sub Search(QueryFilter As IQueryFilter, Recycling As Boolean, <Out> ByRef Cursor As ICursor) Implements ISelectionSet.Search
            Cursor = Table.NewCursor(Table.Matching(QueryFilter, Ids), GdbCursorMode.Search)
        End Sub

        ''' <summary>
        ''' Recycling is ignored here too, unlike ArcObjects, where it chooses whether the update
        ''' cursor reuses one row object.
        ''' </summary>
        Public Sub Update(QueryFilter As IQueryFilter, Recycling As Boolean, <Out> ByRef Cursor As ICursor) Implements ISelectionSet2.Update
            Cursor = Table.NewCursor(Table.Matching(QueryFilter, Ids), GdbCursorMode.Update)
        End Sub

        Public Sub Add(OID As Integer) Implements ISelectionSet.Add
            Ids.Add(OID)
        End Sub

        ''' <summary>Adds the count ids that start at the element given (callers hand the first element of their array).</summary>
        Public Sub AddList(count As Integer, ByRef oidList As Integer) Implements ISelectionSet.AddList
            For i As Integer = 0 To count - 1
                Ids.Add(System.Runtime.CompilerServices.Unsafe.Add(oidList, i))
            Next
        End Sub

        Public Sub RemoveList(count As Integer, ByRef oidList As Integer) Implements ISelectionSet.RemoveList
            For i As Integer = 0 To count - 1
                Ids.Remove(System.Runtime.CompilerServices.Unsafe.Add(oidList, i))
            Next
        End Sub

        Public Sub Combine(otherSet As ISelectionSet, setOp As esriSetOperation, <Out> ByRef resultSet As ISelectionSet) Implements ISelectionSet.Combine
            Dim other As New SortedSet(Of Integer)
            If otherSet IsNot Nothing Then other.UnionWith(Gp.IdsOf(otherSet))
            Dim result As New SortedSet(Of Integer)(Ids)
            Select Case setOp
                Case esriSetOperation.esriSetUnion : result.UnionWith(other)
                Case esriSetOperation.esriSetIntersection : result.IntersectWith(other)
                Case esriSetOperation.esriSetDifference : result.ExceptWith(other)
                Case Else : result.SymmetricExceptWith(other)
            End Select
            resultSet = New GdbSelectionSet(Table, result)
        End Sub
    End Class

    ''' <summary>The test a spatial filter makes between its geometry (the query) and a row's shape (the target).</summary>
    Friend Class GdbSpatialTest
        Private _query As Geometry
        Private _prepared As IPreparedGeometry
        Private _envelope As Envelope
        Private _relation As esriSpatialRelEnum
        Private _pattern As String
        Private _tolerance As Double

        ''' <summary>The test, or Nothing when the filter is not spatial (or has no geometry).</summary>
        Friend Shared Function Create(filter As ISpatialFilter, table As GdbTable) As GdbSpatialTest
            If filter Is Nothing OrElse filter.Geometry Is Nothing Then Return Nothing
            Dim fc = TryCast(table, GdbFeatureClass)
            ' a query geometry in another coordinate system is projected to the class's, as the geodatabase does
            Dim target = fc?.SpatialReferenceValue
            Dim q = NtsBridge.ProjectedBetween(NtsBridge.ToNts(filter.Geometry), filter.Geometry.SpatialReference, target)
            Dim t As New GdbSpatialTest With {._query = q, ._relation = filter.SpatialRel, ._envelope = New Envelope(q.EnvelopeInternal)}
            Dim sr = If(target, filter.Geometry.SpatialReference)
            t._tolerance = Tolerance(sr)
            t._envelope.ExpandBy(t._tolerance)
            If Not q.IsEmpty Then t._prepared = PreparedGeometryFactory.Prepare(q)
            If t._relation = esriSpatialRelEnum.esriSpatialRelRelation Then
                Dim d = If(filter.SpatialRelDescription, "")
                Dim a = d.IndexOf("'"c), b = d.LastIndexOf("'"c)
                t._pattern = If(a >= 0 AndAlso b > a, d.Substring(a + 1, b - a - 1), d).Trim()
            End If
            Return t
        End Function

        ''' <summary>The spatial reference's XY tolerance, else a thousandth of the unit (a hundred-millionth of a degree).</summary>
        Friend Shared Function Tolerance(sr As ISpatialReference) As Double
            Try
                Dim t = TryCast(sr, ISpatialReferenceTolerance)
                If t IsNot Nothing AndAlso t.XYTolerance > 0 AndAlso Not Double.IsNaN(t.XYTolerance) Then Return t.XYTolerance
            Catch ex As Exception
            End Try
            Return If(TypeOf sr Is IGeographicCoordinateSystem, 0.00000001, 0.001)
        End Function

        Friend Function Test(shape As Object) As Boolean
            Dim g = TryCast(shape, Geometry)
            If g Is Nothing OrElse g.IsEmpty OrElse _prepared Is Nothing Then Return False
            If _relation <> esriSpatialRelEnum.esriSpatialRelRelation AndAlso Not _envelope.Intersects(g.EnvelopeInternal) Then Return False
            Select Case _relation
                Case esriSpatialRelEnum.esriSpatialRelEnvelopeIntersects, esriSpatialRelEnum.esriSpatialRelIndexIntersects
                    Return True
                Case esriSpatialRelEnum.esriSpatialRelTouches
                    Return _query.Touches(g)
                Case esriSpatialRelEnum.esriSpatialRelOverlaps
                    Return _query.Overlaps(g)
                Case esriSpatialRelEnum.esriSpatialRelCrosses
                    Return _query.Crosses(g)
                Case esriSpatialRelEnum.esriSpatialRelWithin
                    Return _prepared.Within(g)
                Case esriSpatialRelEnum.esriSpatialRelContains
                    Return _prepared.Contains(g)
                Case esriSpatialRelEnum.esriSpatialRelRelation
                    Return _query.Relate(g, _pattern)
                Case Else
                    Return _prepared.Intersects(g) OrElse (_tolerance > 0 AndAlso _query.IsWithinDistance(g, _tolerance))
            End Select
        End Function
    End Class

    ''' <summary>A query over one table or two joined tables (the rows of both that the where clause pairs).</summary>
    Public Class GdbQueryDef
        Implements IQueryDef

        Private ReadOnly _workspace As GdbWorkspace

        Friend Sub New(workspace As GdbWorkspace)
            _workspace = workspace
        End Sub

        Public Property Tables As String Implements IQueryDef.Tables
        Public Property SubFields As String Implements IQueryDef.SubFields
        Public Property WhereClause As String Implements IQueryDef.WhereClause

        ''' <summary>A cursor over the joined rows; their fields are named table.field, and the first shape is the rows' shape.</summary>
        Public Function Evaluate() As ICursor Implements IQueryDef.Evaluate
            ' SubFields is never read, so the cursor carries every field of every listed table,
            ' while in ArcObjects SubFields limits the cursor to the fields it names.
            Dim sources = If(Tables, "").Split(","c).Select(Function(n) n.Trim()).Where(Function(n) n.Length > 0).Select(
                Function(n)
                    Dim t = _workspace.FindTable(n)
                    If t Is Nothing Then Throw New COMException("Table " & n & " not found.", &H80040351)
                    Return t
                End Function).ToList()
            If sources.Count = 0 Then Throw New COMException("The query has no table.", &H80040358)
            If sources.Count = 1 Then
                Return sources(0).Search(New QueryFilterClass With {.WhereClause = WhereClause}, False)
            End If
            Dim joined = GdbJoin.Empty(sources)
            Dim sql = joined.ParseWhere(WhereClause)
            Dim combos As IEnumerable(Of Object()) = {New Object() {}}
            For Each t In sources
                Dim rows = t.Records.Values.ToList()
                combos = combos.SelectMany(Function(c) rows.Select(Function(r) c.Concat(r).ToArray()))
            Next
            For Each values In combos
                If sql.Matches(values) Then joined.AddRecord(values)
            Next
            Return joined.Search(Nothing, False)
        End Function
    End Class

    ''' <summary>Joined tables: fields named table.field, the first shape the rows' shape (the others kept as blobs).</summary>
    Friend Module GdbJoin
        Friend Function Empty(sources As List(Of GdbTable)) As GdbTable
            Dim fields As New FieldsClass()
            Dim shapeColumn = -1
            For Each t In sources
                For i = 0 To t.FieldsObj.FieldCount - 1
                    Dim f = GdbTable.CopyField(t.FieldsObj.Field(i))
                    f.Name = t.TableName & "." & f.Name
                    If f.Type = esriFieldType.esriFieldTypeOID Then f.Type = esriFieldType.esriFieldTypeInteger
                    If f.Type = esriFieldType.esriFieldTypeGeometry Then
                        If shapeColumn >= 0 Then f.Type = esriFieldType.esriFieldTypeBlob Else shapeColumn = fields.FieldCount
                    End If
                    fields.AddField(f)
                Next
            Next
            Dim name = String.Join("_", sources.Select(Function(t) t.TableName))
            Return If(shapeColumn >= 0, New GdbFeatureClass(Nothing, name, fields), New GdbTable(Nothing, name, fields))
        End Function
    End Module

    ''' <summary>A relationship class kept in memory: origin and destination classes and their key fields.</summary>
    Public Class GdbRelationshipClass
        Implements IRelationshipClass

        Friend Name As String
        Friend OriginClassValue, DestinationClassValue As IObjectClass
        Friend OriginKey, DestinationKey As String
        Friend Cardinality As esriRelCardinality

        Public ReadOnly Property OriginClass As IObjectClass Implements IRelationshipClass.OriginClass
            Get
                Return OriginClassValue
            End Get
        End Property

        Public ReadOnly Property DestinationClass As IObjectClass Implements IRelationshipClass.DestinationClass
            Get
                Return DestinationClassValue
            End Get
        End Property
    End Class

    ''' <summary>The name of a workspace: its path and factory; Open opens it.</summary>
    Public Class GdbWorkspaceName
        Implements IWorkspaceName, IName

        Friend Factory As IWorkspaceFactory
        Public Property PathName As String Implements IWorkspaceName.PathName
        Public Property WorkspaceFactoryProgID As String Implements IWorkspaceName.WorkspaceFactoryProgID

        Public ReadOnly Property WorkspaceFactory As IWorkspaceFactory Implements IWorkspaceName.WorkspaceFactory
            Get
                If Factory Is Nothing Then
                    Select Case If(WorkspaceFactoryProgID, "").ToLowerInvariant().Replace(".1", "")
                        Case "esridatasourcesgdb.accessworkspacefactory" : Factory = New ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass()
                        Case "esridatasourcesfile.shapefileworkspacefactory" : Factory = New ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass()
                        Case "esridatasourcesgdb.inmemoryworkspacefactory" : Factory = New ESRI.ArcGIS.DataSourcesGDB.InMemoryWorkspaceFactoryClass()
                        Case Else : Factory = New ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactoryClass()
                    End Select
                End If
                Return Factory
            End Get
        End Property

        Public Function Open() As Object Implements IName.Open
            Dim ws = GdbWorkspace.Find(PathName)
            If ws IsNot Nothing Then Return ws
            Return WorkspaceFactory.OpenFromFile(PathName, 0)
        End Function
    End Class

    ''' <summary>The name of a table, feature class or feature dataset in a workspace; Open opens it.</summary>
    Public Class GdbDatasetName
        Implements IDatasetName, IFeatureClassName, IName

        Friend TypeValue As esriDatasetType
        Public Property Name As String Implements IDatasetName.Name
        Public Property WorkspaceName As IWorkspaceName Implements IDatasetName.WorkspaceName
        Public Property FeatureDatasetName As IDatasetName Implements IFeatureClassName.FeatureDatasetName

        Public ReadOnly Property Type As esriDatasetType Implements IDatasetName.Type
            Get
                Return TypeValue
            End Get
        End Property

        Public Function Open() As Object Implements IName.Open
            Dim ws = DirectCast(DirectCast(WorkspaceName, IName).Open(), IFeatureWorkspace)
            If TypeValue = esriDatasetType.esriDTFeatureDataset Then Return ws.OpenFeatureDataset(Name)
            Return ws.OpenTable(Name)
        End Function
    End Class

    Friend Class GdbEnumDataset
        Inherits ListEnumerator(Of IDataset)
        Implements IEnumDataset
        Public Sub New(items As IEnumerable(Of IDataset))
            MyBase.New(items.ToList())
        End Sub
        Public Function [Next]() As IDataset Implements IEnumDataset.Next
            Return NextItem()
        End Function
        Public Sub Reset() Implements IEnumDataset.Reset
            ResetPosition()
        End Sub
    End Class

    Friend Class GdbEnumDatasetName
        Inherits ListEnumerator(Of IDatasetName)
        Implements IEnumDatasetName
        Public Sub New(items As IEnumerable(Of IDatasetName))
            MyBase.New(items.ToList())
        End Sub
        Public Function [Next]() As IDatasetName Implements IEnumDatasetName.Next
            Return NextItem()
        End Function
        Public Sub Reset() Implements IEnumDatasetName.Reset
            ResetPosition()
        End Sub
    End Class

    Friend Class GdbEnumDomain
        Inherits ListEnumerator(Of IDomain)
        Implements IEnumDomain
        Public Sub New(items As List(Of IDomain))
            MyBase.New(items)
        End Sub
        Public Function [Next]() As IDomain Implements IEnumDomain.Next
            Return NextItem()
        End Function
        Public Sub Reset() Implements IEnumDomain.Reset
            ResetPosition()
        End Sub
    End Class

    ''' <summary>Object ids one by one; -1 after the last.</summary>
    Friend Class GdbEnumIDs
        Inherits ListEnumerator(Of Integer)
        Implements IEnumIDs
        Public Sub New(items As List(Of Integer))
            MyBase.New(items, -1)
        End Sub
        Public Function [Next]() As Integer Implements IEnumIDs.Next
            Return NextItem()
        End Function
        Public Sub Reset() Implements IEnumIDs.Reset
            ResetPosition()
        End Sub
    End Class

    Friend Class GdbIndexes
        Implements IIndexes
        Private ReadOnly _items As List(Of IIndex)
        Public Sub New(items As List(Of IIndex))
            _items = items
        End Sub
        Public ReadOnly Property IndexCount As Integer Implements IIndexes.IndexCount
            Get
                Return _items.Count
            End Get
        End Property
        Public ReadOnly Property Index(i As Integer) As IIndex Implements IIndexes.Index
            Get
                Return _items(i)
            End Get
        End Property
        Public Function FindIndexesByFieldName(FieldName As String) As IEnumIndex Implements IIndexes.FindIndexesByFieldName
            Return New GdbEnumIndex(_items.Where(Function(x) Enumerable.Range(0, x.Fields.FieldCount).Any(
                Function(k) String.Equals(x.Fields.Field(k).Name, FieldName, StringComparison.OrdinalIgnoreCase))).ToList())
        End Function
    End Class

    Friend Class GdbEnumIndex
        Inherits ListEnumerator(Of IIndex)
        Implements IEnumIndex
        Public Sub New(items As List(Of IIndex))
            MyBase.New(items)
        End Sub
        Public Function [Next]() As IIndex Implements IEnumIndex.Next
            Return NextItem()
        End Function
        Public Sub Reset() Implements IEnumIndex.Reset
            ResetPosition()
        End Sub
    End Class

    Friend Class GdbSchemaLockInfo
        Implements ISchemaLockInfo
        Public Property SchemaLockType As esriSchemaLock Implements ISchemaLockInfo.SchemaLockType
    End Class

    Friend Class GdbEnumSchemaLockInfo
        Inherits ListEnumerator(Of ISchemaLockInfo)
        Implements IEnumSchemaLockInfo
        Public Sub New(items As List(Of ISchemaLockInfo))
            MyBase.New(items)
        End Sub
        Public Function [Next]() As ISchemaLockInfo Implements IEnumSchemaLockInfo.Next
            Return NextItem()
        End Function
        Public Sub Reset() Implements IEnumSchemaLockInfo.Reset
            ResetPosition()
        End Sub
    End Class
End Namespace
