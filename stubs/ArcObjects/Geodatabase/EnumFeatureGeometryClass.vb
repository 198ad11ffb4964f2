' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.EnumFeatureGeometryClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>The shapes of the features a filter selects in a feature class or selection set, one by one.</summary>
    Public Class EnumFeatureGeometryClass
        Inherits ListEnumerator(Of IGeometry)
        Implements IEnumGeometry, IEnumGeometryBind

        Public Function [Next]() As IGeometry Implements IEnumGeometry.Next
            Return NextItem()
        End Function
        Public Sub Reset() Implements IEnumGeometry.Reset
            ResetPosition()
        End Sub
        ''' <summary>
        ''' Setting Count is ignored in this stub, while in ArcObjects Count is read-only; here the
        ''' size comes only from the shapes bound from the source.
        ''' </summary>
        Public Property Count As Integer Implements IEnumGeometry.Count
            Get
                Return Items.Count
            End Get
            Set(value As Integer)
            End Set
        End Property
        Public Sub BindGeometrySource(outputSpatialReferenceFilter As IQueryFilter, source As Object) Implements IEnumGeometryBind.BindGeometrySource
            Items.Clear()
            ResetPosition()
            Dim cursor As ICursor
            If TypeOf source Is ISelectionSet Then
                DirectCast(source, ISelectionSet).Search(outputSpatialReferenceFilter, False, cursor)
            Else
                cursor = DirectCast(source, ITable).Search(outputSpatialReferenceFilter, False)
            End If
            Dim row = cursor.NextRow()
            While row IsNot Nothing
                Dim shape = TryCast(row, IFeature)?.Shape
                If shape IsNot Nothing AndAlso Not shape.IsEmpty Then Items.Add(shape)
                row = cursor.NextRow()
            End While
        End Sub
    End Class
End Namespace
