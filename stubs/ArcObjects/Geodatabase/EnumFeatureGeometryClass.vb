' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.EnumFeatureGeometryClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>The shapes of the features a filter selects in a feature class or selection set, one by one.</summary>
    Public Class EnumFeatureGeometryClass
        Implements IEnumGeometry, IEnumGeometryBind

        Private ReadOnly _shapes As New List(Of IGeometry)
        Private _pos As Integer

        Public Function [Next]() As IGeometry Implements IEnumGeometry.Next
            If _pos >= _shapes.Count Then Return Nothing
            _pos += 1
            Return _shapes(_pos - 1)
        End Function
        Public Sub Reset() Implements IEnumGeometry.Reset
            _pos = 0
        End Sub
        Public Property Count As Integer Implements IEnumGeometry.Count
            Get
                Return _shapes.Count
            End Get
            Set(value As Integer)
            End Set
        End Property
        Public Sub BindGeometrySource(outputSpatialReferenceFilter As IQueryFilter, source As Object) Implements IEnumGeometryBind.BindGeometrySource
            _shapes.Clear()
            _pos = 0
            Dim cursor As ICursor
            If TypeOf source Is ISelectionSet Then
                DirectCast(source, ISelectionSet).Search(outputSpatialReferenceFilter, False, cursor)
            Else
                cursor = DirectCast(source, ITable).Search(outputSpatialReferenceFilter, False)
            End If
            Dim row = cursor.NextRow()
            While row IsNot Nothing
                Dim shape = TryCast(row, IFeature)?.Shape
                If shape IsNot Nothing AndAlso Not shape.IsEmpty Then _shapes.Add(shape)
                row = cursor.NextRow()
            End While
        End Sub
    End Class
End Namespace
