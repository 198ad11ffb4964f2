' Plain stand-in for ESRI ArcObjects: the rows, features, row buffers and cursors of the stand-in geodatabase.
Imports NetTopologySuite.Geometries
Imports EsriGeometry = ESRI.ArcGIS.Geometry.IGeometry

Namespace ArcObjectsStandIn
    ''' <summary>A row (or row buffer) of a table: its own copy of the values, written to the table by Store.</summary>
    Public Class GdbRow
        Implements IRow, IObject, IRowBuffer, IRowChanges, IRowSubtypes

        Friend ReadOnly Table As GdbTable
        ''' <summary>The values; the shape as the NetTopologySuite geometry read from the table (see GdbFeature).</summary>
        Friend Values As Object()
        Friend Original As Object()
        Friend OidValue As Integer
        Friend IsNew As Boolean
        Friend IsBuffer As Boolean
        Private _set As HashSet(Of Integer)

        Friend Sub New(table As GdbTable, values As Object(), oid As Integer)
            Me.Table = table
            Me.Values = values
            Original = DirectCast(values.Clone(), Object())
            OidValue = oid
        End Sub

        Friend Function WasSet(index As Integer) As Boolean
            Return _set IsNot Nothing AndAlso _set.Contains(index)
        End Function

        ''' <summary>The values as the table keeps them.</summary>
        Friend Overridable Function ToRecord() As Object()
            Dim record = DirectCast(Values.Clone(), Object())
            If Table.OidIndex >= 0 Then record(Table.OidIndex) = If(OidValue >= 0, CObj(OidValue), DBNull.Value)
            Return record
        End Function

        ''' <summary>After the row was written: it is no longer new, and its values are its original ones.</summary>
        Friend Overridable Sub Stored(record As Object())
            IsNew = False
            For i = 0 To record.Length - 1
                If Not Table.FieldsObj.Field(i).Editable Then Values(i) = record(i)
            Next
            Original = DirectCast(record.Clone(), Object())
        End Sub

        Public Overridable Property Value(Index As Integer) As Object Implements IRowBuffer.Value
            Get
                If Index = Table.OidIndex Then Return If(IsBuffer, CObj(DBNull.Value), OidValue)
                Return Values(Index)
            End Get
            Set(v As Object)
                If Index = Table.OidIndex Then Return
                Values(Index) = Table.ConvertValue(Index, v)
                If _set Is Nothing Then _set = New HashSet(Of Integer)
                _set.Add(Index)
            End Set
        End Property

        Public ReadOnly Property Fields As IFields Implements IRowBuffer.Fields
            Get
                Return Table.FieldsObj
            End Get
        End Property

        Public ReadOnly Property HasOID As Boolean Implements IRow.HasOID
            Get
                Return Table.OidIndex >= 0
            End Get
        End Property

        Public ReadOnly Property OID As Integer Implements IRow.OID
            Get
                Return OidValue
            End Get
        End Property

        Private ReadOnly Property IRow_Table As ITable Implements IRow.Table
            Get
                Return Table
            End Get
        End Property

        Public ReadOnly Property [Class] As IObjectClass Implements IObject.Class
            Get
                Return Table
            End Get
        End Property

        Public Sub Store() Implements IRow.Store
            If IsBuffer Then Throw New COMException("A row buffer cannot be stored; insert it with a cursor.", &H80040952)
            Table.StoreRow(Me, True)
        End Sub

        Public Sub Delete() Implements IRow.Delete
            Table.DeleteRow(Me, True)
        End Sub

        Public Overridable ReadOnly Property OriginalValue(Index As Integer) As Object Implements IRowChanges.OriginalValue
            Get
                Return Original(Index)
            End Get
        End Property

        Public Overridable ReadOnly Property ValueChanged(Index As Integer) As Boolean Implements IRowChanges.ValueChanged
            Get
                Return Not Object.Equals(Original(Index), Values(Index))
            End Get
        End Property

        ''' <summary>
        ''' SubtypeCode in this stub is a separate value that is not tied to the row's values, so
        ''' setting it changes no field. In ArcObjects it reads and writes the class's subtype
        ''' field.
        ''' </summary>
        Public Property SubtypeCode As Integer Implements IRowSubtypes.SubtypeCode
    End Class

    ''' <summary>A feature: a row whose shape is a stand-in geometry while it is in use, and a NetTopologySuite geometry in the table.</summary>
    Public Class GdbFeature
        Inherits GdbRow
        Implements IFeature, IFeatureBuffer, IFeatureChanges, IFeatureDraw

        Private _shape As EsriGeometry
        Private _shapeLoaded As Boolean

        Friend Sub New(table As GdbFeatureClass, values As Object(), oid As Integer)
            MyBase.New(table, values, oid)
        End Sub

        Private ReadOnly Property FeatureClass As GdbFeatureClass
            Get
                Return DirectCast(Table, GdbFeatureClass)
            End Get
        End Property

        Friend Overrides Function ToRecord() As Object()
            Dim record = MyBase.ToRecord()
            Dim si = FeatureClass.ShapeIndex
            If _shapeLoaded Then record(si) = If(_shape Is Nothing, CObj(DBNull.Value), ShapeInClassSystem(_shape))
            FeatureClass.FillComputed(record)
            Return record
        End Function

        ''' <summary>The shape as the table keeps it; a shape in another coordinate system is projected to the class's, as
        ''' the geodatabase does when it stores it.</summary>
        Private Function ShapeInClassSystem(shape As EsriGeometry) As Geometry
            Return NtsBridge.ProjectedBetween(NtsBridge.ToNts(shape), shape.SpatialReference, FeatureClass.SpatialReferenceValue)
        End Function

        Friend Overrides Sub Stored(record As Object())
            MyBase.Stored(record)
            Values(FeatureClass.ShapeIndex) = record(FeatureClass.ShapeIndex)
        End Sub

        Public Overrides Property Value(Index As Integer) As Object
            Get
                If Index = FeatureClass.ShapeIndex Then Return If(Shape, CObj(DBNull.Value))
                Return MyBase.Value(Index)
            End Get
            Set(v As Object)
                If Index = FeatureClass.ShapeIndex Then
                    Shape = TryCast(v, EsriGeometry)
                ElseIf Index = FeatureClass.LengthIndex OrElse Index = FeatureClass.AreaIndex Then
                    Return
                Else
                    MyBase.Value(Index) = v
                End If
            End Set
        End Property

        ''' <summary>The shape: the same geometry object until another is set; Store writes a copy of it.</summary>
        Public Property Shape As EsriGeometry Implements IFeature.Shape, IFeatureBuffer.Shape
            Get
                If Not _shapeLoaded Then
                    Dim g = TryCast(Values(FeatureClass.ShapeIndex), Geometry)
                    _shape = If(g Is Nothing, Nothing, NtsBridge.FromNts(g, FeatureClass.SpatialReferenceValue))
                    ' a shape of a Z-aware class is Z-aware, as the geodatabase gives it
                    Dim def = FeatureClass.FieldsObj.Field(FeatureClass.ShapeIndex).GeometryDef
                    If _shape IsNot Nothing AndAlso def IsNot Nothing AndAlso def.HasZ Then DirectCast(_shape, IZAware).ZAware = True
                    _shapeLoaded = True
                End If
                Return _shape
            End Get
            Set(v As EsriGeometry)
                _shape = v
                _shapeLoaded = True
            End Set
        End Property

        Public ReadOnly Property ShapeCopy As EsriGeometry Implements IFeature.ShapeCopy
            Get
                Dim s = Shape
                If s Is Nothing Then Return Nothing
                Return NtsBridge.FromNts(NtsBridge.ToNts(s), If(s.SpatialReference, FeatureClass.SpatialReferenceValue))
            End Get
        End Property

        Public ReadOnly Property Extent As IEnvelope Implements IFeature.Extent
            Get
                Dim s = Shape
                If s Is Nothing Then Return New EnvelopeClass()
                Return s.Envelope
            End Get
        End Property

        Public Overrides ReadOnly Property OriginalValue(Index As Integer) As Object
            Get
                If Index = FeatureClass.ShapeIndex Then Return If(OriginalShape, CObj(DBNull.Value))
                Return MyBase.OriginalValue(Index)
            End Get
        End Property

        Public Overrides ReadOnly Property ValueChanged(Index As Integer) As Boolean
            Get
                If Index = FeatureClass.ShapeIndex Then Return ShapeChanged
                Return MyBase.ValueChanged(Index)
            End Get
        End Property

        Public ReadOnly Property OriginalShape As EsriGeometry Implements IFeatureChanges.OriginalShape
            Get
                Dim g = TryCast(Original(FeatureClass.ShapeIndex), Geometry)
                Return If(g Is Nothing, Nothing, NtsBridge.FromNts(g, FeatureClass.SpatialReferenceValue))
            End Get
        End Property

        Public ReadOnly Property ShapeChanged As Boolean Implements IFeatureChanges.ShapeChanged
            Get
                If Not _shapeLoaded Then Return False
                Dim before = TryCast(Original(FeatureClass.ShapeIndex), Geometry)
                Dim now = If(_shape Is Nothing, Nothing, NtsBridge.ToNts(_shape))
                If before Is Nothing OrElse now Is Nothing Then Return before IsNot now
                Return Not before.EqualsExact(now)
            End Get
        End Property

        ''' <summary>Drawing is plain: nothing is drawn.</summary>
        Public Sub Draw(drawPhase As esriDrawPhase, Display As IDisplay, Symbol As ISymbol, symbolInstalled As Boolean, Geometry As EsriGeometry, DrawStyle As esriDrawStyle) Implements IFeatureDraw.Draw
        End Sub
    End Class

    Public Enum GdbCursorMode
        Search
        Update
        Insert
    End Enum

    ''' <summary>A search, update or insert cursor over a table's rows (the rows a search found when it was made).</summary>
    Public Class GdbCursor
        Implements ICursor, IFeatureCursor

        Private ReadOnly _table As GdbTable
        Private ReadOnly _oids As List(Of Integer)
        Private ReadOnly _mode As GdbCursorMode
        Private _pos As Integer
        Private _current As GdbRow

        Friend Sub New(table As GdbTable, oids As List(Of Integer), mode As GdbCursorMode)
            _table = table
            _oids = If(oids, New List(Of Integer))
            _mode = mode
        End Sub

        Public ReadOnly Property Fields As IFields Implements ICursor.Fields, IFeatureCursor.Fields
            Get
                Return _table.FieldsObj
            End Get
        End Property

        Public Function FindField(Name As String) As Integer Implements ICursor.FindField, IFeatureCursor.FindField
            Return _table.ResolveField(Name)
        End Function

        Public Function NextRow() As IRow Implements ICursor.NextRow
            While _pos < _oids.Count
                Dim row = _table.Fetch(_oids(_pos))
                _pos += 1
                If row IsNot Nothing Then
                    _current = row
                    Return row
                End If
            End While
            _current = Nothing
            Return Nothing
        End Function

        Public Function NextFeature() As IFeature Implements IFeatureCursor.NextFeature
            Return DirectCast(NextRow(), IFeature)
        End Function

        Public Function InsertRow(buffer As IRowBuffer) As Object Implements ICursor.InsertRow
            If _mode <> GdbCursorMode.Insert Then Throw New COMException("Not an insert cursor.", &H80040961)
            Return _table.InsertBuffer(buffer)
        End Function

        Public Function InsertFeature(buffer As IFeatureBuffer) As Object Implements IFeatureCursor.InsertFeature
            Return InsertRow(buffer)
        End Function

        Public Sub UpdateRow(Row As IRow) Implements ICursor.UpdateRow
            If _mode <> GdbCursorMode.Update Then Throw New COMException("Not an update cursor.", &H80040961)
            Dim own = TryCast(Row, GdbRow)
            If own Is Nothing OrElse own.Table IsNot _table Then
                own = _current
                For i = 0 To _table.FieldsObj.FieldCount - 1
                    Dim j = Row.Fields.FindField(_table.FieldsObj.Field(i).Name)
                    If j >= 0 AndAlso i <> _table.OidIndex AndAlso _table.FieldsObj.Field(i).Editable Then own.Value(i) = Row.Value(j)
                Next
            End If
            _table.StoreRow(own, False)
        End Sub

        Public Sub UpdateFeature([Object] As IFeature) Implements IFeatureCursor.UpdateFeature
            UpdateRow([Object])
        End Sub

        Public Sub DeleteRow() Implements ICursor.DeleteRow
            If _mode <> GdbCursorMode.Update OrElse _current Is Nothing Then Throw New COMException("No current row to delete.", &H80040961)
            _table.DeleteRow(_current, False)
        End Sub

        Public Sub DeleteFeature() Implements IFeatureCursor.DeleteFeature
            DeleteRow()
        End Sub

        ''' <summary>
        ''' Flush does nothing in this stub. In ArcObjects, Flush writes the rows an insert cursor
        ''' has buffered to the table.
        ''' </summary>
        Public Sub Flush() Implements ICursor.Flush, IFeatureCursor.Flush
        End Sub
    End Class
End Namespace
